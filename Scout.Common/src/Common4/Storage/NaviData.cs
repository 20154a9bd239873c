/*
 * Holds one navigation fix, and its setters clamp out-of-range values instead of rejecting them.
 * Speed, course, satellite count, latitude and longitude are each forced into a fixed range. The
 * other fields are stored as given. The file also defines the NaviType enum and StaticDescriptor,
 * a serializable wrapper around a descriptor byte array.
 */
using System.Collections.Generic;

namespace Scout.Common.Common4.Storage
{
    public class NaviPack
    {
        private double _speed;
        private ushort _course;
        private byte _numOfSatellites;
        /// <summary>
        /// Скорость, км/ч
        /// </summary>
        public double Speed
        {
            get { return _speed; }
            // Values above 1638 become 1637, while 1638 itself is kept. For example, 2000 is
            // stored as 1637.
            set { _speed = value > 1638 ? 1637 : value; } 
        }

        /// <summary>
        ///Курс в градусах 
        /// </summary>
        public ushort Course
        {
            get { return _course; }
            // Any value of 360 or more resets to 0, so 360 becomes 0 and 359 is kept.
            set { _course = (ushort)((value < 360)?value:0); }
        }

        public byte NumOfSatellites
        {
            get { return _numOfSatellites; }
            // Counts above 31 are stored as 31.
            set { _numOfSatellites = (byte)((value <= 31 ) ? value: 31); }
        }
        public List<NaviType> NavigationSystemTypes { get; set; }
        public double Altitude { get; set; }
        private double _longitude;

        public double Longitude
        {
            get { return _longitude; }
            set
            {
                // Values below -180 become -179 and values above 180 become 179, while exactly
                // ±180 is kept.
                if (value<-180)
                {
                    _longitude = -179;
                }
                else if(value>180)
                {
                    _longitude = 179;
                }
                else
                {
                    _longitude = value;
                }
            }
        }

        private double _latitude;
        public double Latitude
        {
            get { return _latitude; }
            set
            {
                // Values above 90 become 89 and values below -90 become -89, while exactly ±90 is
                // kept.
                if (value>90)
                {
                    _latitude = 89;
                }
                    else if (value<-90)
                {
                    _latitude =-89;
                }
                else
                {
                    _latitude = value;
                }
            }
        }

        public bool GpsFix { get; set; }
        public ushort Hdop { get; set; }
        public string MobileNetworkCell { get; set; }
    }

    /// <summary>
    /// Byte-backed values run 0 to 3 in declaration order.
    /// </summary>
    public enum NaviType : byte
    {
        Gps,
        Glonass,
        Galileo,
        Reserv
    };

    [System.Serializable]
    public class StaticDescriptor
    {
        public byte[] Descriptor;
    }
}
