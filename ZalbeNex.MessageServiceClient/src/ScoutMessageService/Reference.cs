namespace ZalbeNex.MessageServiceClient.ScoutMessageService {
    // The rest of the service reference that ScoutMessageService.cs begins: the data contracts, the operations' request and
    // response messages and the client. The operations that the wrapper (MessageServiceClient) calls carry their parameters
    // and results; the others' messages carry nothing, since nothing here calls them.
    
    /// <summary>
    /// A message between the dispatcher and a driver, as the service keeps it: its code, the task it belongs to (0 for none), who sent it to whom, when, where, its kind and text, and what it adds (a task's status).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageInfo", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class MessageInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int CodeField;
        
        private int TaskIdField;
        
        private int SenderCodeField;
        
        private int ReceiverCodeField;
        
        private MessageType TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TextField;
        
        private System.DateTime DateField;
        
        private double LatitudeField;
        
        private double LongitudeField;
        
        private int MessageAdditionalField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=0)]
        public int Code {
            get {
                return this.CodeField;
            }
            set {
                if ((this.CodeField.Equals(value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int TaskId {
            get {
                return this.TaskIdField;
            }
            set {
                if ((this.TaskIdField.Equals(value) != true)) {
                    this.TaskIdField = value;
                    this.RaisePropertyChanged("TaskId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int SenderCode {
            get {
                return this.SenderCodeField;
            }
            set {
                if ((this.SenderCodeField.Equals(value) != true)) {
                    this.SenderCodeField = value;
                    this.RaisePropertyChanged("SenderCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int ReceiverCode {
            get {
                return this.ReceiverCodeField;
            }
            set {
                if ((this.ReceiverCodeField.Equals(value) != true)) {
                    this.ReceiverCodeField = value;
                    this.RaisePropertyChanged("ReceiverCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public MessageType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string Text {
            get {
                return this.TextField;
            }
            set {
                if ((object.ReferenceEquals(this.TextField, value) != true)) {
                    this.TextField = value;
                    this.RaisePropertyChanged("Text");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public double Latitude {
            get {
                return this.LatitudeField;
            }
            set {
                if ((this.LatitudeField.Equals(value) != true)) {
                    this.LatitudeField = value;
                    this.RaisePropertyChanged("Latitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public double Longitude {
            get {
                return this.LongitudeField;
            }
            set {
                if ((this.LongitudeField.Equals(value) != true)) {
                    this.LongitudeField = value;
                    this.RaisePropertyChanged("Longitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int MessageAdditional {
            get {
                return this.MessageAdditionalField;
            }
            set {
                if ((this.MessageAdditionalField.Equals(value) != true)) {
                    this.MessageAdditionalField = value;
                    this.RaisePropertyChanged("MessageAdditional");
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
    
    /// <summary>
    /// A task given to drivers: its code, status, when it was made and is due, its address and the codes of its workers.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaskInfo", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class TaskInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int CodeField;
        
        private TaskStatus StatusField;
        
        private System.DateTime CreateDateField;
        
        private System.DateTime TaskDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressField;
        
        private double AddressLatitudeField;
        
        private double AddressLongitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArrayOfInt WorkersField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=0)]
        public int Code {
            get {
                return this.CodeField;
            }
            set {
                if ((this.CodeField.Equals(value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public TaskStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                if ((this.CreateDateField.Equals(value) != true)) {
                    this.CreateDateField = value;
                    this.RaisePropertyChanged("CreateDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.DateTime TaskDate {
            get {
                return this.TaskDateField;
            }
            set {
                if ((this.TaskDateField.Equals(value) != true)) {
                    this.TaskDateField = value;
                    this.RaisePropertyChanged("TaskDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public double AddressLatitude {
            get {
                return this.AddressLatitudeField;
            }
            set {
                if ((this.AddressLatitudeField.Equals(value) != true)) {
                    this.AddressLatitudeField = value;
                    this.RaisePropertyChanged("AddressLatitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public double AddressLongitude {
            get {
                return this.AddressLongitudeField;
            }
            set {
                if ((this.AddressLongitudeField.Equals(value) != true)) {
                    this.AddressLongitudeField = value;
                    this.RaisePropertyChanged("AddressLongitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public ArrayOfInt Workers {
            get {
                return this.WorkersField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkersField, value) != true)) {
                    this.WorkersField = value;
                    this.RaisePropertyChanged("Workers");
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
    
    /// <summary>
    /// A user of the message service: a dispatcher, a driver (worker) or a terminal, with its status and whether it is connected.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserInfo", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class UserInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int CodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LoginField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        private UserType TypeField;
        
        private UserStatus StatusField;
        
        private bool IsConnectedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=0)]
        public int Code {
            get {
                return this.CodeField;
            }
            set {
                if ((this.CodeField.Equals(value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Login {
            get {
                return this.LoginField;
            }
            set {
                if ((object.ReferenceEquals(this.LoginField, value) != true)) {
                    this.LoginField = value;
                    this.RaisePropertyChanged("Login");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public UserType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public UserStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool IsConnected {
            get {
                return this.IsConnectedField;
            }
            set {
                if ((this.IsConnectedField.Equals(value) != true)) {
                    this.IsConnectedField = value;
                    this.RaisePropertyChanged("IsConnected");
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
    
    /// <summary>
    /// Where a task stands.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaskStatus", Namespace="http://tempuri.org/")]
    public enum TaskStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Created = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Assigned = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Started = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finished = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 4,
    }
    
    /// <summary>
    /// What a user of the service is.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserType", Namespace="http://tempuri.org/")]
    public enum UserType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dispatcher = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Worker = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Terminal = 2,
    }
    
    /// <summary>
    /// A user's status; the only one that the client names is a free driver's (5).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserStatus", Namespace="http://tempuri.org/")]
    public enum UserStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Free5 = 5,
    }
    
    /// <summary>
    /// A list of user codes, as the service's contract names it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfInt", Namespace="http://tempuri.org/", ItemName="int")]
    [System.SerializableAttribute()]
    public class ArrayOfInt : System.Collections.Generic.List<int> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateNewDevice", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateNewDeviceRequest {
        
        public CreateNewDeviceRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateNewDeviceResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateNewDeviceResponse {
        
        public CreateNewDeviceResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Login", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class LoginRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public UserType userType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string password;
        
        public LoginRequest() {
        }
        
        public LoginRequest(UserType userType, string login, string password) {
            this.userType = userType;
            this.login = login;
            this.password = password;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class LoginResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string LoginResult;
        
        public LoginResponse() {
        }
        
        public LoginResponse(string LoginResult) {
            this.LoginResult = LoginResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetContactList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetContactListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string identity;
        
        public GetContactListRequest() {
        }
        
        public GetContactListRequest(string identity) {
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetContactListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetContactListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public UserInfo[] GetContactListResult;
        
        public GetContactListResponse() {
        }
        
        public GetContactListResponse(UserInfo[] GetContactListResult) {
            this.GetContactListResult = GetContactListResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUserStatuses", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetUserStatusesRequest {
        
        public GetUserStatusesRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUserStatusesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetUserStatusesResponse {
        
        public GetUserStatusesResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddMessageRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public MessageInfo[] messages;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string identity;
        
        public AddMessageRequest() {
        }
        
        public AddMessageRequest(MessageInfo[] messages, string identity) {
            this.messages = messages;
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddMessageResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddMessageResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool AddMessageResult;
        
        public AddMessageResponse() {
        }
        
        public AddMessageResponse(bool AddMessageResult) {
            this.AddMessageResult = AddMessageResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMessagesByCode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetMessagesByCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int code;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string identity;
        
        public GetMessagesByCodeRequest() {
        }
        
        public GetMessagesByCodeRequest(int code, string identity) {
            this.code = code;
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMessagesByCodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetMessagesByCodeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public MessageInfo[] GetMessagesByCodeResult;
        
        public GetMessagesByCodeResponse() {
        }
        
        public GetMessagesByCodeResponse(MessageInfo[] GetMessagesByCodeResult) {
            this.GetMessagesByCodeResult = GetMessagesByCodeResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMessagesByDate", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetMessagesByDateRequest {
        
        public GetMessagesByDateRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMessagesByDateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetMessagesByDateResponse {
        
        public GetMessagesByDateResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetStatus", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetStatusRequest {
        
        public SetStatusRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetStatusResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetStatusResponse {
        
        public SetStatusResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddOrUpdateUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddOrUpdateUserRequest {
        
        public AddOrUpdateUserRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddOrUpdateUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddOrUpdateUserResponse {
        
        public AddOrUpdateUserResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteUserRequest {
        
        public DeleteUserRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteUserResponse {
        
        public DeleteUserResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOwnUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetOwnUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string identity;
        
        public GetOwnUserRequest() {
        }
        
        public GetOwnUserRequest(string identity) {
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOwnUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetOwnUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public UserInfo GetOwnUserResult;
        
        public GetOwnUserResponse() {
        }
        
        public GetOwnUserResponse(UserInfo GetOwnUserResult) {
            this.GetOwnUserResult = GetOwnUserResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddOrUpdateGroup", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddOrUpdateGroupRequest {
        
        public AddOrUpdateGroupRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddOrUpdateGroupResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddOrUpdateGroupResponse {
        
        public AddOrUpdateGroupResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGroupByName", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetGroupByNameRequest {
        
        public GetGroupByNameRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGroupByNameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetGroupByNameResponse {
        
        public GetGroupByNameResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddUserToGroup", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddUserToGroupRequest {
        
        public AddUserToGroupRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddUserToGroupResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddUserToGroupResponse {
        
        public AddUserToGroupResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteUserFromGroup", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteUserFromGroupRequest {
        
        public DeleteUserFromGroupRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteUserFromGroupResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteUserFromGroupResponse {
        
        public DeleteUserFromGroupResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddTask", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddTaskRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public TaskInfo task;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public MessageInfo message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string identity;
        
        public AddTaskRequest() {
        }
        
        public AddTaskRequest(TaskInfo task, MessageInfo message, string identity) {
            this.task = task;
            this.message = message;
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddTaskResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddTaskResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool AddTaskResult;
        
        public AddTaskResponse() {
        }
        
        public AddTaskResponse(bool AddTaskResult) {
            this.AddTaskResult = AddTaskResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetTaskState", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetTaskStateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int taskCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public TaskStatus status;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public MessageInfo message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string identity;
        
        public SetTaskStateRequest() {
        }
        
        public SetTaskStateRequest(int taskCode, TaskStatus status, MessageInfo message, string identity) {
            this.taskCode = taskCode;
            this.status = status;
            this.message = message;
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetTaskStateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetTaskStateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool SetTaskStateResult;
        
        public SetTaskStateResponse() {
        }
        
        public SetTaskStateResponse(bool SetTaskStateResult) {
            this.SetTaskStateResult = SetTaskStateResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetTaskToUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetTaskToUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int taskCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public TaskStatus status;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public MessageInfo message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public ArrayOfInt users;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string identity;
        
        public SetTaskToUserRequest() {
        }
        
        public SetTaskToUserRequest(int taskCode, TaskStatus status, MessageInfo message, ArrayOfInt users, string identity) {
            this.taskCode = taskCode;
            this.status = status;
            this.message = message;
            this.users = users;
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetTaskToUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SetTaskToUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool SetTaskToUserResult;
        
        public SetTaskToUserResponse() {
        }
        
        public SetTaskToUserResponse(bool SetTaskToUserResult) {
            this.SetTaskToUserResult = SetTaskToUserResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTaskByCode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetTaskByCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int code;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string identity;
        
        public GetTaskByCodeRequest() {
        }
        
        public GetTaskByCodeRequest(int code, string identity) {
            this.code = code;
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTaskByCodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetTaskByCodeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public TaskInfo GetTaskByCodeResult;
        
        public GetTaskByCodeResponse() {
        }
        
        public GetTaskByCodeResponse(TaskInfo GetTaskByCodeResult) {
            this.GetTaskByCodeResult = GetTaskByCodeResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTasks", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetTasksRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.DateTime dateFrom;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime dateTo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string identity;
        
        public GetTasksRequest() {
        }
        
        public GetTasksRequest(System.DateTime dateFrom, System.DateTime dateTo, string identity) {
            this.dateFrom = dateFrom;
            this.dateTo = dateTo;
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTasksResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetTasksResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public TaskInfo[] GetTasksResult;
        
        public GetTasksResponse() {
        }
        
        public GetTasksResponse(TaskInfo[] GetTasksResult) {
            this.GetTasksResult = GetTasksResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDbGuid", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDbGuidRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string identity;
        
        public GetDbGuidRequest() {
        }
        
        public GetDbGuidRequest(string identity) {
            this.identity = identity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDbGuidResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDbGuidResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GetDbGuidResult;
        
        public GetDbGuidResponse() {
        }
        
        public GetDbGuidResponse(string GetDbGuidResult) {
            this.GetDbGuidResult = GetDbGuidResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddTaskFromSharePoint", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddTaskFromSharePointRequest {
        
        public AddTaskFromSharePointRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddTaskFromSharePointResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddTaskFromSharePointResponse {
        
        public AddTaskFromSharePointResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IScoutMessageServiceChannel : IScoutMessageService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ScoutMessageServiceClient : System.ServiceModel.ClientBase<IScoutMessageService>, IScoutMessageService {
        
        public ScoutMessageServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateNewDeviceResponse IScoutMessageService.CreateNewDevice(CreateNewDeviceRequest request) {
            return base.Channel.CreateNewDevice(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoginResponse IScoutMessageService.Login(LoginRequest request) {
            return base.Channel.Login(request);
        }
        
        public string Login(UserType userType, string login, string password) {
            LoginRequest inValue = new LoginRequest();
            inValue.userType = userType;
            inValue.login = login;
            inValue.password = password;
            LoginResponse retVal = ((IScoutMessageService)(this)).Login(inValue);
            return retVal.LoginResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetContactListResponse IScoutMessageService.GetContactList(GetContactListRequest request) {
            return base.Channel.GetContactList(request);
        }
        
        public UserInfo[] GetContactList(string identity) {
            GetContactListRequest inValue = new GetContactListRequest();
            inValue.identity = identity;
            GetContactListResponse retVal = ((IScoutMessageService)(this)).GetContactList(inValue);
            return retVal.GetContactListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUserStatusesResponse IScoutMessageService.GetUserStatuses(GetUserStatusesRequest request) {
            return base.Channel.GetUserStatuses(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddMessageResponse IScoutMessageService.AddMessage(AddMessageRequest request) {
            return base.Channel.AddMessage(request);
        }
        
        public bool AddMessage(MessageInfo[] messages, string identity) {
            AddMessageRequest inValue = new AddMessageRequest();
            inValue.messages = messages;
            inValue.identity = identity;
            AddMessageResponse retVal = ((IScoutMessageService)(this)).AddMessage(inValue);
            return retVal.AddMessageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMessagesByCodeResponse IScoutMessageService.GetMessagesByCode(GetMessagesByCodeRequest request) {
            return base.Channel.GetMessagesByCode(request);
        }
        
        public MessageInfo[] GetMessagesByCode(int code, string identity) {
            GetMessagesByCodeRequest inValue = new GetMessagesByCodeRequest();
            inValue.code = code;
            inValue.identity = identity;
            GetMessagesByCodeResponse retVal = ((IScoutMessageService)(this)).GetMessagesByCode(inValue);
            return retVal.GetMessagesByCodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMessagesByDateResponse IScoutMessageService.GetMessagesByDate(GetMessagesByDateRequest request) {
            return base.Channel.GetMessagesByDate(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetStatusResponse IScoutMessageService.SetStatus(SetStatusRequest request) {
            return base.Channel.SetStatus(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateUserResponse IScoutMessageService.AddOrUpdateUser(AddOrUpdateUserRequest request) {
            return base.Channel.AddOrUpdateUser(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteUserResponse IScoutMessageService.DeleteUser(DeleteUserRequest request) {
            return base.Channel.DeleteUser(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOwnUserResponse IScoutMessageService.GetOwnUser(GetOwnUserRequest request) {
            return base.Channel.GetOwnUser(request);
        }
        
        public UserInfo GetOwnUser(string identity) {
            GetOwnUserRequest inValue = new GetOwnUserRequest();
            inValue.identity = identity;
            GetOwnUserResponse retVal = ((IScoutMessageService)(this)).GetOwnUser(inValue);
            return retVal.GetOwnUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateGroupResponse IScoutMessageService.AddOrUpdateGroup(AddOrUpdateGroupRequest request) {
            return base.Channel.AddOrUpdateGroup(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGroupByNameResponse IScoutMessageService.GetGroupByName(GetGroupByNameRequest request) {
            return base.Channel.GetGroupByName(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddUserToGroupResponse IScoutMessageService.AddUserToGroup(AddUserToGroupRequest request) {
            return base.Channel.AddUserToGroup(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteUserFromGroupResponse IScoutMessageService.DeleteUserFromGroup(DeleteUserFromGroupRequest request) {
            return base.Channel.DeleteUserFromGroup(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddTaskResponse IScoutMessageService.AddTask(AddTaskRequest request) {
            return base.Channel.AddTask(request);
        }
        
        public bool AddTask(TaskInfo task, MessageInfo message, string identity) {
            AddTaskRequest inValue = new AddTaskRequest();
            inValue.task = task;
            inValue.message = message;
            inValue.identity = identity;
            AddTaskResponse retVal = ((IScoutMessageService)(this)).AddTask(inValue);
            return retVal.AddTaskResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetTaskStateResponse IScoutMessageService.SetTaskState(SetTaskStateRequest request) {
            return base.Channel.SetTaskState(request);
        }
        
        public bool SetTaskState(int taskCode, TaskStatus status, MessageInfo message, string identity) {
            SetTaskStateRequest inValue = new SetTaskStateRequest();
            inValue.taskCode = taskCode;
            inValue.status = status;
            inValue.message = message;
            inValue.identity = identity;
            SetTaskStateResponse retVal = ((IScoutMessageService)(this)).SetTaskState(inValue);
            return retVal.SetTaskStateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetTaskToUserResponse IScoutMessageService.SetTaskToUser(SetTaskToUserRequest request) {
            return base.Channel.SetTaskToUser(request);
        }
        
        public bool SetTaskToUser(int taskCode, TaskStatus status, MessageInfo message, ArrayOfInt users, string identity) {
            SetTaskToUserRequest inValue = new SetTaskToUserRequest();
            inValue.taskCode = taskCode;
            inValue.status = status;
            inValue.message = message;
            inValue.users = users;
            inValue.identity = identity;
            SetTaskToUserResponse retVal = ((IScoutMessageService)(this)).SetTaskToUser(inValue);
            return retVal.SetTaskToUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTaskByCodeResponse IScoutMessageService.GetTaskByCode(GetTaskByCodeRequest request) {
            return base.Channel.GetTaskByCode(request);
        }
        
        public TaskInfo GetTaskByCode(int code, string identity) {
            GetTaskByCodeRequest inValue = new GetTaskByCodeRequest();
            inValue.code = code;
            inValue.identity = identity;
            GetTaskByCodeResponse retVal = ((IScoutMessageService)(this)).GetTaskByCode(inValue);
            return retVal.GetTaskByCodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTasksResponse IScoutMessageService.GetTasks(GetTasksRequest request) {
            return base.Channel.GetTasks(request);
        }
        
        public TaskInfo[] GetTasks(System.DateTime dateFrom, System.DateTime dateTo, string identity) {
            GetTasksRequest inValue = new GetTasksRequest();
            inValue.dateFrom = dateFrom;
            inValue.dateTo = dateTo;
            inValue.identity = identity;
            GetTasksResponse retVal = ((IScoutMessageService)(this)).GetTasks(inValue);
            return retVal.GetTasksResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDbGuidResponse IScoutMessageService.GetDbGuid(GetDbGuidRequest request) {
            return base.Channel.GetDbGuid(request);
        }
        
        public string GetDbGuid(string identity) {
            GetDbGuidRequest inValue = new GetDbGuidRequest();
            inValue.identity = identity;
            GetDbGuidResponse retVal = ((IScoutMessageService)(this)).GetDbGuid(inValue);
            return retVal.GetDbGuidResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddTaskFromSharePointResponse IScoutMessageService.AddTaskFromSharePoint(AddTaskFromSharePointRequest request) {
            return base.Channel.AddTaskFromSharePoint(request);
        }
    }
}
