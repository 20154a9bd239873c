using System;
using System.Collections.Generic;
using System.Drawing;

using AlvaTro.Windows.Stock.Data;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Core.Forms
{
    /// <summary>
    /// Point for a stock chart data series: one value at one moment. The properties are settable so
    /// the chart side can change a point after it is built.
    /// </summary>
    public class GraphItem : IItem
    {
        #region Fields

        private DateTime _date;

        private double _value;

        #endregion

        #region Constructors and Destructors

        public GraphItem()
        {
        }

        public GraphItem(DateTime date, double value)
        {
            _date = date;
            _value = value;
        }

        #endregion

        #region Public Properties

        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }

        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// The values of the graphs' fields at this moment, by field (the graphs' data setters read them).
        /// </summary>
        public object[] Values { get; set; }

        /// <summary>
        /// The route point the values are taken from.
        /// </summary>
        public RoutePoint RoutePoint { get; set; }

        #endregion

        #region Indicator bar

        // The dashboard of the indicator bar: each indicator's name, colour and limit, the warnings the
        // point's flags raise, and the gauges' values and captions.

        public List<string> Names { get; set; }
        public List<Color> Colors { get; set; }
        public List<string> Limits { get; set; }
        public uint WarningFlag { get; set; }
        public string WarningCaption { get; set; }
        public double FlGaugeValue { get; set; }
        public string FlTempCapt { get; set; }
        public double BpGaugeValue { get; set; }
        public string BpTempCapt { get; set; }
        public string TempCaption { get; set; }
        public double TempGaugeValue { get; set; }
        public string BrlCaption { get; set; }
        public string CtTempCapt { get; set; }
        public string Speed { get; set; }
        public string IgnitionCaption { get; set; }
        public double ChemGaugeValue { get; set; }
        public string AirPressureValue { get; set; }
        public string ChemCaption { get; set; }
        public string ChemLevel { get; set; }
        public string AirCaption { get; set; }
        public string RpmCaption { get; set; }
        public double RpmGaugeValue { get; set; }

        #endregion
    }
}
