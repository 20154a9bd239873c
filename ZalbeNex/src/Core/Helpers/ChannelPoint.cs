using System;
using System.Diagnostics.CodeAnalysis;
using AlvaTro.Windows.Stock.Data;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Core.Helpers
{
    /// <summary>
    /// Chart point with a date and input/output values for AlvaTro stock data.
    /// </summary>
    class ChannelPoint : IChannelPoint, IItem
    {
        private int _sensorName = 0;
        private DateTime _date;
        private double _inputValue = 0;
        private double _outputValue = 0;
 
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

       
        public double InputValue
        {
            get
            {
                return _inputValue;
            }
            set
            {
                _inputValue = value;
            }
        }

        public double OutputValue
        {
            get
            {
                return _outputValue;
            }
            set
            {
                _outputValue = value;
            }
        }

        public ChannelPoint()
        {
        }

        /// <summary>
        /// The point's time and the ADC reading of its input number value.
        /// </summary>
        public ChannelPoint(RoutePoint point, int value)
        {
            _date = point.DateTime;
            _inputValue = point.Ain[value];
        }

        /// <summary>
        /// Value is independent of InputValue and OutputValue.
        /// </summary>
        public double Value { get; set; }
    }
}
