/*
 * Holds the engine work report for one object. It combines general vehicle info, a list of
 * engine-time rows and two images. Each row covers a value range with its motor time and fuel use.
 * Its label leaves the upper bound blank when the range is open-ended.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;
using System.Drawing;

namespace ZalbeNex.Reporting.Objects
{
    public class EngineWorkReportObject : ReportBaseObject
    {
        [XmlAttribute]
        public string ObjectName { get; set; }

        public GeneralInfo GeneralInfo { get; set; }

        public List<FormularItem> FormularItemList { get; set; }

        public Image Image { get; set; }

        public Image Bars { get; set; }
    }

    public class FormularItem
    {
        public double StartValue { get; set; }

        public double EndValue { get; set; }

        public string ItemInfo
        {
            // double.MaxValue marks an open upper bound: StartValue 1500 with EndValue MaxValue
            // gives "1500 - ", while EndValue 2000 gives "1500 - 2000"; numbers are formatted with
            // the current culture.
            get { return string.Format("{0} - {1}", StartValue, EndValue != double.MaxValue ? EndValue.ToString() : ""); }
        }

        public TimeSpan MotorTime { get; set; }

        public double MotorTimePers { get; set; }

        public double FuelWaste { get; set; }

        public double FuelWastePers { get; set; }

        public bool HasDrt { get; set; }
    }

    public class GeneralInfo
    {

        public string ObjectName { get; set; }

        public string Brand { get; set; }

        public string SerialNumber { get; set; }

        public string Year { get; set; }

        public string RegNumber { get; set; }

        public double TotalFuelWaste { get; set; }

        public bool HasDrt { get; set; }

        public EngineTimeParams EngineTimeParams { get; set; }


        /// <summary>
        /// Creates EngineTimeParams so that its string attributes can be set right away.
        /// </summary>
        public GeneralInfo()
        {
            this.EngineTimeParams = new EngineTimeParams();
        }
    }

    public class EngineTimeParams
    {
        [XmlAttribute]
        public string IdlingTime { get; set; }
        [XmlAttribute]
        public string WorkedTime { get; set; }
        [XmlAttribute]
        public string LoadingTime { get; set; }
    }
}
