/*
 * Keeps one process-wide set of vehicle ids behind Instance. AddObject and RemoveObject change
 * only the set; the flags on the vehicles change when UpdateState is next called. Every access to
 * the set is under a lock on it, so the three calls may come from different threads.
 */
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.UI
{
    /// <summary>
    /// The vehicles that the current data window's monitor mode watches; UpdateState marks them,
    /// and unmarks the others, as monitored objects (VehicleParams.IsMonitorObject).
    /// </summary>
    public class ObjectMonitorState
    {
        private static readonly ObjectMonitorState _instance = new ObjectMonitorState();
        private readonly HashSet<int> _objects = new HashSet<int>();

        public static ObjectMonitorState Instance
        {
            get { return _instance; }
        }

        public void AddObject(int vehicleId)
        {
            lock (_objects)
                _objects.Add(vehicleId);
        }

        public void RemoveObject(int vehicleId)
        {
            lock (_objects)
                _objects.Remove(vehicleId);
        }

        public void UpdateState()
        {
            var vehicles = VehicleCollection.Instance;
            if (vehicles == null)
                return;
            lock (_objects)
            {
                // Vehicles without Params are skipped. Every other vehicle's flag is set to true
                // or false, so an id removed since the last call is cleared here.
                foreach (var vehicle in vehicles.Where(v => v.Params != null))
                    vehicle.Params.IsMonitorObject = _objects.Contains(vehicle.Id);
            }
        }
    }
}
