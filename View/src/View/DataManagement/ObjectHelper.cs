/*
 * Bundles the state manager, plane and label intersection collection that MapObjectManager creates
 * once and passes to every wrapped object; the properties are set only in the constructor.
 */
using Log;
using View.Intersection;
using View.DataObjects;
using View.PlaneSystem;

namespace View.DataManagement
{
    public class ObjectHelper
    {

        public ObjectHelper(ObjectStateManager objectStateManager, IPlane plane, IntersectableCollection intersectCollection)
        {
            ObjectStateManager = objectStateManager;
            Plane = plane;
            IntersectCollection = intersectCollection;
        }

        public IntersectableCollection IntersectCollection
        {
            get;
            private set;
        }

        public ObjectStateManager ObjectStateManager
        {
            get;
            private set;
        }
        
        public IPlane Plane
        {
            get;
            private set;
        }
    }
}
