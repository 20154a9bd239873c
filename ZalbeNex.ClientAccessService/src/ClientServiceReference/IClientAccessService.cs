namespace ZalbeNex.ClientAccessService.ClientServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ClientServiceReference.IClientAccessService")]
    public interface IClientAccessService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/Login", ReplyAction="http://tempuri.org/IClientAccessService/LoginResponse")]
        string Login(string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetServerVersion", ReplyAction="http://tempuri.org/IClientAccessService/GetServerVersionResponse")]
        System.Version GetServerVersion(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/RegisterClientId", ReplyAction="http://tempuri.org/IClientAccessService/RegisterClientIdResponse")]
        bool RegisterClientId(string clientId, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/Logout", ReplyAction="http://tempuri.org/IClientAccessService/LogoutResponse")]
        int Logout(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/SaveDeviceProfiles", ReplyAction="http://tempuri.org/IClientAccessService/SaveDeviceProfilesResponse")]
        int SaveDeviceProfiles(System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> profiles, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadAllDeviceProfiles", ReplyAction="http://tempuri.org/IClientAccessService/LoadAllDeviceProfilesResponse")]
        System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> LoadAllDeviceProfiles(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/SaveDeviceProfile", ReplyAction="http://tempuri.org/IClientAccessService/SaveDeviceProfileResponse")]
        int SaveDeviceProfile(Scout.Common.Data.DeviceProfile profile, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadDeviceProfile", ReplyAction="http://tempuri.org/IClientAccessService/LoadDeviceProfileResponse")]
        Scout.Common.Data.DeviceProfile LoadDeviceProfile(string terminalSerial, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadDeviceProfiles", ReplyAction="http://tempuri.org/IClientAccessService/LoadDeviceProfilesResponse")]
        System.Collections.Generic.List<Scout.Common.Data.DeviceProfile> LoadDeviceProfiles(System.Collections.Generic.List<string> terminalSerials, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/SaveNote", ReplyAction="http://tempuri.org/IClientAccessService/SaveNoteResponse")]
        int SaveNote(Scout.Common.Data.Note dto, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadAllNotes", ReplyAction="http://tempuri.org/IClientAccessService/LoadAllNotesResponse")]
        System.Collections.Generic.List<Scout.Common.Data.Note> LoadAllNotes(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadNotes", ReplyAction="http://tempuri.org/IClientAccessService/LoadNotesResponse")]
        System.Collections.Generic.List<Scout.Common.Data.Note> LoadNotes(string identity, System.Collections.Generic.List<string> terminalSerials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadNotesHistory", ReplyAction="http://tempuri.org/IClientAccessService/LoadNotesHistoryResponse")]
        System.Collections.Generic.List<Scout.Common.Data.Note> LoadNotesHistory(string terminaId, System.DateTime beginUtc, System.DateTime endUtc, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetTerminalsData", ReplyAction="http://tempuri.org/IClientAccessService/GetTerminalsDataResponse")]
        System.IO.Stream GetTerminalsData(System.Collections.Generic.List<Scout.Common.Data.RequestedTerminal> requestedTerminals, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetNextData", ReplyAction="http://tempuri.org/IClientAccessService/GetNextDataResponse")]
        System.IO.Stream GetNextData(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetOnlineData", ReplyAction="http://tempuri.org/IClientAccessService/GetOnlineDataResponse")]
        Scout.Common.Data.ReplicatorServiceResponse GetOnlineData(System.Collections.Generic.List<Scout.Common.Data.RequestedTerminal> requestedTerminals, string identity);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IClientAccessService/GetCurrentData", ReplyAction = "http://tempuri.org/IClientAccessService/GetCurrentDataResponse")]
        Scout.Common.Data.ReplicatorServiceResponse GetCurrentData(System.Collections.Generic.List<string> requestedTerminals, string identity);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/StopReplication", ReplyAction="http://tempuri.org/IClientAccessService/StopReplicationResponse")]
        void StopReplication(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetAvailableObjects", ReplyAction="http://tempuri.org/IClientAccessService/GetAvailableObjectsResponse")]
        System.Collections.Generic.List<Scout.Common.Data.MonitoringObject> GetAvailableObjects(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadTrack", ReplyAction="http://tempuri.org/IClientAccessService/LoadTrackResponse")]
        System.IO.Stream LoadTrack(string identity, System.DateTime beginDate, System.DateTime endDate, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/ContinueLoadTrack", ReplyAction="http://tempuri.org/IClientAccessService/ContinueLoadTrackResponse")]
        System.IO.Stream ContinueLoadTrack(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/LoadDeviceCalibrationTable", ReplyAction="http://tempuri.org/IClientAccessService/LoadDeviceCalibrationTableResponse")]
        System.Collections.Generic.Dictionary<int, int> LoadDeviceCalibrationTable(string terminalSerial, int portNumer, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/CreateTextMessage", ReplyAction="http://tempuri.org/IClientAccessService/CreateTextMessageResponse")]
        void CreateTextMessage(string terminalSerial, int protocolCode, string textMessage, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetNewDatabase", ReplyAction="http://tempuri.org/IClientAccessService/GetNewDatabaseResponse")]
        Scout.SystemTables.DbInfo GetNewDatabase(string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetSystemTableChanges", ReplyAction="http://tempuri.org/IClientAccessService/GetSystemTableChangesResponse")]
        Scout.SystemTables.DbChangesInfo GetSystemTableChanges(System.DateTime lastChangesDate, long userHash, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/AddChangesToSystemTable", ReplyAction="http://tempuri.org/IClientAccessService/AddChangesToSystemTableResponse")]
        bool AddChangesToSystemTable(Scout.SystemTables.DbChangesInfo changes, string identity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientAccessService/GetSystemTableDatabaseId", ReplyAction="http://tempuri.org/IClientAccessService/GetSystemTableDatabaseIdResponse")]
        System.Guid GetSystemTableDatabaseId(string identity);
    }
}
