/*
 * Per-vehicle settings kept in the vehicle parameters XML file: stage counters and milestones for
 * CheckTO, fuel report options, SMS timing, filter, note and dumper options, and engine data that
 * decides the vehicle type. LastTO and IsMonitorObject are not stored.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Reports;

namespace ZalbeNex.Data.Vehicles
{
    [Serializable]
    public class VehicleParams
    {
        /// <summary>
        /// Ties the entry to Vehicle.Id; VehicleParamsFile.CheckContants drops entries whose id
        /// matches no vehicle.
        /// </summary>
        public int VehicleID { get; set; }
        public double CalcStage { get; set; }
        /// <summary>
        /// CheckTO compares milestone stages with RealStage and LastTOStage.
        /// </summary>
        public double RealStage { get; set; }

        public VehicleTOCollection TOCollection = new VehicleTOCollection();
        public double LastTOStage { get; set; }

        /// <summary>
        /// The SMS date fields hold DateTime.MinValue until set.
        /// </summary>
        private DateTime _lastSmsDateTime = DateTime.MinValue;

        [XmlIgnore]
        public VehicleTO LastTO { get; set; }

        public ReportFuelSensorOptions ReportFuelParams { get; set; }
        public ReportFuelSensorOptions ReportAdditionalFuelParams { get; set; }

        public bool IsSmsTranslation { get; set; }

        public DateTime LastSmsDateTime
        {
            get { return _lastSmsDateTime; }
            set { _lastSmsDateTime = value; }
        }

        [XmlIgnore]
        public bool IsMonitorObject { get; set; }

        /// <summary>
        /// Stays 30 when the file gives no value.
        /// </summary>
        private int _smsTranslationInterval = 30;

        public int SmsTranslationInterval
        {
            get { return _smsTranslationInterval; }
            set { _smsTranslationInterval = value; }
        }

        private DateTime _smsSendTimeStamp = DateTime.MinValue;

        public DateTime SmsSendTimeStamp
        {
            get { return _smsSendTimeStamp; }
            set { _smsSendTimeStamp = value; }
        }

        private DateTime _smsTaskTime = DateTime.MinValue;

        public DateTime SmsTaskTime
        {
            get { return _smsTaskTime; }
            set { _smsTaskTime = value; }
        }

        /// <summary>
        /// Public field with default 1.0, serialized like the properties.
        /// </summary>
        public double K_Stage = 1.0;

        public List<string> GraphOnRoutePlayer { get; set; }

        public DateTime LastStageDate { get; set; }

        public VehicleEngineData EngineData { get; set; }

        public FilterParams FilterOptions { get; set; }

        public VehicleNote Note { get; set; }

        public DumperParams DumperOptions { get; set; }

        /// <summary>
        /// Every nested option object is created here, so new parameters have no null parts;
        /// XmlSerializer runs this constructor too before filling values from the file. Each fuel
        /// option set gets its own AinCollection from InitAinCollection.
        /// </summary>
        public VehicleParams()
        {
            LastStageDate = DateTime.MinValue;
            EngineData = new VehicleEngineData();
            GraphOnRoutePlayer = new List<string>();

            ReportFuelParams = new ReportFuelSensorOptions
                               	{
                               		AinCollection = ReportFuelOptions.InitAinCollection()
                               	};
            ReportAdditionalFuelParams = new ReportFuelSensorOptions
            {
                AinCollection = ReportFuelOptions.InitAinCollection()
            };

            FilterOptions = FilterParams.Create();
            Note = new VehicleNote();
            DumperOptions = new DumperParams();
        }
    }
}
