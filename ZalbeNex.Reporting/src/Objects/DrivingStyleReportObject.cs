/*
 * Holds driving-style marks for vehicles: each VehicleDrivingStyleMarkedResults wraps one
 * VehicleDrivingStyleResults and adds marks and period details. Groups collect these under a
 * TotalMark, and DrivingStyleReportObject carries the list together with two requirement values.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    /// <summary>
    /// An acceleration or a braking: the common fields of DrivingStyleEventBase and its time.
    /// </summary>
    public class DrivingStyleAccelerationEvent: DrivingStyleEventBase
    {
        public DateTime DateTime { get; set; }
    }

    public class VehicleDrivingStyleMarkedResults
    {
        public VehicleDrivingStyleMarkedResults()
        {
        }

        /// <summary>
        /// The marks of one profile's (or the total) results of a vehicle.
        /// </summary>
        public VehicleDrivingStyleMarkedResults(VehicleDrivingStyleResults results)
        {
            // GosNumber and MaxSpeed are copied once, so later changes to results do not reach
            // them, unlike ProfileName, which reads through Results on each call; a null results
            // throws here.
            GosNumber = results.GosNumber;
            MaxSpeed = results.MaxSpeed;
            Results = results;
        }

        public VehicleDrivingStyleResults Results { get; set; }

        public string ProfileName
        {
            // Null when the parameterless constructor was used and Results was never set.
            get { return Results == null ? null : Results.ProfileName; }
        }

        public int AccelerationsMark { get; set; }

        public int BrakingsMark { get; set; }

        public double SpeedModeMark { get; set; }

        public double TotalMark { get; set; }

        public string GosNumber { get; set; }
        
        public string Class { get; set; }
        public string Type { get; set; }
    
        public string TerminalSerialNo { get; set; }

        public DateTime Date { get; set; }

        public TimeSpan Duration { get; set; }

        public double MaxSpeed { get; set; }

        public List<Tuple<int, string, double>> Accelerations { get; set; }
        public List<Tuple<int, string, double>> Brakes { get; set; }
        public List<Tuple<int, string, double>> Distances { get; set; }
        public List<Tuple<int, string, double>> SpeedLimits { get; set; }

    }

    public class VehicleDrivingStyleMarkedResultsGroup
    {
        public VehicleDrivingStyleMarkedResultsGroup()
        {
            // Results starts empty; TotalMark is not derived from it here and must be set by the
            // caller.
            Results = new List<VehicleDrivingStyleMarkedResults>();
        }

        public double TotalMark { get; set; }

        public List<VehicleDrivingStyleMarkedResults> Results { get; set; }
    }
    

    public class DrivingStyleReportObject: ReportBaseObject
    {
        public List<VehicleDrivingStyleMarkedResults> Results { get; set; }

        public int RequirementGood { get; set; }

        public int RequirementSatisfactorily { get; set; }
    }
}
