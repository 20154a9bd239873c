/*
 * Models a driving-style report for one vehicle: counts of accelerations and brakings, distance,
 * maximum speed, shares of time over the allowed and critical speed limits, and the individual
 * events. The abstract base holds these counters and accumulates total time through AddTime; the
 * derived results class adds the event list and the internal raw overdraft durations. Speed events
 * compute their own duration from their begin and end times.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    public class DrivingStyleDetailedReportObject : ReportBaseObject
    {
        public string ObjectName
        {
            get
            {
                // Gives an empty string while Results is unset, so the object name can be read
                // before results are assigned.
                return Results == null ? "" : Results.GosNumber;
            }
        }

        public VehicleDrivingStyleResults Results { get; set; }
    }

    public abstract class VehicleDrivingStyleBaseResults
    {
        protected VehicleDrivingStyleBaseResults() : this( "", "" )
        {
        }

        protected VehicleDrivingStyleBaseResults( string gosNumber, string profileName )
        {
            GosNumber = gosNumber;
            ProfileName = profileName;
            TotalTime = TimeSpan.Zero;
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ProfileName { get; private set; }

        [System.Xml.Serialization.XmlIgnore]
        public string GosNumber { get; private set; }

        public int TotalAccelerations { get; set; }

        public int AccelerationsPer100Km { get; set; }

        public int TotalBrakings { get; set; }

        public int BrakingsPer100Km { get; set; }

        public double Distance { get; set; }

        public double MaxSpeed { get; set; }

        public double TotalAllowedSpeedOverdraftsDurationPercent { get; set; }

        public double TotalCriticalSpeedOverdraftsDurationPercent { get; set; }

        public bool IsTotalResults { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        internal TimeSpan TotalTime { get; private set; }

        /// <summary>
        /// TimeSpan is immutable, so Add returns a new value that is stored back; calling AddTime
        /// with 10 minutes and then 5 minutes leaves TotalTime at 15 minutes.
        /// </summary>
        internal void AddTime( TimeSpan time )
        {
            TotalTime = TotalTime.Add( time );
        }
    }

    public class VehicleDrivingStyleResults : VehicleDrivingStyleBaseResults
    {
        /// <summary>
        /// Leaves Events null; only the two-argument constructor creates the list, so code that
        /// adds events needs an instance built through that one.
        /// </summary>
        public VehicleDrivingStyleResults()
        {
        }

        public VehicleDrivingStyleResults ( string gosNumber, string profileName ):
            base(gosNumber, profileName)
        {
            Events = new List<DrivingStyleEventBase>();
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<DrivingStyleEventBase> Events { get; private set; }

        internal TimeSpan TotalAllowedSpeedOverdraftsDuration { get; set; }

        internal TimeSpan TotalCriticalSpeedOverdraftsDuration { get; set; }
    }

    public abstract class DrivingStyleEventBase
    {
        internal DrivingStyleEventType Type { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// Integer form of the internal Type, readable from outside the assembly.
        /// </summary>
        public int TypeCode
        {
            get
            {
                return (int) Type;
            }
        }

        protected DrivingStyleEventBase()
        {
        }
    }

    public class DrivingStyleSpeedEvent : DrivingStyleEventBase
    {
        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public double MaxSpeed { get; set; }

        internal TimeSpan Duration
        {
            get
            {
                // An end at or before the begin gives zero instead of a negative span: begin 10:00
                // and end 10:03 gives 3 minutes, begin 10:03 and end 10:00 gives zero.
                return ( EndDateTime <= BeginDateTime ) ? TimeSpan.Zero : EndDateTime - BeginDateTime;
            }
        }
    }
}
