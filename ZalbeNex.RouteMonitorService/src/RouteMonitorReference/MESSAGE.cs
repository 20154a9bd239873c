namespace ZalbeNex.RouteMonitorService.RouteMonitorReference {
    using System.Runtime.Serialization;
    using System;
    
    
    // ReSharper disable InconsistentNaming
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MESSAGE", Namespace="http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference=true)]
    [System.SerializableAttribute()]
    public class MESSAGE : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalbeNex.RouteMonitorService.RouteMonitorReference.MESSAGE.MessageCode CODEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DATEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> GROUP_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ID_CONTROL_POINTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ID_ROUTE_TASKField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int INTERVALField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MILEAGEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NOTEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TEXTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TYPEField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.MESSAGE.MessageCode CODE {
            get {
                return this.CODEField;
            }
            set {
                if ((this.CODEField.Equals(value) != true)) {
                    this.CODEField = value;
                    this.RaisePropertyChanged("CODE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DATE {
            get {
                return this.DATEField;
            }
            set {
                if ((this.DATEField.Equals(value) != true)) {
                    this.DATEField = value;
                    this.RaisePropertyChanged("DATE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> GROUP_ID {
            get {
                return this.GROUP_IDField;
            }
            set {
                if ((this.GROUP_IDField.Equals(value) != true)) {
                    this.GROUP_IDField = value;
                    this.RaisePropertyChanged("GROUP_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ID_CONTROL_POINT {
            get {
                return this.ID_CONTROL_POINTField;
            }
            set {
                if ((this.ID_CONTROL_POINTField.Equals(value) != true)) {
                    this.ID_CONTROL_POINTField = value;
                    this.RaisePropertyChanged("ID_CONTROL_POINT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ID_ROUTE_TASK {
            get {
                return this.ID_ROUTE_TASKField;
            }
            set {
                if ((this.ID_ROUTE_TASKField.Equals(value) != true)) {
                    this.ID_ROUTE_TASKField = value;
                    this.RaisePropertyChanged("ID_ROUTE_TASK");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int INTERVAL {
            get {
                return this.INTERVALField;
            }
            set {
                if ((this.INTERVALField.Equals(value) != true)) {
                    this.INTERVALField = value;
                    this.RaisePropertyChanged("INTERVAL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MILEAGE {
            get {
                return this.MILEAGEField;
            }
            set {
                if ((this.MILEAGEField.Equals(value) != true)) {
                    this.MILEAGEField = value;
                    this.RaisePropertyChanged("MILEAGE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NOTE {
            get {
                return this.NOTEField;
            }
            set {
                if ((object.ReferenceEquals(this.NOTEField, value) != true)) {
                    this.NOTEField = value;
                    this.RaisePropertyChanged("NOTE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TEXT {
            get {
                return this.TEXTField;
            }
            set {
                if ((object.ReferenceEquals(this.TEXTField, value) != true)) {
                    this.TEXTField = value;
                    this.RaisePropertyChanged("TEXT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TYPE {
            get {
                return this.TYPEField;
            }
            set {
                if ((this.TYPEField.Equals(value) != true)) {
                    this.TYPEField = value;
                    this.RaisePropertyChanged("TYPE");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler2;
                do {
                    propertyChangedHandler2 = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newPropertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(propertyChangedHandler2, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newPropertyChangedHandler, propertyChangedHandler2);
                }
                while ((propertyChangedHandler != propertyChangedHandler2));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler2;
                do {
                    propertyChangedHandler2 = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newPropertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(propertyChangedHandler2, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newPropertyChangedHandler, propertyChangedHandler2);
                }
                while ((propertyChangedHandler != propertyChangedHandler2));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="MESSAGE.MessageCode", Namespace="http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities")]
        public enum MessageCode : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TaskOpened = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TaskIsWaiting = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TaskClosedByDispatcher = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TaskClosedByCondition = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TaskClosedByConditionWithConfirmation = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PointReached = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PointAbandoned = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PointReachedInWrongOrder = 7,
        }
    }
}
// ReSharper restore InconsistentNaming
