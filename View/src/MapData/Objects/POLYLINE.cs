using System.Collections;
using System.Collections.Generic;
using MapData.ObjectData;
using MapDataDescription.DescriptionTables;
using MapDataDescription.Types;

namespace MapData.Objects
{
    /// <summary>
    ///     Polyline class of the map
    ///     it stores an info in a dictionary with key as level of view
    ///     and value as list of POLYLINE data (POLYLINEData)
    /// </summary>
    public class POLYLINE : AObject, IEnumerable<KeyValuePair<int, List<DataPOLYLINE>>>
    {
        /// <summary>
        ///     dictionary that stores object data:
        ///     KEY - minimum level of view
        ///     VALUE - list of data objects
        /// </summary>
        private readonly Dictionary<int, List<DataPOLYLINE>> _dataSet = new Dictionary<int, List<DataPOLYLINE>>();

        public IEnumerator<KeyValuePair<int, List<DataPOLYLINE>>> GetEnumerator()
        {
            return _dataSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds POLYLINE data and triggers DataAdded event
        /// </summary>
        /// <param name="level">minimum level of view at which current elements is visible</param>
        /// <param name="data">POLYLINE object</param>
        public void AddData(int level, DataPOLYLINE data)
        {
            List<DataPOLYLINE> l;
            // A list is created only when its first item arrives, so no level ever maps to an
            // empty list. Duplicates are not checked and are stored twice.
            if (!_dataSet.TryGetValue(level, out l))
            {
                l = new List<DataPOLYLINE>();
                _dataSet.Add(level, l);
            }
            l.Add(data);
            // Raised after storing, so handlers can already find the new item through enumeration.
            onDataAdded(data);
        }

        /// <summary>
        /// Object description from Xml description table
        /// </summary>
        public PolylineDesc Description { get; private set; }

        protected override void setObjectDescription()
        {
            Description = PolylineDescTable.GetPolylineDesc(Type);
        }

        /// <summary>
        /// Road id
        /// </summary>
        public int RoadID = -1;

        /// <summary>
        /// Null until assigned, whereas RoadID and RouteParamExt start at -1.
        /// </summary>
        public byte[] RouteParams;
        public short RouteParamExt = -1;
    }
}
