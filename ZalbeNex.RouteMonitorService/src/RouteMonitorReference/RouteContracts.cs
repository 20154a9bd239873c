using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ZalbeNex.RouteMonitorService.RouteMonitorReference
{
    /// <summary>
    /// A point of the firm's geo points (a route's start, end or check point): where it is, its radius and address, its order in its route
    /// </summary>
    [Serializable]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Name = "GEO_POINT", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class GEO_POINT : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private string ADDRESSField;
        [OptionalField]
        private int? BRANCH_IDField;
        [OptionalField]
        private int? CONTRACTOR_IDField;
        [OptionalField]
        private string DESCRIPTIONField;
        [OptionalField]
        private int? IDField;
        [OptionalField]
        private int? ID_GEO_ZONEField;
        [OptionalField]
        private int IS_PRECISEField;
        [OptionalField]
        private double? LATField;
        [OptionalField]
        private double? LONField;
        [OptionalField]
        private int? POINT_ORDERField;
        [OptionalField]
        private double? RADIUSField;
        [OptionalField]
        private ROUTE ROUTEField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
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
        public int IS_PRECISE
        {
            get { return IS_PRECISEField; }
            set
            {
                if (!IS_PRECISEField.Equals(value))
                {
                    IS_PRECISEField = value;
                    RaisePropertyChanged("IS_PRECISE");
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
        public int? POINT_ORDER
        {
            get { return POINT_ORDERField; }
            set
            {
                if (!POINT_ORDERField.Equals(value))
                {
                    POINT_ORDERField = value;
                    RaisePropertyChanged("POINT_ORDER");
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
        public ROUTE ROUTE
        {
            get { return ROUTEField; }
            set
            {
                if (!ReferenceEquals(ROUTEField, value))
                {
                    ROUTEField = value;
                    RaisePropertyChanged("ROUTE");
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

    /// <summary>
    /// A route: its description and its geo points in their order
    /// </summary>
    [Serializable]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Name = "ROUTE", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class ROUTE : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private string DESCRIPTIONField;
        [OptionalField]
        private GEO_POINT[] GEO_POINTSField;
        [OptionalField]
        private int? IDField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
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
        public GEO_POINT[] GEO_POINTS
        {
            get { return GEO_POINTSField; }
            set
            {
                if (!ReferenceEquals(GEO_POINTSField, value))
                {
                    GEO_POINTSField = value;
                    RaisePropertyChanged("GEO_POINTS");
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

    /// <summary>
    /// A route task: a terminal's vehicle sent along a route in a period, with its control points, how it is closed, its status and the server's messages on it
    /// </summary>
    [Serializable]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Name = "ROUTE_TASK", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class ROUTE_TASK : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private RouteTaskClosureType CLOSURE_TYPEField;
        [OptionalField]
        private int CLOSURE_CONDITIONSField;
        [OptionalField]
        private CONTROL_POINT[] CONTROL_POINTSField;
        [OptionalField]
        private int CP_ORDER_FLAGField;
        [OptionalField]
        private string DESCRIPTIONField;
        [OptionalField]
        private string DRIVER_CONTACTSField;
        [OptionalField]
        private string DRIVER_NAMEField;
        [OptionalField]
        private DateTime FINISH_TIMEField;
        [OptionalField]
        private string GOSNOField;
        [OptionalField]
        private int? IDField;
        [OptionalField]
        private int? ID_ROUTEField;
        [OptionalField]
        private MESSAGE[] MESSAGESField;
        [OptionalField]
        private DateTime START_TIMEField;
        [OptionalField]
        private RouteTaskStatus STATUSField;
        [OptionalField]
        private string TERMINAL_IDField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public RouteTaskClosureType CLOSURE_TYPE
        {
            get { return CLOSURE_TYPEField; }
            set
            {
                if (!CLOSURE_TYPEField.Equals(value))
                {
                    CLOSURE_TYPEField = value;
                    RaisePropertyChanged("CLOSURE_TYPE");
                }
            }
        }

        [DataMember]
        public int CLOSURE_CONDITIONS
        {
            get { return CLOSURE_CONDITIONSField; }
            set
            {
                if (!CLOSURE_CONDITIONSField.Equals(value))
                {
                    CLOSURE_CONDITIONSField = value;
                    RaisePropertyChanged("CLOSURE_CONDITIONS");
                }
            }
        }

        [DataMember]
        public CONTROL_POINT[] CONTROL_POINTS
        {
            get { return CONTROL_POINTSField; }
            set
            {
                if (!ReferenceEquals(CONTROL_POINTSField, value))
                {
                    CONTROL_POINTSField = value;
                    RaisePropertyChanged("CONTROL_POINTS");
                }
            }
        }

        [DataMember]
        public int CP_ORDER_FLAG
        {
            get { return CP_ORDER_FLAGField; }
            set
            {
                if (!CP_ORDER_FLAGField.Equals(value))
                {
                    CP_ORDER_FLAGField = value;
                    RaisePropertyChanged("CP_ORDER_FLAG");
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
        public string DRIVER_CONTACTS
        {
            get { return DRIVER_CONTACTSField; }
            set
            {
                if (!ReferenceEquals(DRIVER_CONTACTSField, value))
                {
                    DRIVER_CONTACTSField = value;
                    RaisePropertyChanged("DRIVER_CONTACTS");
                }
            }
        }

        [DataMember]
        public string DRIVER_NAME
        {
            get { return DRIVER_NAMEField; }
            set
            {
                if (!ReferenceEquals(DRIVER_NAMEField, value))
                {
                    DRIVER_NAMEField = value;
                    RaisePropertyChanged("DRIVER_NAME");
                }
            }
        }

        [DataMember]
        public DateTime FINISH_TIME
        {
            get { return FINISH_TIMEField; }
            set
            {
                if (!FINISH_TIMEField.Equals(value))
                {
                    FINISH_TIMEField = value;
                    RaisePropertyChanged("FINISH_TIME");
                }
            }
        }

        [DataMember]
        public string GOSNO
        {
            get { return GOSNOField; }
            set
            {
                if (!ReferenceEquals(GOSNOField, value))
                {
                    GOSNOField = value;
                    RaisePropertyChanged("GOSNO");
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
        public int? ID_ROUTE
        {
            get { return ID_ROUTEField; }
            set
            {
                if (!ID_ROUTEField.Equals(value))
                {
                    ID_ROUTEField = value;
                    RaisePropertyChanged("ID_ROUTE");
                }
            }
        }

        [DataMember]
        public MESSAGE[] MESSAGES
        {
            get { return MESSAGESField; }
            set
            {
                if (!ReferenceEquals(MESSAGESField, value))
                {
                    MESSAGESField = value;
                    RaisePropertyChanged("MESSAGES");
                }
            }
        }

        [DataMember]
        public DateTime START_TIME
        {
            get { return START_TIMEField; }
            set
            {
                if (!START_TIMEField.Equals(value))
                {
                    START_TIMEField = value;
                    RaisePropertyChanged("START_TIME");
                }
            }
        }

        [DataMember]
        public RouteTaskStatus STATUS
        {
            get { return STATUSField; }
            set
            {
                if (!STATUSField.Equals(value))
                {
                    STATUSField = value;
                    RaisePropertyChanged("STATUS");
                }
            }
        }

        [DataMember]
        public string TERMINAL_ID
        {
            get { return TERMINAL_IDField; }
            set
            {
                if (!ReferenceEquals(TERMINAL_IDField, value))
                {
                    TERMINAL_IDField = value;
                    RaisePropertyChanged("TERMINAL_ID");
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

    /// <summary>
    /// A point of a route as the server keeps it (the editor holds a list of them for a geo point)
    /// </summary>
    [Serializable]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Name = "ROUTE_POINT", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class ROUTE_POINT : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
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
