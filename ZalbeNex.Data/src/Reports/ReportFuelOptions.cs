/*
 * Abstract, XML-serializable base for fuel report options. It covers digital and analog sensor
 * selection, power-state use, fuel change thresholds, a channel list, report switches and Porog
 * threshold values. Each option is marked Browsable(false), so property grids hide it. Clone makes
 * a memberwise copy, and subclasses supply the two default-setting methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ZalbeNex.Data.Reports
{
    /// <summary>
    /// XmlInclude lets XmlSerializer handle a ReportFuelSensorOptions instance where a
    /// ReportFuelOptions is declared.
    /// </summary>
    [XmlInclude(typeof(ReportFuelSensorOptions))]
    [Serializable, DefaultProperty("AppertureFilter")]
    public abstract class ReportFuelOptions : FilterablePropertyBase, ICloneable
    {
        [Browsable(false)]
        public int FuelDigitalSensorIndex { get; set; }

        [Browsable(false)]
        public bool FuelDigitalSensorInverse { get; set; }

        [Browsable(false)]
        public bool UseFuelDigitalSensor {   get;  set;  }

        [Browsable(false)]
        public bool DoNotUseDigitalSensor {  get;  set;  }

        /// <summary>
        /// Defaults to true. FuelControlHelper uses the digital input only when this and
        /// UseFuelDigitalSensor are both true.
        /// </summary>
        protected bool _useDigitalSensors = true;
        [Browsable(false)]
        public bool UseDigitalSensors {
            get { return _useDigitalSensors; }
            set { _useDigitalSensors = value; }
        }

        [Browsable(false)]
        public bool UsePowerStateSignal { get; set; }

        
        /// <summary>
        /// Starts at -1, unlike the auto-properties, which start at 0.
        /// </summary>
        protected int _fuelAnalogInputIndex = -1;
        [Browsable(false)]
        public int FuelAnalogInputIndex {
            get { return _fuelAnalogInputIndex; }
            set { _fuelAnalogInputIndex = value; }
        }

        /// <summary>
        /// MinFuelUp and MinFuelDown are public fields with a default of 5, and XmlSerializer
        /// serializes them like properties.
        /// </summary>
        [Browsable(false)]
        public int MinFuelUp = 5;

        [Browsable(false)]
        public int MinFuelDown = 5;

        /// <summary>
        /// Starts as an empty list, not the 16 entries from InitAinCollection. The setter accepts
        /// any list, including null.
        /// </summary>
        private List<AinChannelInfo> _ainCollection = new List<AinChannelInfo>();
        [Browsable(false)]
        public List<AinChannelInfo> AinCollection
        {
            get { return _ainCollection; }
            set { _ainCollection = value; }
        }

        [Browsable(false)]
        public bool AinSumm { get; set; }

        [Browsable(false)]
        public bool BuildDetailedWorkModesReport { get; set; }

        [Browsable(false)]
        public bool BuildExtraGraphs { get; set; }

        [Browsable(false)]
        public bool IncludeExtraOzkFormulars { get; set; }

        [Browsable(false)]
        public bool IncludeAdditionalExtraOzkFormulars { get; set; }

        [Browsable(false)]
        public bool DetectDetailedFuelSpent { get; set; }

        [Browsable(false)]
        public bool CalculateMoveAverageSpent { get; set; }

        [Browsable(false)]
        public double PorogLslPseg1NormRkr { get; set; }

        [Browsable(false)]
        public double PorogLslPseg2NormRkr { get; set; }

        [Browsable(false)]
        public double PorogLslPseg3NormRkrMin { get; set; }

        [Browsable(false)]
        public double PorogLslPseg3NormRkrMax { get; set; }

        [Browsable(false)]
        public double PorogLslPseg4NormRkrMin { get; set; }

        [Browsable(false)]
        public double PorogLslPseg4NormRkrMax { get; set; }

        [Browsable(false)]
        public double PorogLslPsegH05NormRkrMin { get; set; }

        [Browsable(false)]
        public double PorogLslPsegH05NormRkrMax { get; set; }

      
        /// <summary>
        /// Returns 16 entries with channels 0 to 15, each with Ain false.
        /// </summary>
        public static List<AinChannelInfo> InitAinCollection()
        {
            var ainCollection = new List<AinChannelInfo>();
            for (int i = 0; i < 16; i++)
            {
                ainCollection.Add(new AinChannelInfo
                                      {
                                          AinChannel = i
                                      });
            }
            return ainCollection;
        }
        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the same AinCollection list. Changing an
        /// entry or the list affects both objects.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Each subclass sets its own values for the detailed spent report.
        /// </summary>
        public abstract void SetDefaultsForDetailedSpentReport();

        public abstract void SetDefaults();
    }
}
