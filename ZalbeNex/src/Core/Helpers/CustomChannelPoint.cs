/*
 * Plain data holder for a chart point with a date, a Y value and an X value, exposed through
 * ICustomChannelPoint, ICustomItem and IItem.
 */
using System;
using AlvaTro.Windows.Stock.Data;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Core.Helpers
{
    class CustomChannelPoint : ICustomChannelPoint, ICustomItem, IItem
    {
        private double _value;
        private DateTime _date;
        private double _xValue;

        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public double XValue
        {
            get { return _xValue; }
            set { _xValue = value; }
        }

        public CustomChannelPoint()
        { 
        }

        /// <summary>
        /// Sets all three fields at once; the parameterless constructor leaves Date at
        /// DateTime.MinValue and both numbers at zero.
        /// </summary>
        public CustomChannelPoint( DateTime dateTime, double value, double xValue ) 
        {
            _date = dateTime;
            _value = value;
            _xValue = xValue;
        }
    }
}
