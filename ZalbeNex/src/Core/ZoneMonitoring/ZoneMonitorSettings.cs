/*
 * Holds a single Enabled flag as a plain property with no other logic.
 */
using ZalbeNex.Data.Configuration;

namespace ZalbeNex.Core.ZoneMonitoring
{
    public class ZoneMonitorSettings
    {
        private bool _enabled;

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
    }
}
