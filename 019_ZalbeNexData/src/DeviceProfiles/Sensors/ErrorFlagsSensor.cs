using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class ErrorFlagsSensor: SensorBase
    {
        private static string _name = Properties.Resources.ErrorFlagsSensor;
        public byte PortNumer { get; set; }

        public ErrorFlagsSensor()
            :base()
        {
            Name = _name;
        }

        public string GetFlagsLine(DeviceProfile profile,int[] aiValues)
        {
            // PortNumer is a byte, so it is never negative. An index past the end of aiValues
            // gives an empty string instead of an exception.
            if (PortNumer < aiValues.Length)
            {
                // The cast keeps only the low 16 bits of the reading.
                ushort errorFlagsValue = (ushort)aiValues[PortNumer];

                List<ErrorType> errorFlags = new List<ErrorType>();
                StringBuilder errorFlagsLine = new StringBuilder();
                // Each enum value is a bit number, tested in enum order. For example, a reading of
                // 9 (bits 0 and 3) gives "0; 3; ". The trailing separator is kept, and no set bits
                // give an empty string.
                foreach (ErrorType t in Enum.GetValues(typeof(ErrorType)).Cast<ErrorType>().Where(item => (errorFlagsValue & (1 << (byte)item)) != 0))
                {
                    errorFlags.Add(t);
                    errorFlagsLine.Append((byte)t);
                    errorFlagsLine.Append("; ");
                }

                return errorFlagsLine.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Member values are bit positions in the flags reading, not masks.
        /// </summary>
        public enum ErrorType : byte
        {
            RealClockError              = 0,
            MainMemoryError             = 1,
            ReservMemoryError           = 2,
            OutputVoltageError          = 3,
            BattaryVoltageError         = 4,
            NavigationError             = 5,
            SystemModemError            = 6,
            AccelgageError              = 7,
            OpenCaseSensor              = 8,
            PortInputOutputError        = 9,
            CanError                    = 10,
            Rs485Error                  = 11,
            NavigationFixError          = 12,
            NavigationAntennaShort      = 13,
            ModemConnectError           = 14,
            ModemSimCheckError          = 15,
            ModemRegistrationError      = 16,
            ModemSmsError               = 17,
            ModemGprsError              = 18,
            ModemServerConnectError     = 19,
            ExtPwrShortError            = 20,
            OnewWireShortError          = 21,
            ModemInvalidStateError      = 22,
            MeashurelogError            = 23,
            MeashoreBacktimeError       = 24
        }
    }
}
