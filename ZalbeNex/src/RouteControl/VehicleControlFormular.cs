using System;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// Per-vehicle route-control record: a mutable bag of track, issue, zone and timing values
    /// filled in by other code. It is the route control of one vehicle: its own ControlFormulars
    /// hold itself.
    /// </summary>
    public class VehicleControlFormular : RouteControlFormular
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
        private RouteControlParams _stateMachineParams = new RouteControlParams();
        private object m_oTag;
        private DateTime _lastDateTime;

        public RouteTrack Track
        {
            get { return _routeTrack; }
            set { _routeTrack = value; }
        }

        public Issue CurrentIssue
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

        public RouteControlParams ControlParams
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

        public VehicleControlFormular()
        {
            ControlFormulars.Add(this);
        }

        /// <summary>
        /// The route it follows.
        /// </summary>
        public void AddDesc(RouteDesc desc)
        {
            Desc = desc;
        }

        /// <summary>
        /// A control value: the minutes the route's first zone may lie ahead while the vehicle waits.
        /// </summary>
        public void AddParam(RouteControlParam param)
        {
            ControlParams.MaxDeltaTime = TimeSpan.FromMinutes(param.Minutes);
        }

        #region The control's state, now and at the previous check

        public RouteControlStep ControlStep { get; set; }
        public RouteControlStep PrevControlStep { get; set; }
        public ZoneFormular ControlZone { get; set; }
        public ZoneFormular PrevControlZone { get; set; }
        public ZoneFormular PredictedControlZone { get; set; }
        public double ControlStage { get; set; }
        public double PrevControlStage { get; set; }
        public int ControlDirection { get; set; }
        public int PrevControlDirection { get; set; }
        public bool ControlChanged { get; set; }

        /// <summary>
        /// The place of the route the vehicle is at, the one it makes for, and the route's points it was
        /// checked against now and before.
        /// </summary>
        public TrackPlaceFormular? WayPoint { get; set; }
        public TrackPlaceFormular DistanceTarget { get; set; }
        public GeoPoint ControlGisPoint { get; set; }
        public GeoPoint PrevСontrolGisPoint { get; set; }

        /// <summary>
        /// When the control of its route began, and when its speed was checked last.
        /// </summary>
        public DateTime ControlTimeStart { get; set; }
        public DateTime VelocityControlTime { get; set; }

        #endregion
    }
}
