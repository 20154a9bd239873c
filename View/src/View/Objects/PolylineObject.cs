/*
 * A polyline map object built from a POLYLINE model, with its data objects filed by start level
 * like the other object kinds. When a polyline with a non-empty label is built, it is linked by
 * that label in the state manager. Selecting such a polyline highlights by label instead of
 * highlighting only this object.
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
    public class PolylineObject
        : BaseObject, IEnumerable<KeyValuePair<int, List<DataPolyline>>>
    {
        private Dictionary<int, List<DataPolyline>> _dataObjectCollection = new Dictionary<int, List<DataPolyline>>();

        private POLYLINE _model;


        public PolylineObject(
            POLYLINE model,
            ObjectHelper mapObjectHelper)
            : base(mapObjectHelper)
        {
            _model = model;
            foreach (KeyValuePair<int, List<DataPOLYLINE>> kvp in model)
            {
                foreach (DataPOLYLINE dp in kvp.Value)
                {
                    int startLevel = kvp.Key;
                    DataPolyline po = new DataPolyline(this, dp);
                    addData(startLevel, po);
                }
            }
            // Unlabelled polylines are never linked by name.
            if (this.IsStatable)
            {
                StateManager.AddNameLinking(this, this.SharedStateName);
            }
        }

        /// <summary>
        /// Fills the typed dictionary and then the base collection, so the two stay in step.
        /// </summary>
        private void addData(int startLevel, DataPolyline data)
        {
            List<DataPolyline> existTypes;
            if (!_dataObjectCollection.TryGetValue(startLevel, out existTypes))
            {
                existTypes = new List<DataPolyline>();
                _dataObjectCollection.Add(startLevel, existTypes);
            }
            existTypes.Add(data);
            base.addData(startLevel, data);
        }

        protected override AObject AObj
        {
            get { return _model; }
        }

        /// <summary>
        /// True only for a non-null, non-empty label; otherwise the polyline is left out of name
        /// linking and SetSelected does nothing.
        /// </summary>
        bool IsStatable
        {
            get
            {
                return (SharedStateName != null) &&
                    (SharedStateName.Length > 0)
                    ;
            }
        }
        public PolylineDesc PolylineDescription
        {
            get { return _model.Description; }
        }
        /// <summary>
        /// The label is also the linking name, so polylines with equal labels share one name.
        /// </summary>
        string SharedStateName
        {
            get
            {
                return Label;
            }
        }

        #region IEnumerable<KeyValuePair<int,List<DataPolyline>>> Members

        public new IEnumerator<KeyValuePair<int, List<DataPolyline>>> GetEnumerator()
        {
            return _dataObjectCollection.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public override ObjectDesc ObjectDesc
        {
            get { return this._model.Description; }
        }

        /// <summary>
        /// Does nothing when the polyline is already highlighted or has no label. Unlike the base,
        /// it does not clear selected orgs, and it has the state manager highlight by label instead
        /// of adding this object as the single highlighted one.
        /// </summary>
        public override void SetSelected()
        {
            if (IsHighlighted == false)
            {
                if (IsStatable)
                {
                    StateManager.SetNormalAllObjects();
                    StateManager.SetHighlightByObjectName(this.Label);
                }
            }// if (IsHighlighted == false)
        }// public override void SetSelected()
    }
}
