/*
 * Engine details of a vehicle, written as XML attributes, plus three XmlIgnore flags that view and
 * set VehicleType. Setting a flag to true switches the type, while setting it to false does
 * nothing. At most one flag reads true, and clearing one means choosing another type.
 */
using System.Xml.Serialization;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleEngineData
    {
        [XmlAttribute]
        public string EngineBrand { get; set; }

        [XmlAttribute]
        public string EngineSerialNumber { get; set; }

        [XmlAttribute]
        public string EngineIssueYear { get; set; }

        [XmlAttribute]
        public string EngineRegNumber { get; set; }

        [XmlAttribute]
        public VehicleType VehicleType { get; set; }

        [XmlIgnore]
        public bool IsSpecialObject
        {
            get { return VehicleType == VehicleType.Special; }
            set { if (value) VehicleType = VehicleType.Special; }
        }

        [XmlIgnore]
        public bool IsTransportObject
        {
            get { return VehicleType == VehicleType.Transport; }
            set { if (value) VehicleType = VehicleType.Transport; }
        }

        [XmlIgnore]
        public bool IsDiselElectroStationObject
        {
            get { return VehicleType == VehicleType.DiselElectroStation; }
            set { if (value) VehicleType = VehicleType.DiselElectroStation; }
        }
    }
}
