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
    ///     POLYGON class - enclosed shape from map
    ///     it stores an info in a dictionary with key as level of view
    ///     and value as list of POLYGON data (DataPOLYGON) objects
    /// </summary>
    public class POLYGON : AObject, IEnumerable<KeyValuePair<int, List<DataPOLYGON>>>
    {
        /// <summary>
        ///     dictionary that stores object data:
        ///     KEY - minimum level of view
        ///     VALUE - list of data objects
        /// </summary>
        private readonly Dictionary<int, List<DataPOLYGON>> _dataSet = new Dictionary<int, List<DataPOLYGON>>();

        public IEnumerator<KeyValuePair<int, List<DataPOLYGON>>> GetEnumerator()
        {
            return _dataSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds POLYGON data and triggers DataAdded event
        /// </summary>
        /// <param name="level">minimum level of view at which current elements is visible</param>
        /// <param name="data">DataPOLYGON object</param>
        public void AddData(int level, DataPOLYGON data)
        {
            List<DataPOLYGON> l;
            // Each level's list is created only alongside its first item, so every stored list
            // holds at least one element. The Value[0] reads in Lon and Lat depend on that.
            if (!_dataSet.TryGetValue(level, out l))
            {
                l = new List<DataPOLYGON>();
                _dataSet.Add(level, l);
            }
            l.Add(data);
            // Raised once the item is in the set, so a handler enumerating this polygon already
            // finds it.
            onDataAdded(data);
        }

        /// <summary>
        /// Object description from Xml description table
        /// </summary>
        public PolygonDesc Description { get; private set; }

        protected override void setObjectDescription()
        {
            Description = PolygonDescTable.GetPolygonDesc(Type);
        }

        /// <summary>
        /// Longitude of the last data collection
        /// </summary>
        public double Lon
        {
            get
            {

                // Reads the first node of each level's first item. The last level in dictionary
                // enumeration order supplies the result, not necessarily the highest level.
                IEnumerable<Data.Lon>
                    l = _dataSet.Select(dataset => dataset.Value[0]).Select(sets => sets.Nodes[0]).Select(node => node.Lon);
                // Yields 0 for a polygon with no data.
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

                // Mirrors Lon, so latitude and longitude always come from the same node.
                IEnumerable<Data.Lat>
                    l = _dataSet.Select(dataset => dataset.Value[0]).Select(sets => sets.Nodes[0]).Select(node => node.Lat);
                return (l.Count() > 0 ? (double?) l.Last() : (double?) 0) ?? 0;
            }
        }
    }
}
