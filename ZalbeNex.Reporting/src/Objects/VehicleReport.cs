/*
 * In-memory per-vehicle report model: VehicleReport holds one ObjectGroup per vehicle, each with
 * its date groups, per-zone totals and one overall TotalVehicleFormular. These classes carry no
 * XML attributes. Only VehicleReport creates its own list; the lists and TotalFormular of an
 * ObjectGroup must be assigned by the code that builds it.
 */
using System.Collections.Generic;
using ZalbeNex.Data.MapZones;

namespace ZalbeNex.Reporting.Objects
{
    public class VehicleReport
    {
        public List<ObjectGroup> ObjectGroupList { get; set; }

        public VehicleReport()
        {
            ObjectGroupList = new List<ObjectGroup>();
        }
    }

    public class ObjectGroup
    {
        public string VehicleName { get; set; }

        public int VehicleId { get; set; }

        public List<DateGroup> DateGroupList { get; set; }
        
        public TotalVehicleFormular TotalFormular { get; set; }

        public List<TotalZoneFormular> TotalZoneFormularList { get; set; }

        /// <summary>
        /// Fills the two counters of TotalFormular. VisitedZonesCounter is the number of
        /// ZoneDataList entries summed over all date groups, so groups with 3 and 2 entries give 5.
        /// VisitedZonesOthersCounter is the number of per-zone totals. DateGroupList, each
        /// ZoneDataList, TotalFormular and TotalZoneFormularList must be non-null, or a
        /// NullReferenceException is thrown.
        /// </summary>
        public void CalcTotalFormular()
        {
            int count = 0;
            DateGroupList.ForEach(dateGroup => { count += dateGroup.ZoneDataList.Count; } );
            TotalFormular.VisitedZonesCounter = count;

            TotalFormular.VisitedZonesOthersCounter = TotalZoneFormularList.Count;
        }
    }

    public class TotalZoneFormular
    {
        public string ZoneName { get; set; }

        public int VisitCount { get; set; }

        public System.TimeSpan TimeInZone { get; set; }
        public double TimeInZonePers { get; set; }

        public System.TimeSpan TimeOutOfZone { get; set; }
        public double TimeOutOfZonePers { get; set; }

        public double StageInZone { get; set; }
        public double StageInZonePers { get; set; }

        public double StageOutOfZone { get; set; }
        public double StageOutOfZonePers { get; set; }
    }

    public class TotalZeroZoneFormular
    {
        public string ZoneName { get; set; }
    }

    public class TotalVehicleFormular
    {
        public System.TimeSpan TotalAnalysTime { get; set; }

        public System.TimeSpan TimeInZones { get; set; }

        public System.TimeSpan TimeOutOfZones { get; set; }

        public double Distance { get; set; }

        public int VisitedZonesCounter { get; set; }

        public int VisitedZonesOthersCounter { get; set; }

        public double StageOutOfZones { get; set; }
    }
}
