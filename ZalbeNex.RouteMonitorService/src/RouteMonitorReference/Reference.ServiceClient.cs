namespace ZalbeNex.RouteMonitorService.RouteMonitorReference {
    using System.Runtime.Serialization;
    using System;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GEO_ZONE_POINT", Namespace="http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference=true)]
    [System.SerializableAttribute()]
    public class GEO_ZONE_POINT : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE GEO_ZONEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> GROUP_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ID_GEO_ZONEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ID_ON_SERVERField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LATField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LONField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE GEO_ZONE {
            get {
                return this.GEO_ZONEField;
            }
            set {
                if ((object.ReferenceEquals(this.GEO_ZONEField, value) != true)) {
                    this.GEO_ZONEField = value;
                    this.RaisePropertyChanged("GEO_ZONE");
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
        public System.Nullable<int> ID_GEO_ZONE {
            get {
                return this.ID_GEO_ZONEField;
            }
            set {
                if ((this.ID_GEO_ZONEField.Equals(value) != true)) {
                    this.ID_GEO_ZONEField = value;
                    this.RaisePropertyChanged("ID_GEO_ZONE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ID_ON_SERVER {
            get {
                return this.ID_ON_SERVERField;
            }
            set {
                if ((this.ID_ON_SERVERField.Equals(value) != true)) {
                    this.ID_ON_SERVERField = value;
                    this.RaisePropertyChanged("ID_ON_SERVER");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> LAT {
            get {
                return this.LATField;
            }
            set {
                if ((this.LATField.Equals(value) != true)) {
                    this.LATField = value;
                    this.RaisePropertyChanged("LAT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> LON {
            get {
                return this.LONField;
            }
            set {
                if ((this.LONField.Equals(value) != true)) {
                    this.LONField = value;
                    this.RaisePropertyChanged("LON");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do
                {
                    propertyChanged2 = propertyChanged;
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(propertyChanged2, value), propertyChanged);
                } while ((object)propertyChanged != (object)propertyChanged2);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do
                {
                    propertyChanged2 = propertyChanged;
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(propertyChanged2, value), propertyChanged);
                } while ((object)propertyChanged != (object)propertyChanged2);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Terminal", Namespace="http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference=true)]
    [System.SerializableAttribute()]
    public class Terminal : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GosNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroupNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialIdField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GosNo {
            get {
                return this.GosNoField;
            }
            set {
                if ((object.ReferenceEquals(this.GosNoField, value) != true)) {
                    this.GosNoField = value;
                    this.RaisePropertyChanged("GosNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroupName {
            get {
                return this.GroupNameField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupNameField, value) != true)) {
                    this.GroupNameField = value;
                    this.RaisePropertyChanged("GroupName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do
                {
                    propertyChanged2 = propertyChanged;
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(propertyChanged2, value), propertyChanged);
                } while ((object)propertyChanged != (object)propertyChanged2);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do
                {
                    propertyChanged2 = propertyChanged;
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(propertyChanged2, value), propertyChanged);
                } while ((object)propertyChanged != (object)propertyChanged2);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace ZalbeNex.RouteMonitorService.RouteMonitorReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RouteMonitorReference.IRouteMonitorService")]
    public interface IRouteMonitorService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetReport", ReplyAction="http://tempuri.org/IRouteMonitorService/GetReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetReportFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.MESSAGE[] GetReport(System.Nullable<int> routeTaskId, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/Login", ReplyAction="http://tempuri.org/IRouteMonitorService/LoginResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/LoginFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        string Login(string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/Logout", ReplyAction="http://tempuri.org/IRouteMonitorService/LogoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/LogoutFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        void Logout(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/SyncGeoPoints", ReplyAction="http://tempuri.org/IRouteMonitorService/SyncGeoPointsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/SyncGeoPointsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] SyncGeoPoints(ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] points, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetGeoPoints", ReplyAction="http://tempuri.org/IRouteMonitorService/GetGeoPointsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetGeoPointsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] GetGeoPoints(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetGeoPointsByBranch", ReplyAction="http://tempuri.org/IRouteMonitorService/GetGeoPointsByBranchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetGeoPointsByBranchFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] GetGeoPointsByBranch(int branchId, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateGeoPoints", ReplyAction="http://tempuri.org/IRouteMonitorService/SaveOrUpdateGeoPointsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateGeoPointsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        void SaveOrUpdateGeoPoints(ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] points, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/CreateRouteTask", ReplyAction="http://tempuri.org/IRouteMonitorService/CreateRouteTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/CreateRouteTaskFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        System.Nullable<int> CreateRouteTask(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK routeTask, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateRoute", ReplyAction="http://tempuri.org/IRouteMonitorService/SaveOrUpdateRouteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateRouteFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE SaveOrUpdateRoute(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE route, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/DeleteRoute", ReplyAction="http://tempuri.org/IRouteMonitorService/DeleteRouteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/DeleteRouteFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        void DeleteRoute(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE route, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/DeleteRouteTask", ReplyAction="http://tempuri.org/IRouteMonitorService/DeleteRouteTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/DeleteRouteTaskFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        void DeleteRouteTask(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK routeTask, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/CompleteRouteTaskById", ReplyAction="http://tempuri.org/IRouteMonitorService/CompleteRouteTaskByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/CompleteRouteTaskByIdFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        void CompleteRouteTaskById(int routeTaskId, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetRoutes", ReplyAction="http://tempuri.org/IRouteMonitorService/GetRoutesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetRoutesFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE[] GetRoutes(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetRouteTasks", ReplyAction="http://tempuri.org/IRouteMonitorService/GetRouteTasksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetRouteTasksFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetRouteTasks(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetPlannedRouteTasks", ReplyAction="http://tempuri.org/IRouteMonitorService/GetPlannedRouteTasksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetPlannedRouteTasksFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetPlannedRouteTasks(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetRouteTasksByDate", ReplyAction="http://tempuri.org/IRouteMonitorService/GetRouteTasksByDateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetRouteTasksByDateFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetRouteTasksByDate(System.DateTime startDate, System.DateTime finishDate, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetActualRouteTasks", ReplyAction="http://tempuri.org/IRouteMonitorService/GetActualRouteTasksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetActualRouteTasksFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetActualRouteTasks(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetRoutesForRouteTasks", ReplyAction="http://tempuri.org/IRouteMonitorService/GetRoutesForRouteTasksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetRoutesForRouteTasksFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE[] GetRoutesForRouteTasks(int[] ids, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetGeoZoneGroups", ReplyAction="http://tempuri.org/IRouteMonitorService/GetGeoZoneGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetGeoZoneGroupsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] GetGeoZoneGroups(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetClientId", ReplyAction="http://tempuri.org/IRouteMonitorService/GetClientIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetClientIdFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        System.Nullable<int> GetClientId(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetGeoGroups", ReplyAction="http://tempuri.org/IRouteMonitorService/GetGeoGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetGeoGroupsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] GetGeoGroups(System.Nullable<int> clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetZonesId", ReplyAction="http://tempuri.org/IRouteMonitorService/GetZonesIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetZonesIdFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        int[] GetZonesId(System.Nullable<int> clientId, System.Nullable<int> groupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetGeoZonesByPage", ReplyAction="http://tempuri.org/IRouteMonitorService/GetGeoZonesByPageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetGeoZonesByPageFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE[] GetGeoZonesByPage(System.Nullable<int> clientId, int zoneIdBegin, int zoneIdEnd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateRouteTask", ReplyAction="http://tempuri.org/IRouteMonitorService/SaveOrUpdateRouteTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateRouteTaskFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK SaveOrUpdateRouteTask(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK routeTask, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateGeoZoneGroups", ReplyAction="http://tempuri.org/IRouteMonitorService/SaveOrUpdateGeoZoneGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/SaveOrUpdateGeoZoneGroupsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] SaveOrUpdateGeoZoneGroups(ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] groups, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRouteMonitorService/GetTerminals", ReplyAction="http://tempuri.org/IRouteMonitorService/GetTerminalsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IRouteMonitorService/GetTerminalsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        ZalbeNex.RouteMonitorService.RouteMonitorReference.Terminal[] GetTerminals(string identity);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RouteMonitorServiceClient : System.ServiceModel.ClientBase<ZalbeNex.RouteMonitorService.RouteMonitorReference.IRouteMonitorService>, ZalbeNex.RouteMonitorService.RouteMonitorReference.IRouteMonitorService {
        
        public RouteMonitorServiceClient() {
        }
        
        public RouteMonitorServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RouteMonitorServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RouteMonitorServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RouteMonitorServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.MESSAGE[] GetReport(System.Nullable<int> routeTaskId, string identity) {
            return base.Channel.GetReport(routeTaskId, identity);
        }
        
        public string Login(string userName, string password) {
            return base.Channel.Login(userName, password);
        }
        
        public void Logout(string identity) {
            base.Channel.Logout(identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] SyncGeoPoints(ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] points, string identity) {
            return base.Channel.SyncGeoPoints(points, identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] GetGeoPoints(string identity) {
            return base.Channel.GetGeoPoints(identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] GetGeoPointsByBranch(int branchId, string identity) {
            return base.Channel.GetGeoPointsByBranch(branchId, identity);
        }
        
        public void SaveOrUpdateGeoPoints(ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_POINT[] points, string identity) {
            base.Channel.SaveOrUpdateGeoPoints(points, identity);
        }
        
        public System.Nullable<int> CreateRouteTask(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK routeTask, string identity) {
            return base.Channel.CreateRouteTask(routeTask, identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE SaveOrUpdateRoute(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE route, string identity) {
            return base.Channel.SaveOrUpdateRoute(route, identity);
        }
        
        public void DeleteRoute(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE route, string identity) {
            base.Channel.DeleteRoute(route, identity);
        }
        
        public void DeleteRouteTask(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK routeTask, string identity) {
            base.Channel.DeleteRouteTask(routeTask, identity);
        }
        
        public void CompleteRouteTaskById(int routeTaskId, string identity) {
            base.Channel.CompleteRouteTaskById(routeTaskId, identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE[] GetRoutes(string identity) {
            return base.Channel.GetRoutes(identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetRouteTasks(string identity) {
            return base.Channel.GetRouteTasks(identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetPlannedRouteTasks(string identity) {
            return base.Channel.GetPlannedRouteTasks(identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetRouteTasksByDate(System.DateTime startDate, System.DateTime finishDate, string identity) {
            return base.Channel.GetRouteTasksByDate(startDate, finishDate, identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK[] GetActualRouteTasks(string identity) {
            return base.Channel.GetActualRouteTasks(identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE[] GetRoutesForRouteTasks(int[] ids, string identity) {
            return base.Channel.GetRoutesForRouteTasks(ids, identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] GetGeoZoneGroups(string identity) {
            return base.Channel.GetGeoZoneGroups(identity);
        }
        
        public System.Nullable<int> GetClientId(string identity) {
            return base.Channel.GetClientId(identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] GetGeoGroups(System.Nullable<int> clientId) {
            return base.Channel.GetGeoGroups(clientId);
        }
        
        public int[] GetZonesId(System.Nullable<int> clientId, System.Nullable<int> groupId) {
            return base.Channel.GetZonesId(clientId, groupId);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE[] GetGeoZonesByPage(System.Nullable<int> clientId, int zoneIdBegin, int zoneIdEnd) {
            return base.Channel.GetGeoZonesByPage(clientId, zoneIdBegin, zoneIdEnd);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK SaveOrUpdateRouteTask(ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK routeTask, string identity) {
            return base.Channel.SaveOrUpdateRouteTask(routeTask, identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] SaveOrUpdateGeoZoneGroups(ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP[] groups, string identity) {
            return base.Channel.SaveOrUpdateGeoZoneGroups(groups, identity);
        }
        
        public ZalbeNex.RouteMonitorService.RouteMonitorReference.Terminal[] GetTerminals(string identity) {
            return base.Channel.GetTerminals(identity);
        }
    }
}

namespace ZalbeNex.RouteMonitorService.RouteMonitorReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RouteTaskClosureType", Namespace="http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities")]
    public enum RouteTaskClosureType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByDispatcher = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByCondition = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByConditionWithConfirmation = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RouteTaskStatus", Namespace="http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities")]
    public enum RouteTaskStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Planned = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Actual = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Awaiting = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Closed = 3,
    }
}
