/*
 * Declares the storage calls a client component needs: finding a monitoring object by terminal
 * serial, saving device profiles and monitoring objects, and writing and reading notes for an
 * object.
 */
using System;
using System.Collections.Generic;
using ScoutServer.CommonDao.Entities;

namespace ScoutServer.Data.Interfaces
{
    public interface IClientDatabaseManager
    {
        MonitoringObject GetObjectByTerminalSerial(string terminalSerial);
        void InsertDeviceProfile(Profile deviceProfile);
        void UpdateDeviceProfile(Profile deviceProfile);
        void InsertMonitoringObject(MonitoringObject monitoringObject);
        void InsertNote(Note note);
        List<Note> GetNotes(MonitoringObject mo, DateTime begin, DateTime end);
        Note GetLastNote(MonitoringObject mo);
    }
}
