using System;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// Per-vehicle route-control record: a mutable bag of track, issue, zone and timing values
    /// filled in by other code.
    /// </summary>
    public class VehicleControlFormular
    {
        private RouteTrack _routeTrack;
        private Issue _issue;
        private string _regNumber;
        private string _curPlace;
        private TimeSpan _timeSpan;
        private string _zoneBefore;
        private string _groupName;
        private string _zoneAfter;
        private string _status;
        private RouteControlParams _stateMachineParams;
        private object m_oTag;
        private DateTime _lastDateTime;

        public RouteTrack Track
        {
            get { return _routeTrack; }
            set { _routeTrack = value; }
        }

        public Issue Issue
        {
            get { return _issue; }
            set { _issue = value; }
        }

        public string RegNumber
        {
            get { return _regNumber; }
            set { _regNumber = value; }
        }

        public Vehicle Vehicle { get; set; }
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        /// <summary>
        /// Delta only stores a TimeSpan; how it is computed and its sign are set by the caller.
        /// </summary>
        public TimeSpan Delta
        {
            get { return _timeSpan; }
            set { _timeSpan = value; }
        }

        /// <summary>
        /// PrevZone, CurPlace and NextZone are stored as display strings, not zone objects.
        /// </summary>
        public string PrevZone
        {
            get { return _zoneBefore; }
            set { _zoneBefore = value; }
        }

        public string CurPlace
        {
            get { return _curPlace; }
            set { _curPlace = value; }
        }

        public string NextZone
        {
            get { return _zoneAfter; }
            set { _zoneAfter = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public ZoneFormular PlanZoneByTime { get; set; }

        public RouteControlParams StateMachineParams
        {
            get { return _stateMachineParams; }
            set { _stateMachineParams = value; }
        }

        public object Tag
        {
            get { return m_oTag; }
            set { m_oTag = value; }
        }

        /// <summary>
        /// LastDateTime defaults to DateTime.MinValue until something assigns it.
        /// </summary>
        public DateTime LastDateTime
        {
            get { return _lastDateTime; }
            set { _lastDateTime = value; }
        }
    }
}
