/*
 * Holds one route position with its raw status words, sensor slots and display state. It derives
 * validity, satellite count, fix and power flags from bit fields of STAT0 and STAT1. The engine
 * flag starts on and is recomputed on demand from a DIG_IO bit or the power bit. CheckFix must run
 * for FixedDateTime to move off its minimum value. Points round-trip through XML strings with
 * XmlSerializer, which writes public settable members not marked XmlIgnore; Clone gives a copy
 * with its own Ain array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace Scout.Common
{
    public class RoutePoint : ICloneable
    {
        /// <summary>
        /// Raw byte payloads keyed by port number, filled by RoutePointHelper for binary items; a
        /// later item on the same port replaces the earlier one.
        /// </summary>
        private Dictionary<byte, byte[]> _extraData = new Dictionary<byte, byte[]>();

        [XmlIgnore] public bool Visible;

        public RoutePoint()
        {
            // Sixteen analog slots; RoutePointHelper writes indices up to 15 and clamps its copies
            // to this length.
            Ain = new int[16];
        }

        /// <summary>
        /// Set by CheckFix to this point's DateTime when the receiver reports a fix; stays at
        /// DateTime.MinValue otherwise.
        /// </summary>
        [XmlIgnore] public DateTime FixedDateTime = DateTime.MinValue;

        /// <summary>
        /// Engine is treated as running until CalcEngineState or CalcEngineStateByPowerState
        /// recomputes it.
        /// </summary>
        private bool _engineFlag = true;

        private double[] _analogValues = new double[16];

        #region Properties

        [XmlAttribute]
        public double Lat { get; set; }

        [XmlAttribute]
        public double Lon { get; set; }

        [XmlAttribute]
        public double Speed { get; set; }

        [XmlAttribute]
        public short Course { get; set; }

        [XmlAttribute]
        public ushort DIG_IO { get; set; }

        [XmlAttribute]
        public DateTime DateTime { get; set; }

        [XmlAttribute]
        public int[] Ain { get; set; }

        [XmlAttribute]
        public ushort STAT0 { get; set; }

        [XmlAttribute]
        public ushort STAT1 { get; set; }

        [XmlAttribute]
        public double Altitude { get; set; }

        [XmlIgnore]
        public bool EngineFlag
        {
            get { return _engineFlag; }
            set { _engineFlag = value; }
        }


        [XmlIgnore]
        public double[] AnalogValues
        {
            get { return _analogValues; }
            set { _analogValues = value; }
        }

        /// <summary>
        /// Get-only, so XmlSerializer does not write it; the same holds for the other read-only
        /// members below.
        /// </summary>
        public bool IsValidCoordinate
        {
            get
            {
                bool valid = true;

                // A latitude or longitude within one degree of zero is treated as no position, so
                // Lat 0.5, Lon 37 is invalid even though it is in range.
                if ((Math.Abs(Lat) < 1.0) || (Math.Abs(Lon) < 1.0))
                {
                    valid = false;
                }
                else if (Lat > 90.0 || Lat < -90.0)
                {
                    valid = false;
                }
                else if (Lon > 180.0 || Lon < -180.0)
                {
                    valid = false;
                }

                return valid;
            }
        }

        public bool IsValidDateTime
        {
            get
            {
                bool valid = true;

                // DateTime.MinValue is the unset marker; any other time counts as valid.
                if (DateTime == DateTime.MinValue)
                {
                    valid = false;
                }

                return valid;
            }
        }

        [XmlIgnore]
        public bool IsDataFixed { get; set; }

        [XmlIgnore]
        public Point ScreenPoint { get; set; }

        public int SatelliteCount
        {
            // Low five bits of STAT1, so the count is 0 to 31; for STAT1 0x47 this gives 7.
            get { return STAT1 & 0x1f; }
        }

        public bool Fixed
        {
            get
            {
                // Bits 6 and 7 of STAT1 hold the receiver type; for STAT1 0x47, (0x40 >> 6) is 1,
                // so the point counts as fixed.
                var receiverType = (byte) ((STAT1 & 0xc0) >> 6);

                return (receiverType > 0);
            }
        }

        public bool PowerState
        {
            // Bit 2 of STAT0; STAT0 0x0004 reads as powered.
            get { return (STAT0 & 0x0004) > 0; }
        }

        [XmlIgnore]
        public bool ReCoil { get; set; }

        [XmlIgnore]
        public double DeltaStage { get; set; }

        [XmlIgnore]
        public Dictionary<byte, byte[]> ExtraData
        {
            get { return _extraData; }
        }

        #endregion

        /// <summary>
        /// Returns a new array of count entries, all false, or null when count is zero or negative.
        /// </summary>
        public bool[] GetDigitalInputs(int count)
        {
            bool[] res = null;

            // выделяем только указанное количество дискретных входов
            int dioCount = count;

            if (dioCount > 0)
            {
                res = new bool[dioCount];
            }

            return res;
        }

        /// <summary>
        /// Valid when the satellite count from STAT1 reaches the threshold; for a threshold of 4,
        /// counts of 4 or more pass.
        /// </summary>
        public bool IsValidSatteliteCount(int validSatteliteCount)
        {
            bool valid = true;

            if (SatelliteCount < validSatteliteCount)
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Same fix test as Fixed, but on success it also records this point's time in
        /// FixedDateTime.
        /// </summary>
        public bool CheckFix()
        {
            var receiverType = (byte) ((STAT1 & 0xc0) >> 6);

            var valid = receiverType > 0;

            if (valid) FixedDateTime = DateTime;

            return valid;
        }

        public void CalcEngineState(int shift, bool inverse)
        {
            // The shift picks one DIG_IO bit. DIG_IO 0x0004 with shift 2 yields true, and inverse
            // turns that into false.
            _engineFlag = ((DIG_IO >> shift) & 0x1) > 0;
            if (inverse)
                _engineFlag = !_engineFlag;
        }

        public void CalcEngineStateByPowerState()
        {
            _engineFlag = PowerState;
        }

        /// <summary>
        /// Can only turn the flag off: it stays on only when it was on and the power bit is set.
        /// </summary>
        public void TruncateEngineStateByPowerState()
        {
            _engineFlag = _engineFlag && PowerState;
        }

        public object Clone()
        {
            // MemberwiseClone copies every field, then Ain is given its own array. ExtraData and
            // AnalogValues stay shared with the source point.
            var routePoint = (RoutePoint) MemberwiseClone();
            routePoint.Ain = (int[]) Ain.Clone();
            return routePoint;
        }

        public override string ToString()
        {
            return string.Format("{0}: ({1}, {2})", DateTime, Lat, Lon);
        }

        #region Xml serialization

        /// <summary>
        /// Serializes this point with XmlSerializer to UTF-8 bytes in memory and decodes them back
        /// into a string.
        /// </summary>
        public string ToXmlString()
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new XmlSerializer(typeof (RoutePoint));
                var text = new XmlTextWriter(ms, Encoding.UTF8);
                formatter.Serialize(text, this);

                return UTF8ByteArrayToString(ms.ToArray());
            }
        }

        private string UTF8ByteArrayToString(byte[] characters)
        {
            var encoding = new UTF8Encoding();
            var constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        private static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            var encoding = new UTF8Encoding();
            var byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }

        /// <summary>
        /// Reverses ToXmlString by turning the text into UTF-8 bytes and deserializing. DTDs are
        /// prohibited and no resolver is set, so input containing a DTD throws instead of being
        /// processed.
        /// </summary>
        public static RoutePoint FromXmlString(string text)
        {
            byte[] bytes = StringToUTF8ByteArray(text);
            using (var ms = new MemoryStream(bytes))
            {
                var formatter = new XmlSerializer(typeof (RoutePoint));
                var reader = new XmlTextReader(ms);
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                var res = (RoutePoint) formatter.Deserialize(reader);

                return res;
            }
        }

        #endregion
    }
}
