using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using Scout.Common.Data;
using Scout.SystemTables;

namespace ZalbeNex.ClientAccessService.ClientServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough()]
    public class ClientAccessServiceClient : ClientBase<IClientAccessService>, IClientAccessService
    {
        public ClientAccessServiceClient()
        {
        }
        
        public ClientAccessServiceClient(string endpointConfigurationName) 
                : 
                    base(endpointConfigurationName)
        {
        }
        
        public ClientAccessServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ClientAccessServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ClientAccessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public string Login(string userName, string password)
        {
            return base.Channel.Login(userName, password);
        }
        
        public Version GetServerVersion(string identity)
        {
            return base.Channel.GetServerVersion(identity);
        }
        
        public bool RegisterClientId(string clientId, string identity)
        {
            return base.Channel.RegisterClientId(clientId, identity);
        }
        
        public int Logout(string identity)
        {
            return base.Channel.Logout(identity);
        }
        
        public int SaveDeviceProfiles(List<DeviceProfile> profiles, string identity)
        {
            return base.Channel.SaveDeviceProfiles(profiles, identity);
        }
        
        public List<DeviceProfile> LoadAllDeviceProfiles(string identity)
        {
            return base.Channel.LoadAllDeviceProfiles(identity);
        }
        
        public int SaveDeviceProfile(DeviceProfile profile, string identity)
        {
            return base.Channel.SaveDeviceProfile(profile, identity);
        }
        
        public DeviceProfile LoadDeviceProfile(string terminalSerial, string identity)
        {
            return base.Channel.LoadDeviceProfile(terminalSerial, identity);
        }
        
        public List<DeviceProfile> LoadDeviceProfiles(List<string> terminalSerials, string identity)
        {
            return base.Channel.LoadDeviceProfiles(terminalSerials, identity);
        }
        
        public int SaveNote(Note dto, string identity)
        {
            return base.Channel.SaveNote(dto, identity);
        }
        
        public List<Note> LoadAllNotes(string identity)
        {
            return base.Channel.LoadAllNotes(identity);
        }
        
        public List<Note> LoadNotes(string identity, List<string> terminalSerials)
        {
            return base.Channel.LoadNotes(identity, terminalSerials);
        }
        
        public List<Note> LoadNotesHistory(string terminaId, System.DateTime beginUtc, System.DateTime endUtc, string identity)
        {
            return base.Channel.LoadNotesHistory(terminaId, beginUtc, endUtc, identity);
        }
        
        public Stream GetTerminalsData(List<RequestedTerminal> requestedTerminals, string identity)
        {
            return base.Channel.GetTerminalsData(requestedTerminals, identity);
        }
        
        public Stream GetNextData(string identity)
        {
            return base.Channel.GetNextData(identity);
        }
        
        public ReplicatorServiceResponse GetOnlineData(List<RequestedTerminal> requestedTerminals, string identity)
        {
            return base.Channel.GetOnlineData(requestedTerminals, identity);
        }
        
        public ReplicatorServiceResponse GetCurrentData(List<string> requestedTerminals, string identity)
        {
            return base.Channel.GetCurrentData(requestedTerminals, identity);
        }
        
        public void StopReplication(string identity)
        {
            base.Channel.StopReplication(identity);
        }
        
        public List<MonitoringObject> GetAvailableObjects(string identity)
        {
            return base.Channel.GetAvailableObjects(identity);
        }
        
        public Stream LoadTrack(string identity, System.DateTime beginDate, System.DateTime endDate, string serial)
        {
            return base.Channel.LoadTrack(identity, beginDate, endDate, serial);
        }
        
        public Stream ContinueLoadTrack(string identity)
        {
            return base.Channel.ContinueLoadTrack(identity);
        }
        
        public Dictionary<int, int> LoadDeviceCalibrationTable(string terminalSerial, int portNumer, string identity)
        {
            return base.Channel.LoadDeviceCalibrationTable(terminalSerial, portNumer, identity);
        }
        
        public void CreateTextMessage(string terminalSerial, int protocolCode, string textMessage, string identity)
        {
            base.Channel.CreateTextMessage(terminalSerial, protocolCode, textMessage, identity);
        }
        
        public DbInfo GetNewDatabase(string identity)
        {
            return base.Channel.GetNewDatabase(identity);
        }
        
        public DbChangesInfo GetSystemTableChanges(System.DateTime lastChangesDate, long userHash, string identity)
        {
            return base.Channel.GetSystemTableChanges(lastChangesDate, userHash, identity);
        }
        
        public bool AddChangesToSystemTable(DbChangesInfo changes, string identity)
        {
            return base.Channel.AddChangesToSystemTable(changes, identity);
        }
        
        public Guid GetSystemTableDatabaseId(string identity)
        {
            return base.Channel.GetSystemTableDatabaseId(identity);
        }
    }
}
