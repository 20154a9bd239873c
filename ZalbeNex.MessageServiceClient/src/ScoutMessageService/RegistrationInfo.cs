namespace ZalbeNex.MessageServiceClient.ScoutMessageService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrationInfo", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class RegistrationInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool IsSuccessField;
        
        private int MessageServicePortField;
        
        private int ScoutNavigatorPortField;
        
        private int ScoutPingPortField;
        
        private int ExplorerPortField;
        
        private int ScoutConfigurationPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorStringField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool IsSuccess {
            get {
                return this.IsSuccessField;
            }
            set {
                if ((this.IsSuccessField.Equals(value) != true)) {
                    this.IsSuccessField = value;
                    this.RaisePropertyChanged("IsSuccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int MessageServicePort {
            get {
                return this.MessageServicePortField;
            }
            set {
                if ((this.MessageServicePortField.Equals(value) != true)) {
                    this.MessageServicePortField = value;
                    this.RaisePropertyChanged("MessageServicePort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ScoutNavigatorPort {
            get {
                return this.ScoutNavigatorPortField;
            }
            set {
                if ((this.ScoutNavigatorPortField.Equals(value) != true)) {
                    this.ScoutNavigatorPortField = value;
                    this.RaisePropertyChanged("ScoutNavigatorPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ScoutPingPort {
            get {
                return this.ScoutPingPortField;
            }
            set {
                if ((this.ScoutPingPortField.Equals(value) != true)) {
                    this.ScoutPingPortField = value;
                    this.RaisePropertyChanged("ScoutPingPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int ExplorerPort {
            get {
                return this.ExplorerPortField;
            }
            set {
                if ((this.ExplorerPortField.Equals(value) != true)) {
                    this.ExplorerPortField = value;
                    this.RaisePropertyChanged("ExplorerPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int ScoutConfigurationPort {
            get {
                return this.ScoutConfigurationPortField;
            }
            set {
                if ((this.ScoutConfigurationPortField.Equals(value) != true)) {
                    this.ScoutConfigurationPortField = value;
                    this.RaisePropertyChanged("ScoutConfigurationPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string ClientName {
            get {
                return this.ClientNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientNameField, value) != true)) {
                    this.ClientNameField = value;
                    this.RaisePropertyChanged("ClientName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string SerialId {
            get {
                return this.SerialIdField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialIdField, value) != true)) {
                    this.SerialIdField = value;
                    this.RaisePropertyChanged("SerialId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ErrorString {
            get {
                return this.ErrorStringField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorStringField, value) != true)) {
                    this.ErrorStringField = value;
                    this.RaisePropertyChanged("ErrorString");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
