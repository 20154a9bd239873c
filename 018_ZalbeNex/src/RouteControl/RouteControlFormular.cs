using System.Collections.Generic;
using System.Data;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using System.Xml.Serialization;
using System;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// Plain data holder for a route track, its controlled vehicles and a schedule table; no
    /// property checks its value.
    /// </summary>
    public class RouteControlFormular
    {
        private RouteTrack _track;
        private List<VehicleControlFormular> _vehicles;
        private DataTable _shedule;
        private object _tag;

        public RouteTrack Track
        {
            get { return _track; }
            set { _track = value; }
        }
        public List<VehicleControlFormular> ControlVehicles
        {
            get { return _vehicles; }
            set { _vehicles = value; }
        }
        public DataTable SheduleTable
        {
            get { return _shedule; }
            set { _shedule = value; }
        }
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
    }

    public class RouteControlHelper
    {
        public static List<ZoneFormular> FillPlanFormulars(MapZoneCollection zones, DataTable issueTable, DateTime curDate)
        {
            return null;
        }
    }

    /// <summary>
    /// Route journal event; every property is written as an XML attribute by XmlSerializer.
    /// </summary>
    public class RouteControlJournalEvent
    {
        private string _reg;
        private string _message;
        private DateTime _time;
        private string _place;

        [XmlAttribute]
        public string RegNumber
        {
            get { return _reg; }
            set { _reg = value; }
        }
        [XmlAttribute]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        /// As an XML attribute the DateTime is written in the xs:dateTime text form.
        /// </summary>
        [XmlAttribute]
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }
        [XmlAttribute]
        public string Place
        {
            get { return _place; }
            set { _place = value; }
        }
    }
}
