namespace ZalbeNex.ClientAccessService.HttpClientServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HttpClientServiceReference.IHttpClientAccessService")]
    public interface IHttpClientAccessService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/Login", ReplyAction="http://tempuri.org/IHttpClientAccessService/LoginResponse")]
        string Login(string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/RegisterClientId", ReplyAction="http://tempuri.org/IHttpClientAccessService/RegisterClientIdResponse")]
        bool RegisterClientId(string clientId, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/Logout", ReplyAction="http://tempuri.org/IHttpClientAccessService/LogoutResponse")]
        int Logout(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/SaveDeviceProfiles", ReplyAction="http://tempuri.org/IHttpClientAccessService/SaveDeviceProfilesResponse")]
        int SaveDeviceProfiles(System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> profiles, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/LoadAllDeviceProfiles", ReplyAction="http://tempuri.org/IHttpClientAccessService/LoadAllDeviceProfilesResponse")]
        System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> LoadAllDeviceProfiles(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/LoadDeviceProfiles", ReplyAction="http://tempuri.org/IHttpClientAccessService/LoadDeviceProfilesResponse")]
        System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> LoadDeviceProfiles(System.Collections.Generic.List<string> terminalSerials, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/SaveDeviceProfile", ReplyAction="http://tempuri.org/IHttpClientAccessService/SaveDeviceProfileResponse")]
        int SaveDeviceProfile(Scout.Common.Data.DeviceProfile profile, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/LoadDeviceProfile", ReplyAction="http://tempuri.org/IHttpClientAccessService/LoadDeviceProfileResponse")]
        Scout.Common.Data.DeviceProfile LoadDeviceProfile(string terminalSerial, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/SaveNote", ReplyAction="http://tempuri.org/IHttpClientAccessService/SaveNoteResponse")]
        int SaveNote(Scout.Common.Data.Note dto, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/LoadAllNotes", ReplyAction="http://tempuri.org/IHttpClientAccessService/LoadAllNotesResponse")]
        System.Collections.Generic.List<Scout.Common.Data.Note> LoadAllNotes(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/LoadNotesHistory", ReplyAction="http://tempuri.org/IHttpClientAccessService/LoadNotesHistoryResponse")]
        System.Collections.Generic.List<Scout.Common.Data.Note> LoadNotesHistory(string terminaId, System.DateTime beginUtc, System.DateTime endUtc, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/GetTerminalsData", ReplyAction="http://tempuri.org/IHttpClientAccessService/GetTerminalsDataResponse")]
        Scout.Common.Data.ReplicatorServiceResponse GetTerminalsData(System.Collections.Generic.List<Scout.Common.Data.RequestedTerminal> requestedTerminals, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/GetNextData", ReplyAction="http://tempuri.org/IHttpClientAccessService/GetNextDataResponse")]
        Scout.Common.Data.ReplicatorServiceResponse GetNextData(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/GetOnlineData", ReplyAction="http://tempuri.org/IHttpClientAccessService/GetOnlineDataResponse")]
        Scout.Common.Data.ReplicatorServiceResponse GetOnlineData(System.Collections.Generic.List<Scout.Common.Data.RequestedTerminal> requestedTerminals, string identity);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHttpClientAccessService/GetCurrentData", ReplyAction = "http://tempuri.org/IHttpClientAccessService/GetCurrentDataResponse")]
        Scout.Common.Data.ReplicatorServiceResponse GetCurrentData(System.Collections.Generic.List<string> requestedTerminals, string identity);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/StopReplication", ReplyAction="http://tempuri.org/IHttpClientAccessService/StopReplicationResponse")]
        void StopReplication(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/GetAvailableObjects", ReplyAction="http://tempuri.org/IHttpClientAccessService/GetAvailableObjectsResponse")]
        System.Collections.Generic.List<Scout.Common.Data.MonitoringObject> GetAvailableObjects(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/LoadTrack", ReplyAction="http://tempuri.org/IHttpClientAccessService/LoadTrackResponse")]
        Scout.Common.Data.ReplicatorServiceResponse LoadTrack(string identity, System.DateTime beginDate, System.DateTime endDate, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/ContinueLoadTrack", ReplyAction="http://tempuri.org/IHttpClientAccessService/ContinueLoadTrackResponse")]
        Scout.Common.Data.ReplicatorServiceResponse ContinueLoadTrack(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHttpClientAccessService/GetServerVersion", ReplyAction="http://tempuri.org/IHttpClientAccessService/GetServerVersionResponse")]
        System.Version GetServerVersion(string identity);
    }
}
