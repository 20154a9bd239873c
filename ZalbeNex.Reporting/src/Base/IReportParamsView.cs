/*
 * Contract for a report's parameter panel: it holds the time range, the chosen vehicles and
 * sensors, and the links to the manager and builder, with methods to fill, validate and preset
 * those values.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.DeviceProfiles;

namespace ZalbeNex.Reporting.Base
{
    public interface IReportParamsView
    {
        IReportManager ReportManager { get; set; }     
        IReportBuilder ReportBuilder { get; set; }

        DateTime BeginDateTime { get; set; }
        DateTime EndDateTime { get; set; }
        Vehicle SelectedVehicle { get; set; }
        SensorCollection Sensors { get; set; }
        void ApplyUserRuleSettings();

        List<Vehicle> Vehicles { get; set; }
        List<Vehicle> SelectedVehicles { get; set; }
        bool IsVisible { get; set; }

        void FillParams();
        ValidationResult ValidateOptions();

        /// <summary>
        /// Presets one vehicle and a period in a single call.
        /// </summary>
        void SetParams(Vehicle vehicle, DateTime begin, DateTime end);
    }
}
