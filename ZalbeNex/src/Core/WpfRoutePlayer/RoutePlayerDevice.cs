using System;
using System.Collections.Generic;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.WpfRoutePlayer
{
    /// <summary>
    /// What the route player plays: the vehicle (unit) and terminal of the played route, which the
    /// player's window follows for its graphs, and the parameters of the device's dashboard.
    /// </summary>
    public class RoutePlayerDevice
    {
        private Terminal _terminal;
        private Vehicle _avlUnit;

        public RoutePlayerDevice()
        {
            ModelParameters = new List<KeyValuePair<string, string>>();
            IndicatorsParams = new List<IndicatorParams>();
        }

        /// <summary>
        /// Occurs when another terminal is played.
        /// </summary>
        public event Action TerminalChanged;

        /// <summary>
        /// Occurs when another vehicle is played.
        /// </summary>
        public event Action AvlUnitChanged;

        public Terminal Terminal
        {
            get { return _terminal; }
            set
            {
                _terminal = value;
                if (TerminalChanged != null)
                {
                    TerminalChanged();
                }
            }
        }

        public Vehicle AvlUnit
        {
            get { return _avlUnit; }
            set
            {
                _avlUnit = value;
                if (AvlUnitChanged != null)
                {
                    AvlUnitChanged();
                }
            }
        }

        /// <summary>
        /// The route played, a new one each time the played route changes.
        /// </summary>
        public Guid RouteGuid { get; set; }

        /// <summary>
        /// The device model's parameters (the number of its dashboard's indicators, their flags), as the device
        /// sends them; empty for a device without a dashboard.
        /// </summary>
        public List<KeyValuePair<string, string>> ModelParameters { get; private set; }

        /// <summary>
        /// The parameters of the dashboard's indicators, one an indicator.
        /// </summary>
        public List<IndicatorParams> IndicatorsParams { get; private set; }
    }

    /// <summary>
    /// The parameters of one indicator of a device's dashboard, '|'-separated as the device sends them.
    /// </summary>
    public class IndicatorParams
    {
        public string ParameterValue { get; set; }
    }
}
