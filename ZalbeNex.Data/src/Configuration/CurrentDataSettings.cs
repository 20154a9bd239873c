using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Data.Configuration
{
    /// <summary>
    /// Settings of the connection that current data comes through; the configuration keeps them as
    /// its network profile. The interval is stored through its ticks.
    /// </summary>
    [Serializable]
    public class CurrentDataSettings : IReplicatorOptionsProfile
    {
        public string Description { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        [XmlIgnore]
        public TimeSpan Interval { get; set; }

        public long IntervalTick
        {
            get { return Interval.Ticks; }
            set { Interval = new TimeSpan(value); }
        }

        public bool AutoStart { get; set; }

        public ServerType ServerType { get; set; }

        /// <summary>
        /// How old a vehicle's last data may be before the reports mark it obsolete: an hour unless set.
        /// </summary>
        public CurrentDataTime Time2 { get; set; } = new CurrentDataTime { Duration = TimeSpan.FromHours(1) };
    }

    /// <summary>
    /// A span of time of the current data's settings, stored through its ticks.
    /// </summary>
    [Serializable]
    public class CurrentDataTime
    {
        [XmlIgnore]
        public TimeSpan Duration { get; set; }

        public long DurationTick
        {
            get { return Duration.Ticks; }
            set { Duration = new TimeSpan(value); }
        }
    }
}
