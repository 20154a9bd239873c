/*
 * Holds the settings of a driving style report: penalty values, weights, two requirement
 * thresholds and a list of profiles, all stored in XML, while XmlIgnore keeps the vehicles and the
 * period out. Default supplies a filled-in preset.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class DrivingStyleReportParams
    {
        public DrivingStyleReportParams()
        {
            Profiles = new List<DrivingStyleReportProfile>();
        }
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }
        [XmlIgnore]
        public System.DateTime BeginDateTime { get; set; }
        [XmlIgnore]
        public System.DateTime EndDateTime { get; set; }
        public List<DrivingStyleReportProfile> Profiles { get; set; }
        public int AllowedOverspeedPenalty { get; set; }
        public int CriticalOverspeedPenalty { get; set; }
        public int BrakingPenalty { get; set; }
        public int AccelerationPenalty { get; set; }
        public int SpeedWeight { get; set; }
        public int BrakingWeight { get; set; }
        public int AccelerationWeight { get; set; }
        public int RequirementGood { get; set; }
        public int RequirementSatisfactorily { get; set; }

        /// <summary>
        /// Builds a new object on every read, so changing the result does not alter later defaults.
        /// The weights sum to 5 + 2 + 3 = 10, and RequirementGood at 90 sits above
        /// RequirementSatisfactorily at 70.
        /// </summary>
        public static DrivingStyleReportParams Default
        {
            get
            {
                var result = new DrivingStyleReportParams
                {
                    AllowedOverspeedPenalty = 30,
                    CriticalOverspeedPenalty = 50,
                    BrakingPenalty = 2,
                    AccelerationPenalty = 3,
                    SpeedWeight = 5,
                    BrakingWeight = 2,
                    AccelerationWeight = 3,
                    RequirementGood = 90,
                    RequirementSatisfactorily = 70
                };
                // Profiles starts empty from the constructor, so after this line the preset holds
                // exactly one profile.
                result.Profiles.Add(DrivingStyleReportProfile.DefaultProfile);
                return result;
            }
        }
    }
}
