using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Common.Data;
using ZalbeNex.ClientAccessService;
using Scout.Common.Security.Authorization.Static;
using ZalbeNex.Core;

namespace ZalbeNex.Data.Vehicles
{
    /// <summary>
    /// The dispatchers' notes on the vehicles, which the tracking server of the settings' network
    /// profile keeps by the vehicles' terminals (the client access service); one manager a year.
    /// </summary>
    public class NotesManager
    {
        private static readonly Dictionary<int, NotesManager> Instances = new Dictionary<int, NotesManager>();

        private NotesManager()
        {
        }

        public static NotesManager GetInstance(int year)
        {
            lock (Instances)
            {
                NotesManager manager;
                if (!Instances.TryGetValue(year, out manager))
                    Instances[year] = manager = new NotesManager();
                return manager;
            }
        }

        /// <summary>
        /// The vehicle's notes written in the period, the oldest first.
        /// </summary>
        public List<Note> GetVehicleNotes(Vehicle vehicle, DateTime begin, DateTime end)
        {
            using (var service = CreateService())
                return service.LoadNotesHistory(vehicle.Terminal.SerialNo, begin.ToUniversalTime(), end.ToUniversalTime()).OrderBy(n => n.DateTime).ToList();
        }

        /// <summary>
        /// Saves a note on the vehicle, written by the user logged in, and adds it to the vehicle's
        /// notes.
        /// </summary>
        public void AddNote(Vehicle vehicle, VehicleNote note)
        {
            var dto = new Note
                {
                    TerminalSerial = vehicle.Terminal.SerialNo,
                    TerminalId = vehicle.Terminal.Id,
                    DateTime = note.DateTime,
                    ShortNote = note.ShortNote,
                    LongNote = note.LongNote,
                    DispatcherName = SessionParameters.User
                };
            using (var service = CreateService())
                service.SaveNote(dto);
            vehicle.Notes.Add(dto);
        }

        /// <summary>
        /// The vehicles' last notes, which become their notes.
        /// </summary>
        public void LoadNotes(IEnumerable<Vehicle> vehicles)
        {
            var withTerminals = vehicles.Where(v => v.Terminal != null).ToList();
            List<Note> notes;
            using (var service = CreateService())
                notes = service.LoadNotes(withTerminals.Select(v => v.Terminal.SerialNo).ToList());
            foreach (var vehicle in withTerminals)
                vehicle.Notes = notes.Where(n => n.TerminalSerial == vehicle.Terminal.SerialNo).ToList();
        }

        private static IClientAccessService CreateService()
        {
            var config = Config.Instance;
            return AccessServiceFactory.CreateService(config.CurrentNetworkProfile, config.ProxySettings, config.ServiceSettings);
        }
    }
}
