namespace ZalbeNex.ClientAccessService.HttpClientServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class HttpClientAccessServiceClient : System.ServiceModel.ClientBase<HttpClientServiceReference.IHttpClientAccessService>, HttpClientServiceReference.IHttpClientAccessService {
        
        public HttpClientAccessServiceClient() {
        }
        
        public HttpClientAccessServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HttpClientAccessServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HttpClientAccessServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HttpClientAccessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Login(string userName, string password) {
            return base.Channel.Login(userName, password);
        }
        
        public bool RegisterClientId(string clientId, string identity) {
            return base.Channel.RegisterClientId(clientId, identity);
        }
        
        public int Logout(string identity) {
            return base.Channel.Logout(identity);
        }
        
        public int SaveDeviceProfiles(System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> profiles, string identity) {
            return base.Channel.SaveDeviceProfiles(profiles, identity);
        }
        
        public System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> LoadAllDeviceProfiles(string identity) {
            return base.Channel.LoadAllDeviceProfiles(identity);
        }
        
        public System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> LoadDeviceProfiles(System.Collections.Generic.List<string> terminalSerials, string identity) {
            return base.Channel.LoadDeviceProfiles(terminalSerials, identity);
        }
        
        public int SaveDeviceProfile(Scout.Common.Data.DeviceProfile profile, string identity) {
            return base.Channel.SaveDeviceProfile(profile, identity);
        }
        
        public Scout.Common.Data.DeviceProfile LoadDeviceProfile(string terminalSerial, string identity) {
            return base.Channel.LoadDeviceProfile(terminalSerial, identity);
        }
        
        public int SaveNote(Scout.Common.Data.Note dto, string identity) {
            return base.Channel.SaveNote(dto, identity);
        }
        
        public System.Collections.Generic.List<Scout.Common.Data.Note> LoadAllNotes(string identity) {
            return base.Channel.LoadAllNotes(identity);
        }
        
        public System.Collections.Generic.List<Scout.Common.Data.Note> LoadNotesHistory(string terminaId, System.DateTime beginUtc, System.DateTime endUtc, string identity) {
            return base.Channel.LoadNotesHistory(terminaId, beginUtc, endUtc, identity);
        }
        
        public Scout.Common.Data.ReplicatorServiceResponse GetTerminalsData(System.Collections.Generic.List<Scout.Common.Data.RequestedTerminal> requestedTerminals, string identity) {
            return base.Channel.GetTerminalsData(requestedTerminals, identity);
        }
        
        public Scout.Common.Data.ReplicatorServiceResponse GetNextData(string identity) {
            return base.Channel.GetNextData(identity);
        }
        
        public Scout.Common.Data.ReplicatorServiceResponse GetOnlineData(System.Collections.Generic.List<Scout.Common.Data.RequestedTerminal> requestedTerminals, string identity) {
            return base.Channel.GetOnlineData(requestedTerminals, identity);
        }

        public Scout.Common.Data.ReplicatorServiceResponse GetCurrentData(System.Collections.Generic.List<string> requestedTerminals, string identity)
        {
            return base.Channel.GetCurrentData(requestedTerminals, identity);
        }
        
        public void StopReplication(string identity) {
            base.Channel.StopReplication(identity);
        }
        
        public System.Collections.Generic.List<Scout.Common.Data.MonitoringObject> GetAvailableObjects(string identity) {
            return base.Channel.GetAvailableObjects(identity);
        }
        
        public Scout.Common.Data.ReplicatorServiceResponse LoadTrack(string identity, System.DateTime beginDate, System.DateTime endDate, string serial) {
            return base.Channel.LoadTrack(identity, beginDate, endDate, serial);
        }
        
        public Scout.Common.Data.ReplicatorServiceResponse ContinueLoadTrack(string identity) {
            return base.Channel.ContinueLoadTrack(identity);
        }
        
        public System.Version GetServerVersion(string identity) {
            return base.Channel.GetServerVersion(identity);
        }
    }
}
