using System;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.Reports.PlanningTool
{
    /// <summary>
    /// Settings for a scheduled report: what to build, for which vehicles, when to run it and where
    /// to store the result. Every member is a plain get/set with no validation.
    /// </summary>
    public class PlanningSettings
    {
        private String reportName = null;
        private Vehicle[] vehicles = null;
        private TimeSettings timesettings = new TimeSettings();
        private object reportSettings = null;
        private string reportFormat = null; // Report Type (like .PDF)
        private string fileName = null; 
        private string storagePlace = null;
        private bool createFolder = false;
        private string folderName = null;
        /// <summary>
        /// Preview is on by default, and all the other references start as null.
        /// </summary>
        private bool showReportPreview = true;

        /// <summary>
        /// Report name
        /// </summary>
        public String ReportName 
        { 
            get { return reportName; }
            set { reportName = value; }
        }
        /// <summary>
        /// Vehicles 
        /// </summary>
        public Vehicle[] Vehicles
        {
            get { return vehicles; }
            set { vehicles = value; }
        }
        /// <summary>
        /// Time Settings
        /// </summary>
        public TimeSettings TimeSettings
        {
            get { return timesettings; }
            set { timesettings = value; }
        }
        /// <summary>
        /// Report specific settings
        /// </summary>
        public object ReportSettings
        {
            get { return reportSettings; }
            set { reportSettings = value; }
        }
        /// <summary>
        /// Report Format (like .PDF)
        /// </summary>
        public string ReportFormat
        {
            get { return reportFormat; }
            set { reportFormat = value; }
        }
        /// <summary>
        /// File name
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// Report storage place
        /// </summary>
        public string StoragePlace
        {
            get { return storagePlace; }
            set { storagePlace = value; }
        }
        /// <summary>
        /// Need to create folder or not
        /// </summary>
        public bool CreateFolder
        {
            get { return createFolder; }
            set { createFolder = value; }
        }
        /// <summary>
        /// Report folder name
        /// </summary>
        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }
        /// <summary>
        /// Need to show report preview
        /// </summary>
        public bool ShowReportPreview
        {
            get { return showReportPreview; }
            set { showReportPreview = value; }
        }
    }

    public class TimeSettings
    {
        private DailyRepeat dailyRepeat = DailyRepeat.Once;
        /// <summary>
        /// Starts with a single default time point, so TimePoints is never empty unless a caller
        /// replaces it.
        /// </summary>
        private TimePoint[] timePoints = new TimePoint[] {new TimePoint()};
        /// <summary>
        /// The default begin time is one hour.
        /// </summary>
        private TimeSpan beginTime = new TimeSpan(1, 0, 0);

        /// <summary>
        /// Daily repeat option
        /// </summary>
        public DailyRepeat DailyRepeatOption
        {
            get { return dailyRepeat; }
            set { dailyRepeat = value; }
        }

        /// <summary>
        /// Time points collection
        /// </summary>
        public TimePoint[] TimePoints
        {
            get { return timePoints; }
            set { timePoints = value; }
        }

        /// <summary>
        /// Begin work time
        /// </summary>
        public TimeSpan BeginWorkTime
        {
            get { return beginTime; }
            set { beginTime = value; }
        }
    }
    
    public class TimePoint
    {
        private TimeSpan timeSpan; // specific time moment (relative to begining of day or reporting period)
        /// <summary>
        /// This defaults to true.
        /// </summary>
        private bool isAbsolutTime = true; // If true - specific time moment, otherwise - not used
        /// <summary>
        /// Specific time moment (relative to begining of day or reporting period)
        /// </summary>
        public TimeSpan Time
        {
            get {return timeSpan;}
            set {timeSpan = value;}
        }

        /// <summary>
        /// If true - specific time moment, otherwise - not used
        /// </summary>
        public bool IsAbsoluteTime
        {
            get {return isAbsolutTime;}
            set { isAbsolutTime = value; }
        }
    }
}
