// Stand-in for the tracking server's service host (ScoutServer.Services): what the server knows, kept in its data
// folder. Read on each request, so that what is written into the folder meanwhile is answered:
//   users.csv       login;password
//   terminals.csv   serial;state number;group;SIM number;protocol code
//   <serial>.csv    a terminal's track points: time (yyyy-MM-dd HH:mm:ss, local);latitude;longitude;speed;course;status
//                   (STAT1: the fix in bits 6-7, the satellites in bits 0-4; 200, a valid fix of 8 satellites, when none)
// Written by the server: notes.xml and profiles.xml (what clients saved), systemtables.id (the id of its system
// tables, which stand beside the program as Scout.SystemTables keeps them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Scout.Common.Data;
using Scout.SystemTables.Repository;

namespace ScoutServer.Services
{
    internal class ServerData
    {
        private readonly string _folder;

        public ServerData(string folder)
        {
            _folder = folder;
            var idFile = Path.Combine(folder, "systemtables.id");
            if (!File.Exists(idFile))
            {
                File.WriteAllText(idFile, Guid.NewGuid().ToString());
            }
            SystemTablesId = new Guid(File.ReadAllText(idFile).Trim());
            using (new RepositoryFactory(SystemTablesId))
            {
                // creates the system tables at the first start
            }
        }

        public Guid SystemTablesId { get; private set; }

        public bool IsUser(string login, string password)
        {
            return Rows("users.csv").Any(row => row[0] == login && row.Length > 1 && row[1] == password);
        }

        public List<MonitoringObject> Terminals()
        {
            return Rows("terminals.csv").Select(row => new MonitoringObject
            {
                Serial = row[0],
                GosNo = Column(row, 1),
                GroupName = Column(row, 2),
                SimNo = Column(row, 3),
                ProtocolId = row.Length > 4 ? int.Parse(row[4], CultureInfo.InvariantCulture) : 0,
                RegistrationDate = Track(row[0]).Select(p => p.DateTime).DefaultIfEmpty(DateTime.Today).First()
            }).ToList();
        }

        /// <summary>
        /// A terminal's track points in time order; none when the server has none of it.
        /// </summary>
        public List<DatabasePack> Track(string serial)
        {
            return Rows(serial + ".csv").Select(row => new DatabasePack
            {
                DateTime = DateTime.ParseExact(row[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal),
                Lat = double.Parse(row[1], CultureInfo.InvariantCulture),
                Lon = double.Parse(row[2], CultureInfo.InvariantCulture),
                Speed = double.Parse(Column(row, 3) ?? "0", CultureInfo.InvariantCulture),
                Course = short.Parse(Column(row, 4) ?? "0", CultureInfo.InvariantCulture),
                STAT1 = ushort.Parse(Column(row, 5) ?? "200", CultureInfo.InvariantCulture)
            }).OrderBy(p => p.DateTime).ToList();
        }

        public List<Note> Notes()
        {
            return Load<Note>("notes.xml");
        }

        public void SaveNotes(List<Note> notes)
        {
            Save("notes.xml", notes);
        }

        public List<DeviceProfile> Profiles()
        {
            return Load<DeviceProfile>("profiles.xml");
        }

        public void SaveProfiles(List<DeviceProfile> profiles)
        {
            Save("profiles.xml", profiles);
        }

        private IEnumerable<string[]> Rows(string file)
        {
            var path = Path.Combine(_folder, file);
            if (!File.Exists(path))
            {
                return new string[0][];
            }
            return File.ReadAllLines(path).Where(line => line.Trim().Length > 0).Select(line => line.Split(';').Select(c => c.Trim()).ToArray()).ToList();
        }

        private static string Column(string[] row, int index)
        {
            return row.Length > index && row[index].Length > 0 ? row[index] : null;
        }

        private List<T> Load<T>(string file)
        {
            var path = Path.Combine(_folder, file);
            if (!File.Exists(path))
            {
                return new List<T>();
            }
            using (var reader = File.OpenText(path))
            {
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
            }
        }

        private void Save<T>(string file, List<T> items)
        {
            using (var writer = File.CreateText(Path.Combine(_folder, file)))
            {
                new XmlSerializer(typeof(List<T>)).Serialize(writer, items);
            }
        }
    }
}
