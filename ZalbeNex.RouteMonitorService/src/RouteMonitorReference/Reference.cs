using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ZalbeNex.RouteMonitorService.RouteMonitorReference
{
    [Serializable]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Name = "CONTROL_POINT", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class CONTROL_POINT : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private DateTime? ACTUAL_TIME_INField;
        [OptionalField]
        private DateTime? ACTUAL_TIME_OUTField;
        [OptionalField]
        private string ADDRESSField;
        [OptionalField]
        private int? ADDRESS_IDField;
        [OptionalField]
        private int? BRANCH_IDField;
        [OptionalField]
        private int? CONTRACTOR_IDField;
        [OptionalField]
        private int? CP_ORDERField;
        [OptionalField]
        private string DESCRIPTIONField;
        [OptionalField]
        private int? GEO_POINT_IDField;
        [OptionalField]
        private int? GROUP_IDField;
        [OptionalField]
        private int? IDField;
        [OptionalField]
        private int? ID_GEO_ZONEField;
        [OptionalField]
        private int? ID_ROUTE_TASKField;
        [OptionalField]
        private string INFOField;
        [OptionalField]
        private int IS_VISITEDField;
        [OptionalField]
        private double? LATField;
        [OptionalField]
        private double? LONField;
        [OptionalField]
        private int PARKING_TIMEField;
        [OptionalField]
        private double? RADIUSField;
        [OptionalField]
        private ROUTE_TASK ROUTE_TASKField;
        [OptionalField]
        private int ROUTE_TUNNELField;
        [OptionalField]
        private DateTime? TIME_IN_FROMField;
        [OptionalField]
        private DateTime? TIME_IN_TOField;
        [OptionalField]
        private DateTime? TIME_OUT_FROMField;
        [OptionalField]
        private DateTime? TIME_OUT_TOField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public DateTime? ACTUAL_TIME_IN
        {
            get { return ACTUAL_TIME_INField; }
            set
            {
                if (!ACTUAL_TIME_INField.Equals(value))
                {
                    ACTUAL_TIME_INField = value;
                    RaisePropertyChanged("ACTUAL_TIME_IN");
                }
            }
        }

        [DataMember]
        public DateTime? ACTUAL_TIME_OUT
        {
            get { return ACTUAL_TIME_OUTField; }
            set
            {
                if (!ACTUAL_TIME_OUTField.Equals(value))
                {
                    ACTUAL_TIME_OUTField = value;
                    RaisePropertyChanged("ACTUAL_TIME_OUT");
                }
            }
        }

        [DataMember]
        public string ADDRESS
        {
            get { return ADDRESSField; }
            set
            {
                if (!ReferenceEquals(ADDRESSField, value))
                {
                    ADDRESSField = value;
                    RaisePropertyChanged("ADDRESS");
                }
            }
        }

        [DataMember]
        public int? ADDRESS_ID
        {
            get { return ADDRESS_IDField; }
            set
            {
                if (!ADDRESS_IDField.Equals(value))
                {
                    ADDRESS_IDField = value;
                    RaisePropertyChanged("ADDRESS_ID");
                }
            }
        }

        [DataMember]
        public int? BRANCH_ID
        {
            get { return BRANCH_IDField; }
            set
            {
                if (!BRANCH_IDField.Equals(value))
                {
                    BRANCH_IDField = value;
                    RaisePropertyChanged("BRANCH_ID");
                }
            }
        }

        [DataMember]
        public int? CONTRACTOR_ID
        {
            get { return CONTRACTOR_IDField; }
            set
            {
                if (!CONTRACTOR_IDField.Equals(value))
                {
                    CONTRACTOR_IDField = value;
                    RaisePropertyChanged("CONTRACTOR_ID");
                }
            }
        }

        [DataMember]
        public int? CP_ORDER
        {
            get { return CP_ORDERField; }
            set
            {
                if (!CP_ORDERField.Equals(value))
                {
                    CP_ORDERField = value;
                    RaisePropertyChanged("CP_ORDER");
                }
            }
        }

        [DataMember]
        public string DESCRIPTION
        {
            get { return DESCRIPTIONField; }
            set
            {
                if (!ReferenceEquals(DESCRIPTIONField, value))
                {
                    DESCRIPTIONField = value;
                    RaisePropertyChanged("DESCRIPTION");
                }
            }
        }

        [DataMember]
        public int? GEO_POINT_ID
        {
            get { return GEO_POINT_IDField; }
            set
            {
                if (!GEO_POINT_IDField.Equals(value))
                {
                    GEO_POINT_IDField = value;
                    RaisePropertyChanged("GEO_POINT_ID");
                }
            }
        }

        [DataMember]
        public int? GROUP_ID
        {
            get { return GROUP_IDField; }
            set
            {
                if (!GROUP_IDField.Equals(value))
                {
                    GROUP_IDField = value;
                    RaisePropertyChanged("GROUP_ID");
                }
            }
        }

        [DataMember]
        public int? ID
        {
            get { return IDField; }
            set
            {
                if (!IDField.Equals(value))
                {
                    IDField = value;
                    RaisePropertyChanged("ID");
                }
            }
        }

        [DataMember]
        public int? ID_GEO_ZONE
        {
            get { return ID_GEO_ZONEField; }
            set
            {
                if (!ID_GEO_ZONEField.Equals(value))
                {
                    ID_GEO_ZONEField = value;
                    RaisePropertyChanged("ID_GEO_ZONE");
                }
            }
        }

        [DataMember]
        public int? ID_ROUTE_TASK
        {
            get { return ID_ROUTE_TASKField; }
            set
            {
                if (!ID_ROUTE_TASKField.Equals(value))
                {
                    ID_ROUTE_TASKField = value;
                    RaisePropertyChanged("ID_ROUTE_TASK");
                }
            }
        }

        [DataMember]
        public string INFO
        {
            get { return INFOField; }
            set
            {
                if (!ReferenceEquals(INFOField, value))
                {
                    INFOField = value;
                    RaisePropertyChanged("INFO");
                }
            }
        }

        [DataMember]
        public int IS_VISITED
        {
            get { return IS_VISITEDField; }
            set
            {
                if (!IS_VISITEDField.Equals(value))
                {
                    IS_VISITEDField = value;
                    RaisePropertyChanged("IS_VISITED");
                }
            }
        }

        [DataMember]
        public double? LAT
        {
            get { return LATField; }
            set
            {
                if (!LATField.Equals(value))
                {
                    LATField = value;
                    RaisePropertyChanged("LAT");
                }
            }
        }

        [DataMember]
        public double? LON
        {
            get { return LONField; }
            set
            {
                if (!LONField.Equals(value))
                {
                    LONField = value;
                    RaisePropertyChanged("LON");
                }
            }
        }

        [DataMember]
        public int PARKING_TIME
        {
            get { return PARKING_TIMEField; }
            set
            {
                if (!PARKING_TIMEField.Equals(value))
                {
                    PARKING_TIMEField = value;
                    RaisePropertyChanged("PARKING_TIME");
                }
            }
        }

        [DataMember]
        public double? RADIUS
        {
            get { return RADIUSField; }
            set
            {
                if (!RADIUSField.Equals(value))
                {
                    RADIUSField = value;
                    RaisePropertyChanged("RADIUS");
                }
            }
        }

        [DataMember]
        public ROUTE_TASK ROUTE_TASK
        {
            get { return ROUTE_TASKField; }
            set
            {
                if (!ReferenceEquals(ROUTE_TASKField, value))
                {
                    ROUTE_TASKField = value;
                    RaisePropertyChanged("ROUTE_TASK");
                }
            }
        }

        [DataMember]
        public int ROUTE_TUNNEL
        {
            get { return ROUTE_TUNNELField; }
            set
            {
                if (!ROUTE_TUNNELField.Equals(value))
                {
                    ROUTE_TUNNELField = value;
                    RaisePropertyChanged("ROUTE_TUNNEL");
                }
            }
        }

        [DataMember]
        public DateTime? TIME_IN_FROM
        {
            get { return TIME_IN_FROMField; }
            set
            {
                if (!TIME_IN_FROMField.Equals(value))
                {
                    TIME_IN_FROMField = value;
                    RaisePropertyChanged("TIME_IN_FROM");
                }
            }
        }

        [DataMember]
        public DateTime? TIME_IN_TO
        {
            get { return TIME_IN_TOField; }
            set
            {
                if (!TIME_IN_TOField.Equals(value))
                {
                    TIME_IN_TOField = value;
                    RaisePropertyChanged("TIME_IN_TO");
                }
            }
        }

        [DataMember]
        public DateTime? TIME_OUT_FROM
        {
            get { return TIME_OUT_FROMField; }
            set
            {
                if (!TIME_OUT_FROMField.Equals(value))
                {
                    TIME_OUT_FROMField = value;
                    RaisePropertyChanged("TIME_OUT_FROM");
                }
            }
        }

        [DataMember]
        public DateTime? TIME_OUT_TO
        {
            get { return TIME_OUT_TOField; }
            set
            {
                if (!TIME_OUT_TOField.Equals(value))
                {
                    TIME_OUT_TOField = value;
                    RaisePropertyChanged("TIME_OUT_TO");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DataContract(Name = "GEO_ZONE_GROUP", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class GEO_ZONE_GROUP : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private int? ADDRESS_SEARCHField;
        [OptionalField]
        private int? ARGB_COLORField;
        [OptionalField]
        private GEO_ZONE[] GEO_ZONESField;
        [OptionalField]
        private int? GROUP_IDField;
        [OptionalField]
        private int? ID_ON_SERVERField;
        [OptionalField]
        private int? IS_VISIBLEField;
        [OptionalField]
        private string NAMEField;
        [OptionalField]
        private int? ZOOM_LEVELField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public int? ADDRESS_SEARCH
        {
            get { return ADDRESS_SEARCHField; }
            set
            {
                if (!ADDRESS_SEARCHField.Equals(value))
                {
                    ADDRESS_SEARCHField = value;
                    RaisePropertyChanged("ADDRESS_SEARCH");
                }
            }
        }

        [DataMember]
        public int? ARGB_COLOR
        {
            get { return ARGB_COLORField; }
            set
            {
                if (!ARGB_COLORField.Equals(value))
                {
                    ARGB_COLORField = value;
                    RaisePropertyChanged("ARGB_COLOR");
                }
            }
        }

        [DataMember]
        public GEO_ZONE[] GEO_ZONES
        {
            get { return GEO_ZONESField; }
            set
            {
                if (!ReferenceEquals(GEO_ZONESField, value))
                {
                    GEO_ZONESField = value;
                    RaisePropertyChanged("GEO_ZONES");
                }
            }
        }

        [DataMember]
        public int? GROUP_ID
        {
            get { return GROUP_IDField; }
            set
            {
                if (!GROUP_IDField.Equals(value))
                {
                    GROUP_IDField = value;
                    RaisePropertyChanged("GROUP_ID");
                }
            }
        }

        [DataMember]
        public int? ID_ON_SERVER
        {
            get { return ID_ON_SERVERField; }
            set
            {
                if (!ID_ON_SERVERField.Equals(value))
                {
                    ID_ON_SERVERField = value;
                    RaisePropertyChanged("ID_ON_SERVER");
                }
            }
        }

        [DataMember]
        public int? IS_VISIBLE
        {
            get { return IS_VISIBLEField; }
            set
            {
                if (!IS_VISIBLEField.Equals(value))
                {
                    IS_VISIBLEField = value;
                    RaisePropertyChanged("IS_VISIBLE");
                }
            }
        }

        [DataMember]
        public string NAME
        {
            get { return NAMEField; }
            set
            {
                if (!ReferenceEquals(NAMEField, value))
                {
                    NAMEField = value;
                    RaisePropertyChanged("NAME");
                }
            }
        }

        [DataMember]
        public int? ZOOM_LEVEL
        {
            get { return ZOOM_LEVELField; }
            set
            {
                if (!ZOOM_LEVELField.Equals(value))
                {
                    ZOOM_LEVELField = value;
                    RaisePropertyChanged("ZOOM_LEVEL");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "GEO_ZONE", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class GEO_ZONE : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private int? ADDRESS_SEARCHField;
        [OptionalField]
        private int? ARGB_COLORField;
        [OptionalField]
        private string DESCRIPTIONField;
        [OptionalField]
        private double? EAST_LONField;
        [OptionalField]
        private GEO_ZONE_GROUP GEO_ZONE_GROUPField;
        [OptionalField]
        private GEO_ZONE_POINT[] GEO_ZONE_POINTSField;
        [OptionalField]
        private int? GROUP_IDField;
        [OptionalField]
        private int? ID_ON_SERVERField;
        [OptionalField]
        private int? ID_ZONE_GROUPField;
        [OptionalField]
        private int? IS_VISIBLEField;
        [OptionalField]
        private string NAMEField;
        [OptionalField]
        private double? NORTH_LATField;
        [OptionalField]
        private int? SHAPE_TYPEField;
        [OptionalField]
        private int? SIGNATURE_ZOOM_LEVELField;
        [OptionalField]
        private double? SOUTH_LATField;
        [OptionalField]
        private double? WEST_LONField;
        [OptionalField]
        private int? ZOOM_LEVELField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public int? ADDRESS_SEARCH
        {
            get { return ADDRESS_SEARCHField; }
            set
            {
                if (!ADDRESS_SEARCHField.Equals(value))
                {
                    ADDRESS_SEARCHField = value;
                    RaisePropertyChanged("ADDRESS_SEARCH");
                }
            }
        }

        [DataMember]
        public int? ARGB_COLOR
        {
            get { return ARGB_COLORField; }
            set
            {
                if (!ARGB_COLORField.Equals(value))
                {
                    ARGB_COLORField = value;
                    RaisePropertyChanged("ARGB_COLOR");
                }
            }
        }

        [DataMember]
        public string DESCRIPTION
        {
            get { return DESCRIPTIONField; }
            set
            {
                if (!ReferenceEquals(DESCRIPTIONField, value))
                {
                    DESCRIPTIONField = value;
                    RaisePropertyChanged("DESCRIPTION");
                }
            }
        }

        [DataMember]
        public double? EAST_LON
        {
            get { return EAST_LONField; }
            set
            {
                if (!EAST_LONField.Equals(value))
                {
                    EAST_LONField = value;
                    RaisePropertyChanged("EAST_LON");
                }
            }
        }

        [DataMember]
        public GEO_ZONE_GROUP GEO_ZONE_GROUP
        {
            get { return GEO_ZONE_GROUPField; }
            set
            {
                if (!ReferenceEquals(GEO_ZONE_GROUPField, value))
                {
                    GEO_ZONE_GROUPField = value;
                    RaisePropertyChanged("GEO_ZONE_GROUP");
                }
            }
        }

        [DataMember]
        public GEO_ZONE_POINT[] GEO_ZONE_POINTS
        {
            get { return GEO_ZONE_POINTSField; }
            set
            {
                if (!ReferenceEquals(GEO_ZONE_POINTSField, value))
                {
                    GEO_ZONE_POINTSField = value;
                    RaisePropertyChanged("GEO_ZONE_POINTS");
                }
            }
        }

        [DataMember]
        public int? GROUP_ID
        {
            get { return GROUP_IDField; }
            set
            {
                if (!GROUP_IDField.Equals(value))
                {
                    GROUP_IDField = value;
                    RaisePropertyChanged("GROUP_ID");
                }
            }
        }

        [DataMember]
        public int? ID_ON_SERVER
        {
            get { return ID_ON_SERVERField; }
            set
            {
                if (!ID_ON_SERVERField.Equals(value))
                {
                    ID_ON_SERVERField = value;
                    RaisePropertyChanged("ID_ON_SERVER");
                }
            }
        }

        [DataMember]
        public int? ID_ZONE_GROUP
        {
            get { return ID_ZONE_GROUPField; }
            set
            {
                if (!ID_ZONE_GROUPField.Equals(value))
                {
                    ID_ZONE_GROUPField = value;
                    RaisePropertyChanged("ID_ZONE_GROUP");
                }
            }
        }

        [DataMember]
        public int? IS_VISIBLE
        {
            get { return IS_VISIBLEField; }
            set
            {
                if (!IS_VISIBLEField.Equals(value))
                {
                    IS_VISIBLEField = value;
                    RaisePropertyChanged("IS_VISIBLE");
                }
            }
        }

        [DataMember]
        public string NAME
        {
            get { return NAMEField; }
            set
            {
                if (!ReferenceEquals(NAMEField, value))
                {
                    NAMEField = value;
                    RaisePropertyChanged("NAME");
                }
            }
        }

        [DataMember]
        public double? NORTH_LAT
        {
            get { return NORTH_LATField; }
            set
            {
                if (!NORTH_LATField.Equals(value))
                {
                    NORTH_LATField = value;
                    RaisePropertyChanged("NORTH_LAT");
                }
            }
        }

        [DataMember]
        public int? SHAPE_TYPE
        {
            get { return SHAPE_TYPEField; }
            set
            {
                if (!SHAPE_TYPEField.Equals(value))
                {
                    SHAPE_TYPEField = value;
                    RaisePropertyChanged("SHAPE_TYPE");
                }
            }
        }

        [DataMember]
        public int? SIGNATURE_ZOOM_LEVEL
        {
            get { return SIGNATURE_ZOOM_LEVELField; }
            set
            {
                if (!SIGNATURE_ZOOM_LEVELField.Equals(value))
                {
                    SIGNATURE_ZOOM_LEVELField = value;
                    RaisePropertyChanged("SIGNATURE_ZOOM_LEVEL");
                }
            }
        }

        [DataMember]
        public double? SOUTH_LAT
        {
            get { return SOUTH_LATField; }
            set
            {
                if (!SOUTH_LATField.Equals(value))
                {
                    SOUTH_LATField = value;
                    RaisePropertyChanged("SOUTH_LAT");
                }
            }
        }

        [DataMember]
        public double? WEST_LON
        {
            get { return WEST_LONField; }
            set
            {
                if (!WEST_LONField.Equals(value))
                {
                    WEST_LONField = value;
                    RaisePropertyChanged("WEST_LON");
                }
            }
        }

        [DataMember]
        public int? ZOOM_LEVEL
        {
            get { return ZOOM_LEVELField; }
            set
            {
                if (!ZOOM_LEVELField.Equals(value))
                {
                    ZOOM_LEVELField = value;
                    RaisePropertyChanged("ZOOM_LEVEL");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
