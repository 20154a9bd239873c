using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.ZoneMonitoring
{
    /// <summary>
    /// Стурктура хранит данные о формуларах, которые попали под данные зоны и данные о пройденых зонах для транспорта.
    /// Для id транспорта.
    /// </summary>
    public class VehicleFormular
    {
        /// <summary>
        /// One record of a vehicle's stay in a zone. Interval is stored as given and is never
        /// computed from the two times here.
        /// </summary>
        private DateTime _inputDateTime;
        private DateTime _outputDateTime;
        private TimeSpan _interval;

        private ZoneFormular _zone;

        /// <summary>
        /// Идентификатор транспорта
        /// </summary>
        public Vehicle Vehicle { get; set; }

        /// <summary>
        /// Дата и время входа в зону
        /// </summary>
        public DateTime InputDateTime
        {
            get { return _inputDateTime; }
            set { _inputDateTime = value; }
        }

        /// <summary>
        /// Дата и время выхода из зоны
        /// </summary>
        public DateTime OutputDateTime
        {
            get { return _outputDateTime; }
            set { _outputDateTime = value; }
        }

        /// <summary>
        /// Время пребывания в зоне
        /// </summary>
        public TimeSpan Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Зона
        /// </summary>
        public ZoneFormular Zone
        {
            get { return _zone; }
            set { _zone = value; }
        }

        /// <summary>
        /// Set when the record has changed (entered or left) and is not shown yet.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// The record's place in the list it is shown in.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The record's row: the vehicle, the entry and exit times and the time in the zone, the last two empty
        /// while the vehicle is in the zone.
        /// </summary>
        public ListViewItem ListViewItem()
        {
            bool left = OutputDateTime != DateTime.MinValue;
            ListViewItem item = new ListViewItem(new[]
                {
                    Vehicle.GosNumber, InputDateTime.ToString(), left ? OutputDateTime.ToString() : string.Empty, left ? Interval.ToString() : string.Empty
                });
            item.Tag = this;
            return item;
        }

        /// <summary>
        /// Creates a record without a zone. Zone stays null and the times stay at DateTime.MinValue
        /// until they are set.
        /// </summary>
        public VehicleFormular(Vehicle vehicle)
        {
            Vehicle = vehicle;
        }

        /// <summary>
        /// Конструктор VehicleFormular
        /// </summary>
        public VehicleFormular(Vehicle vehicle, ZoneFormular zone, DateTime inputDateTime, DateTime outputDateTime, TimeSpan interval)
        {
            Vehicle = vehicle;
            Zone = zone;
            InputDateTime = inputDateTime;
            OutputDateTime = outputDateTime;
            Interval = interval;
        }
    }

    /// <summary>
    /// Коллекция VehicleFormular
    /// </summary>
    public class VehicleFormularCollection : CollectionBase
    {
        /// <summary>
        /// Only stored here; no member of this collection reads or updates it.
        /// </summary>
        private int _oldCount;

        public int OldCount
        {
            get { return _oldCount; }
            set { _oldCount = value; }
        }

        /// <summary>
        /// Добавить в коллекцию.
        /// </summary>
        public void Add(VehicleFormular item)
        {
            List.Add(item);
        }

        public VehicleFormular this[int index]
        {
            get { return (VehicleFormular)List[index]; }
            set { List[index] = value; }
        }


        /// <summary>
        /// Содержит ли коллекция указанные зоны.
        /// </summary>
        public bool Containts(ZoneFormular zone)
        {
            // Zones are matched by reference, so an equal but separate ZoneFormular does not
            // count.
            foreach (VehicleFormular k in List)
            {
                if (k.Zone == zone)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Добавить новые зоны в коллекцию.
        /// </summary>
        public void AddRange(VehicleFormularCollection newZones)
        {
            // Appends without checking for duplicates. The same formular can therefore appear
            // twice.
            foreach (VehicleFormular n in newZones.List)
            {
                List.Add(n);
            }
        }

        /// <summary>
        /// Содержит ли коллекция указанную VehicleFormular.
        /// </summary>
        public bool Containts(VehicleFormular f)
        {
            foreach (VehicleFormular t in List)
            {
                if (t == f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Найти VehicleFormular в коллекции по зоне.
        /// </summary>
        public VehicleFormular GetFormularByZone(ZoneFormular zone)
        {
            // Returns the first match by zone reference, or null when no record has this zone.
            foreach (VehicleFormular vehicleFormular in List)
            {
                if (vehicleFormular.Zone == zone)
                    return vehicleFormular;
            }

            return null;
        }

        /// <summary>
        /// The records of the collection are shown from now on: none is changed any more.
        /// </summary>
        public void OnCollectionReadyConvert(VehicleFormularCollection collection)
        {
            foreach (VehicleFormular formular in collection.List)
            {
                formular.IsDirty = false;
            }
        }

        /// <summary>
        /// Удалить указанный VehicleFormular из коллекции.
        /// </summary>
        public void Remove(VehicleFormular formular)
        {
            List.Remove(formular);
        }
    }

    /// <summary>
    /// Zone state for one vehicle: the zones it is currently inside and the zones it has already
    /// visited. Both collections are null until they are assigned.
    /// </summary>
    public class VehicleParams
    {
        private VehicleFormularCollection _inputZones;
        private VehicleFormularCollection _visitedZones;
        private DateTime _trackBeginDateTime;
        private DateTime _trackEndDateTime;

        public Vehicle Vehicle { get; set; }

        public VehicleFormularCollection InputZones
        {
            get { return _inputZones; }
            set { _inputZones = value; }
        }

        public VehicleFormularCollection VisitedZones
        {
            get { return _visitedZones; }
            set { _visitedZones = value; }
        }

        public DateTime TrackBeginDateTime
        {
            get { return _trackBeginDateTime; }
            set { _trackBeginDateTime = value; }
        }

        public DateTime TrackEndDateTime
        {
            get { return _trackEndDateTime; }
            set { _trackEndDateTime = value; }
        }

        public VehicleParams(Vehicle vehicle)
        {
            Vehicle = vehicle;
        }
    }
}
