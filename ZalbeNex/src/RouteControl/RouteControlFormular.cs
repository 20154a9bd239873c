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
    /// property checks its value. Desc describes the route, ControlMessages keep the control's
    /// messages on it.
    /// </summary>
    public class RouteControlFormular
    {
        private RouteTrack _track;
        private List<VehicleControlFormular> _vehicles = new List<VehicleControlFormular>();
        private DataTable _shedule;
        private object _tag;

        public RouteTrack ControlTrack
        {
            get { return _track; }
            set { _track = value; }
        }
        public List<VehicleControlFormular> ControlFormulars
        {
            get { return _vehicles; }
            set { _vehicles = value; }
        }

        public RouteDesc Desc { get; set; }

        public List<RouteControlMessage> ControlMessages { get; } = new List<RouteControlMessage>();

        /// <summary>
        /// The issues of the route described.
        /// </summary>
        public IssueCollection Issues
        {
            get { return Desc == null || Desc.Track == null ? null : Desc.Track.Issues; }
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
            return ZalbeNex.Data.Helpers.RouteControlHelper.FillPlanFormulars(zones, issueTable, curDate);
        }
    }

    /// <summary>
    /// Route journal event; every property is written as an XML attribute by XmlSerializer. The
    /// journal shows it with the image of ImageIndex, how long the vehicle has been on its route
    /// (CurrentSummaryTime) and where it was.
    /// </summary>
    public class RouteControlJournalEvent
    {
        private string _reg;
        private string _message;
        private DateTime _time;
        private string _place;

        [XmlAttribute]
        public int ImageIndex { get; set; }
        [XmlAttribute]
        public string CurrentSummaryTime { get; set; }
        [XmlAttribute]
        public double Lat { get; set; }
        [XmlAttribute]
        public double Long { get; set; }

        [XmlAttribute]
        public string RegNumber
        {
            get { return _reg; }
            set { _reg = value; }
        }
        [XmlAttribute]
        public string EventMessage
        {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        /// As an XML attribute the DateTime is written in the xs:dateTime text form.
        /// </summary>
        [XmlAttribute]
        public DateTime EventTime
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
