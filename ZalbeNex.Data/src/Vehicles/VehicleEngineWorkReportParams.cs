/*
 * Settings for an engine work report, all stored as XML attributes. They hold the engine's
 * identity, its maximum consumption and its idling parameters as strings, plus the vehicle type
 * and which sensor measures engine work. The constructor sets every string to empty and picks
 * Transport with the tachometer, so no attribute is null on a fresh object. The Is flags are
 * XmlIgnore views over the two enums and are not stored themselves.
 */
using System.Xml.Serialization;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleEngineWorkReportParams
    {
        public VehicleEngineWorkReportParams()
        {
            EngineBrand = "";
            EngineSerialNumber = "";
            EngineIssueYear = "";
            EngineRegNumber = "";
            EngineSensorIdlingParam = "";
            TachometerSensorIdlingParam = "";
            FuelConsuptionSensorIdlingParam = "";
            MaxConsuption = "";
            VehicleType = VehicleType.Transport;
            EngineWorkType = EngineWorkType.TachometerSensor;
        }

        [XmlAttribute]
        public VehicleType VehicleType { get; set; }
        /// <summary>
        /// These type flags are read-only here, unlike in VehicleEngineData; change VehicleType
        /// itself instead.
        /// </summary>
        [XmlIgnore]
        public bool IsSpecialObject
        {
            get { return VehicleType == VehicleType.Special; }
        }
        [XmlIgnore]
        public bool IsTransportObject
        {
            get { return VehicleType == VehicleType.Transport; }
        }
        [XmlIgnore]
        public bool IsDiselElectroStationObject
        {
            get { return VehicleType == VehicleType.DiselElectroStation; }
        }
        [XmlAttribute]
        public string EngineBrand { get; set; }
        [XmlAttribute]
        public string EngineSerialNumber { get; set; }
        [XmlAttribute]
        public string EngineIssueYear { get; set; }
        [XmlAttribute]
        public string EngineRegNumber { get; set; }
        /// <summary>
        /// Kept as a string; nothing here parses it as a number.
        /// </summary>
        [XmlAttribute]
        public string MaxConsuption { get; set; }
        [XmlAttribute]
        public EngineWorkType EngineWorkType { get; set; }
        /// <summary>
        /// The three sensor flags act like radio buttons over EngineWorkType. Assigning true
        /// selects that sensor; assigning false is ignored, and the current sensor stays.
        /// </summary>
        [XmlIgnore]
        public bool IsEngineSensor
        {
            get
            {
                if (EngineWorkType == EngineWorkType.EngineSensor)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    EngineWorkType = EngineWorkType.EngineSensor;
                }
            }
        }
        [XmlIgnore]
        public bool IsFuelConsuptionSensor
        {
            get
            {
                if (EngineWorkType == EngineWorkType.FuelConsuptionSensor)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    EngineWorkType = EngineWorkType.FuelConsuptionSensor;
                }
            }
        }
        [XmlIgnore]
        public bool IsTachometerSensor
        {
            get
            {
                if (EngineWorkType == EngineWorkType.TachometerSensor)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    EngineWorkType = EngineWorkType.TachometerSensor;
                }
            }
        }
        /// <summary>
        /// There is one idling parameter for each EngineWorkType choice, and each is kept as text
        /// whichever sensor is active.
        /// </summary>
        [XmlAttribute]
        public string EngineSensorIdlingParam { get; set; }
        [XmlAttribute]
        public string FuelConsuptionSensorIdlingParam { get; set; }
        [XmlAttribute]
        public string TachometerSensorIdlingParam { get; set; }
    }
}
