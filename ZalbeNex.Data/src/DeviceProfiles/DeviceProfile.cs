/*
 * Holds one terminal's sensor setup for XML storage: its serial, analog and digital sensor
 * collections, a general sensor collection and a power sensor. The terminal serial text falls back
 * to the numeric Serial. The parameterless constructor leaves the analog and digital collections
 * null, so only the second constructor gives a profile with every collection made.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;

namespace ZalbeNex.Data.DeviceProfiles
{
    /// <summary>
    /// Each listed type is named to XmlSerializer so that instances of these sensor classes can be
    /// written and read where a base type is declared.
    /// </summary>
    [XmlInclude(typeof(RevolutionSensor))]
    [XmlInclude(typeof(FuelCalculationSesnor))]
    [XmlInclude(typeof(AdditionalFuelSensor))]
    [XmlInclude(typeof(DrivingStyleSensor))]
    [XmlInclude(typeof(StatusSensor))]
    [XmlInclude(typeof(IdentifikatorSensor))]
    [XmlInclude(typeof(WorkDeviceSensor))]
    [XmlInclude(typeof(SpecialEquipmentSensor))]
    [XmlInclude(typeof(TankFuelSensor))]
    [XmlInclude(typeof(MotorSensor))]
    [XmlInclude(typeof(TruckSensor))]
    [XmlInclude(typeof(PassengerSensor))]
    [XmlInclude(typeof(TemperatureSensor))]
    [XmlInclude(typeof(TachometerSensor))]
    [XmlInclude(typeof(CleaningEquipmentSensor))]
    [XmlInclude(typeof(FuelSensor))]
    [XmlInclude(typeof(AgricultureSensor))]
    [XmlInclude(typeof(OpenCoverSensor))]
    [XmlInclude(typeof(AlertButtonSensor))]
    [XmlInclude(typeof(FuelCountingSensor))]
    [XmlInclude(typeof(ErrorFlagsSensor))]
    public class DeviceProfile
    {
        public int Serial { get; set; }

        private string _terminalSerial;

        public int Id { get; set; }

        // номер терминала
        public string TerminalSerial
        {
            get
            {
                // When no text was set, the numeric Serial is used and cached: Serial 1234 with a
                // null field gives "1234", and later changes to Serial no longer show here.
                if (String.IsNullOrEmpty(_terminalSerial))
                {
                    _terminalSerial = Serial.ToString();
                }
                return _terminalSerial;
            }
            set { _terminalSerial = value; }
        }

        public AnalogSensorCollection AnalogSensors { get; set; }

        public DigitalSensorCollection DigitalSensors { get; set; }

        public SensorCollection Sensors { get; set; }

        public PowerSensor PowerSensor { get; set; }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; AnalogSensors and DigitalSensors stay
        /// null until the file or the caller sets them.
        /// </summary>
        public DeviceProfile()
        {
            PowerSensor = new PowerSensor();
            Sensors = new SensorCollection();
        }

        public DeviceProfile(string serial, int acapacity, int dcapacity, int maxAnalogValue)
        {
            PowerSensor = new PowerSensor();
            Sensors = new SensorCollection();
            // An empty serial here still reads back as Serial's text, which is "0" at this point.
            TerminalSerial = serial;
            AnalogSensors = new AnalogSensorCollection(acapacity, maxAnalogValue);
            DigitalSensors = new DigitalSensorCollection(dcapacity);
        }
    }
}
