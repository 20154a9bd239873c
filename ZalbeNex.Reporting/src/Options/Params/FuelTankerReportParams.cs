/*
 * Holds fuel tanker report settings; Default returns a new instance on each read, with
 * movement/stop and graphics output on and summary data off.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class FuelTankerReportParams
    {
        public static FuelTankerReportParams Default
        {
            get
            {
                // 5*60*10000000L is 3,000,000,000, which is 300 times TimeSpan.TicksPerSecond; the
                // L suffix makes the multiplication long, since the product exceeds int.MaxValue.
                return new FuelTankerReportParams
                           {
                               IsMovementsStopsEnable = true,
                               IsSummaryDataEnable = false,
                               IsGraphicsEnable = true,
                               MinimalShipmentInterval = 5*60*10000000L
                           };
            }
        }

        [XmlIgnore]
        public List<VehicleGroup> VehiclesGroups { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public long MinimalShipmentInterval { get; set; }

        public bool IsMovementsStopsEnable { get; set; }

        public bool IsSummaryDataEnable { get; set; }

        public bool IsGraphicsEnable { get; set; }

        public DateTime CurrentDate { get; set; }
    }
}
