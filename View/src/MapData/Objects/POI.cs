using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MapData.ObjectData;
using MapDataDescription;
using MapDataDescription.DescriptionTables;
using MapDataDescription.Types;

namespace MapData.Objects
{
    /// <summary>
    ///     Point of interest is an object of the map which represent data by point with additional info about it.
    ///     it stores an info in a dictionary with key as level of view
    ///     and value as list of POIs data (POIData)
    /// </summary>
    public class POI : AObject, IEnumerable<KeyValuePair<int, List<DataPOI>>>
    {
        /// <summary>
        ///     dictionary that stores object data:
        ///     KEY - level of view
        ///     VALUE - list of data objects
        /// </summary>
        private readonly Dictionary<int, List<DataPOI>> _dataSet = new Dictionary<int, List<DataPOI>>();

        public IEnumerator<KeyValuePair<int, List<DataPOI>>> GetEnumerator()
        {
            return _dataSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds POI data and triggers DataAdded event
        /// </summary>
        /// <param name="level">minimum level of view at which current elements is visible </param>
        /// <param name="data">POIData object</param>
        public void AddData(int level, DataPOI data)
        {
            List<DataPOI> l;
            // A level's list is only created together with its first item, so no stored list is
            // ever empty. Lon and Lat rely on this when they read Value[0].
            if (!_dataSet.TryGetValue(level, out l))
            {
                l = new List<DataPOI>();
                _dataSet.Add(level, l);
            }
            l.Add(data);
            // Raised after the item is stored, so handlers already see it when they enumerate this
            // object.
            onDataAdded(data);
        }

        /// <summary>
        /// Object description from Xml description table
        /// </summary>
        public PoiDesc Description { get; private set; }

        protected override void setObjectDescription()
        {
            Description = PoiDescTable.GetPoiDesc(Type);
        }

        /// <summary>
        /// Longitude of the last data collection
        /// </summary>
        public double Lon
        {
            get
            {

                // Takes the first node of each level's first item. The value from the last level
                // in dictionary enumeration order wins, which need not be the highest level.
                IEnumerable<Data.Lon>
                    l = _dataSet.Select(dataset => dataset.Value[0]).Select(sets => sets.Nodes[0]).Select(node => node.Lon);
                // Returns 0 when no data has been added.
                return (l.Count() > 0 ? (double?) l.Last() : (double?) 0) ?? 0;
            }
        }

        /// <summary>
        /// Latitude of the last data collection
        /// </summary>
        public double Lat
        {
            get
            {

                // Same selection as Lon, so both coordinates come from the same node.
                IEnumerable<Data.Lat>
                    l = _dataSet.Select(dataset => dataset.Value[0]).Select(sets => sets.Nodes[0]).Select(node => node.Lat);
                return (l.Count() > 0 ? (double?) l.Last() : (double?) 0) ?? 0;
            }
        }
    }
}
