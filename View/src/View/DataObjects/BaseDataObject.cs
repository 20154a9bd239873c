/*
 * Common base for the drawable parts of a map object. It pairs a host BaseObject with one AData
 * item and takes its bounding box from that item. The plane, the shared intersection collection,
 * highlight state and tooltip are all reached through the host. Subclasses supply category, centre
 * point and UI element and implement PreRender, PreHide and UpdateSelection.
 */
using MapData.ObjectData;
using View.Objects;
using View.Intersection;
using MapDataDescription.Types;
using View.PlaneSystem;
using System.Windows;
using Log;

namespace View.DataObjects
{
    public abstract class BaseDataObject:Data.IBoxed
    {
        private BaseObject _baseHost;
        private AData _aData;

        public BaseDataObject(BaseObject baseHost, AData aData)
        {
            _baseHost = baseHost;
            _aData = aData;
        }

        protected void closeToolTip()
        {
            _baseHost.CloseToolTip();
        }

        protected void showToolTip()
        {
            _baseHost.ShowToolTip(this.CentrePoint);
        }

        public Data.BoundingBox BoundingBox
        {
            get { return _aData.BoundingBox; }
        }

        public abstract Category Category
        {
            get;
        }

        public abstract Data.Node CentrePoint
        {
            get;
        }

        protected IntersectableCollection IntersectableCollection
        {
            get
            {
                return _baseHost.IntersectCollection;
            }
        }

        /// <summary>
        /// Subclasses set this while rendering; DataPoi's override also syncs element visibility.
        /// </summary>
        public virtual bool IsEnabled
        {
            get;
            protected set;
        }

        protected virtual bool IsHighlighted
        {
            get { return _baseHost.IsHighlighted; }
        }

        protected int MapID
        {
            get { return _baseHost.Map_Id; }
        }

        protected IPlane Plane
        {
            get
            {
                return _baseHost.Plane;
            }
        }

        public abstract void PreHide();

        public abstract void PreRender();

        public abstract void UpdateSelection();

        public abstract UIElement UIElement
        {
            get;
        }
    }
}
