using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Database.Common
{
    /// <summary>
    /// The vehicles' track filters by vehicle id, as the options' filtration page edits them: copies of the
    /// filters of the vehicles given, which go back to the vehicles when the filters are set.
    /// </summary>
    public class GlobalCache
    {
        private static readonly GlobalCache _instance = new GlobalCache();

        private IEnumerable<Vehicle> _vehicles = new Vehicle[0];
        private Dictionary<int, FilterParams> _filterOptions = new Dictionary<int, FilterParams>();

        public static GlobalCache Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The vehicles whose filters the cache holds: it takes a copy of the filter of each.
        /// </summary>
        public IEnumerable<Vehicle> Vehicles
        {
            set
            {
                _vehicles = value;
                _filterOptions = value.Where(v => v.Params != null).ToDictionary(v => v.Id, v => (FilterParams)v.Params.FilterOptions.Clone());
            }
        }

        /// <summary>
        /// Setting the filters gives each vehicle its own from them, or the default filter when they hold none for it.
        /// </summary>
        public Dictionary<int, FilterParams> FilterOptions
        {
            get { return _filterOptions; }
            set
            {
                _filterOptions = value;
                foreach (var vehicle in _vehicles.Where(v => v.Params != null))
                {
                    FilterParams filter;
                    vehicle.Params.FilterOptions = value.TryGetValue(vehicle.Id, out filter) ? (FilterParams)filter.Clone() : FilterParams.Create();
                }
            }
        }
    }
}
