/*
 * Declares the client-side calls to the access server: terminal objects, notes, device profiles,
 * calibration tables, text messages and system-table synchronization. Unlike the generated service
 * contracts, no member here takes an identity string, and device profiles and terminals use
 * ZalbeNex.Data types rather than Scout.Common.Data ones.
 */
namespace ZalbeNex.ClientAccessService {
    using System;
    using System.Collections.Generic;
    using ZalbeNex.Data.Terminals;
    using Scout.Common.Data;
    using Scout.SystemTables;

    /// <summary>
    /// Extends IDisposable, so an instance can be held in a using block.
    /// </summary>
    public interface IClientAccessService: IDisposable {
        List<AvailableObject> GetAvailableObjects();

        int SaveNote(Note note);

        List<Note> LoadAllNotes();
        List<Note> LoadNotes(List<string> terminalSerials);

        List<Note> LoadNotesHistory(string terminalId, DateTime beginUtc, DateTime endUtc);
        /// <summary>
        /// Takes the profile as raw XML with a serial and profile id, while SaveDeviceProfiles
        /// takes whole Terminal objects.
        /// </summary>
        int SaveDeviceProfile(string configXml, string terminalSerial, int profileId);
        ZalbeNex.Data.DeviceProfiles.DeviceProfile LoadDeviceProfile(string terminalSerial);
        List<ZalbeNex.Data.DeviceProfiles.DeviceProfile> LoadDeviceProfiles(List<string> terminalSerials);
        int SaveDeviceProfiles(List<ZalbeNex.Data.Terminals.Terminal> terminals);
        List<ZalbeNex.Data.DeviceProfiles.DeviceProfile> LoadAllProfiles();

        Dictionary<int, int> LoadDeviceCalibrationTable(string terminalSerial, int portNumer);
        Version ServerVersion { get; }

        void CreateTextMessage(List<ZalbeNex.Data.Terminals.Terminal> terminals, string message);
        Scout.SystemTables.DbInfo GetSystemTablesDataBase(long userHash);
        Scout.SystemTables.DbChangesInfo GetSystemTableChanges(DateTime lastChangesDate, long userHash);
        bool AddChangesToSystemTable(DbChangesInfo changes);
        Guid GetSystemTableDatabaseId();
    }
}
