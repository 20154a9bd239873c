/*
 * A point-of-interest map object built from a POI model. The constructor wraps each DataPOI of the
 * model in a DataPoi owned by this object and files it by start level, both in a typed dictionary
 * and in the base collection. Enumerating through the PoiObject type yields the typed DataPoi
 * lists, while the base enumerator yields the same items as BaseDataObject lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using MapData.Objects;
using MapData.ObjectData;
using MapDataDescription.Types;
using View.DataManagement;
using View.DataObjects;
using View.Intersection;
using View.PlaneSystem;

namespace View.Objects
{
    public class PoiObject
        : BaseObject, IEnumerable<KeyValuePair<int, List<DataPoi>>>
    {
        private Dictionary<int, List<DataPoi>> _dataObjectCollection = new Dictionary<int, List<DataPoi>>();
        private POI _model;


        public PoiObject(
            POI model,
            ObjectHelper mapObjectHelper)
            : base(mapObjectHelper)
        {
            _model = model;
            foreach (KeyValuePair<int, List<DataPOI>> kvp in model)
            {
                foreach (DataPOI dp in kvp.Value)
                {
                    int startLevel = kvp.Key;
                    DataPoi po = new DataPoi(this, dp);
                    addData(startLevel, po);
                }
            }
        }

        /// <summary>
        /// The constructor picks this overload for DataPoi arguments. It fills the typed dictionary
        /// and then the base one, so both hold the same items per level in the same order.
        /// </summary>
        private void addData(int startLevel, DataPoi data)
        {
            List<DataPoi> existTypes;
            if (!_dataObjectCollection.TryGetValue(startLevel, out existTypes))
            {
                existTypes = new List<DataPoi>();
                _dataObjectCollection.Add(startLevel, existTypes);
            }
            existTypes.Add(data);
            base.addData(startLevel, data);
        }

        protected override AObject AObj
        {
            get { return _model; }
        }
        public PoiDesc PoiDescription
        {
            get { return _model.Description; }
        }

        #region IEnumerable<KeyValuePair<int,List<DataPoi>>> Members

        /// <summary>
        /// The new keyword hides the base method, so a variable typed as BaseObject or its generic
        /// interface still gets the base enumerator.
        /// </summary>
        public new IEnumerator<KeyValuePair<int, List<DataPoi>>> GetEnumerator()
        {
            return _dataObjectCollection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Implemented again here so that non-generic enumeration returns the DataPoi pairs.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public override ObjectDesc ObjectDesc
        {
            get { return this._model.Description; }
        }
    }
}
