using System;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleNote:ICloneable
    {
        public string VehicleName { get; set; }

        public DateTime DateTime { get; set; }

        public string ShortNote { get; set; }

        public string LongNote { get; set; }

        /// <summary>
        /// Shallow copy; because all fields are strings or DateTime, the copy never shares mutable
        /// state.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
