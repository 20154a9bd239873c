/*
 * Carries vehicle change notices. VehicleChangedEventArgs names the vehicle, the kind of change
 * and the affected sensor. VehicleChangedResult gathers several change kinds into one bit set that
 * callers query afterwards. The result starts with one kind and grows through UpdateState; nothing
 * clears a flag once it is set.
 */
using System;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleChangedEventArgs : EventArgs
    {
        public VehicleChangedEventArgs(Vehicle vehicle, VehicleChangedType type, int sensor)
        {
            Vehicle = vehicle;
            Type = type;
            ChangedSensor = sensor;
        }

        /// <summary>
        /// Without a sensor, ChangedSensor is -1.
        /// </summary>
        public VehicleChangedEventArgs(Vehicle vehicle, VehicleChangedType type)
            : this(vehicle, type, -1)
        { }

        public Vehicle Vehicle
        {
            get;
            private set;
        }

        public VehicleChangedType Type
        {
            get;
            private set;
        }

        public int ChangedSensor
        {
            get;
            private set;
        }
    }

    public class VehicleChangedResult
    {
        /// <summary>
        /// Holds the bits of every VehicleChangedType passed in, combined with OR.
        /// </summary>
        int _flags;

        public VehicleChangedResult(VehicleChangedType type)
        {
            _flags = (int)type;
        }

        public void UpdateState(VehicleChangedType type)
        {
            _flags |= (int)type;
        }

        /// <summary>
        /// Each Is property is a bitwise AND with one VehicleChangedType value and is true when any
        /// of its bits has been set. A type whose value is zero always reads false.
        /// </summary>
        public bool IsFuelChanged
        {
            get { return (_flags & (int)VehicleChangedType.FuelNormsChanged) > 0; }
        }

        public bool IsSensorAdded
        {
            get { return (_flags & (int)VehicleChangedType.SensorAdded) > 0; }
        }

        public bool IsSensorRemoved
        {
            get { return (_flags & (int)VehicleChangedType.SensorRemoved) > 0; }
        }

        public bool IsSensorChanged
        {
            get { return (_flags & (int)VehicleChangedType.SensorChanged) > 0; }
        }

        public bool IsDigitalSensorChanged
        {
            get { return (_flags & (int)VehicleChangedType.DigitalSensorChanged) > 0; }
        }

        public bool IsAnalogSensorChanged
        {
            get { return (_flags & (int)VehicleChangedType.AnalogSensorChanged) > 0; }
        }

        public bool IsVehicleParamsChanged
        {
            get { return (_flags & (int)VehicleChangedType.VehicleParamsChanged) > 0; }
        }
    }
}
