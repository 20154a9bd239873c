using System;

using AlvaTro.Windows.Stock.Data;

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

        #endregion
    }
}
