/*
 * Holds one vehicle's special equipment report: its identifiers, two switches for showing fuel
 * spent, and its per-day periods.
 */
namespace ZalbeNex.Reporting.Objects
{
    using System.Collections.Generic;
    using System.Security.Permissions;

    public class SpecialVehicleReport
    {
        public string TerminalSerialNo { get; set; }
        
        public string GosNumber { get; set; }
        
        public bool IsShowDutFuelSpent { get; set; }
        
        public bool IsShowDrtFuelSpent { get; set; }
        
        public List<SpecialVehicleDayPeriods> Days { get; set; }

        public SpecialVehicleReport()
        {
            // Days starts empty.
            Days = new List<SpecialVehicleDayPeriods>();
        }
    }
}
