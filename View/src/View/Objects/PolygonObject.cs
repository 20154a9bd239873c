/*
 * A polygon map object built from a POLYGON model. Each DataPOLYGON is wrapped in a DataPolygon
 * owned by this object and filed by start level, both in a typed dictionary and in the base
 * collection.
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
    public class PolygonObject
        : BaseObject, IEnumerable<KeyValuePair<int, List<DataPolygon>>>
    {
        private Dictionary<int, List<DataPolygon>> _dataObjectCollection = new Dictionary<int, List<DataPolygon>>();

        private POLYGON _model;


        public PolygonObject(
            POLYGON model,
            ObjectHelper mapObjectHelper)
            : base(mapObjectHelper)
        {
            _model = model;
            // Each level key of the model becomes a key here, and within a level the data objects
            // keep the model's order.
            foreach (KeyValuePair<int, List<DataPOLYGON>> kvp in model)
            {
                foreach (DataPOLYGON dp in kvp.Value)
                {
                    int startLevel = kvp.Key;
                    DataPolygon po = new DataPolygon(this, dp);
                    addData(startLevel, po);
                }
            }
        }

        /// <summary>
        /// Chosen over the base addData because its argument type is more specific; both
        /// collections receive every item.
        /// </summary>
        private void addData(int startLevel, DataPolygon data)
        {
            List<DataPolygon> existTypes;
            if (!_dataObjectCollection.TryGetValue(startLevel, out existTypes))
            {
                existTypes = new List<DataPolygon>();
                _dataObjectCollection.Add(startLevel, existTypes);
            }
            existTypes.Add(data);
            base.addData(startLevel, data);
        }

        public PolygonDesc PolygonDescription
        {
            get { return _model.Description; }
        }

        protected override AObject AObj
        {
            get { return _model; }
        }

        #region IEnumerable<KeyValuePair<int,List<DataPolygon>>> Members

        /// <summary>
        /// Hides the base enumerator only when called through a PolygonObject reference.
        /// </summary>
        public new IEnumerator<KeyValuePair<int, List<DataPolygon>>> GetEnumerator()
        {
            return _dataObjectCollection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// A non-generic foreach over this object sees the DataPolygon lists, not the base ones.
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
