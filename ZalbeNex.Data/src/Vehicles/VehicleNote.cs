using System;
using Scout.Common.Data;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleNote:ICloneable
    {
        public VehicleNote()
        {
        }

        /// <summary>
        /// A note the tracking server keeps, on the named vehicle.
        /// </summary>
        public VehicleNote(string vehicleName, Note note)
        {
            VehicleName = vehicleName;
            DateTime = note.DateTime;
            ShortNote = note.ShortNote;
            LongNote = note.LongNote;
            DispatcherName = note.DispatcherName;
        }

        public string VehicleName { get; set; }

        public DateTime DateTime { get; set; }

        public string ShortNote { get; set; }

        public string LongNote { get; set; }

        /// <summary>
        /// Who wrote the note.
        /// </summary>
        public string DispatcherName { get; set; }

        /// <summary>
        /// The note as a row of the notes log: its author, the action, the vehicle, the date, the
        /// time, both together, the short and the full text, and the author again (the log's login).
        /// </summary>
        public string[] ToStringArray()
        {
            return new[]
                {
                    DispatcherName, "Записка", VehicleName, DateTime.ToString("dd.MM.yyyy"), DateTime.ToString("HH:mm"),
                    DateTime.ToString("dd.MM.yyyy HH:mm"), ShortNote, LongNote, DispatcherName
                };
        }

        /// <summary>
        /// Shallow copy; because all fields are strings or DateTime, the copy never shares mutable
        /// state.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
