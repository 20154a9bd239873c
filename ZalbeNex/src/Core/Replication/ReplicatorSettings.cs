#region namespace imports

using System;
using System.Xml.Serialization;

#endregion

namespace ZalbeNex.Core.Replication
{
    /// <summary>   Replicator settings. </summary>
    [Serializable]
    public class ReplicatorSettings
    {
        /// <summary>   The interval. </summary>
        private TimeSpan _interval;

        /// <summary>   Gets or sets the host. </summary>
        /// <value> The host. </value>
    public string Host { get; set; }

        /// <summary>   Gets or sets the port. </summary>
        /// <value> The port. </value>
    public int Port { get; set; }

        /// <summary>   Gets or sets the login. </summary>
        /// <value> The login. </value>
    public string Login { get; set; }

        /// <summary>   Gets or sets the password. </summary>
        /// <value> The password. </value>
    public string Password { get; set; }

        /// <summary>   Gets or sets the amount of time between replications. </summary>
        /// <value> The interval. </value>
    [XmlIgnore]
    public TimeSpan Interval { get => _interval; set => _interval = value; }

        /// <summary>   Gets or sets the interval in ticks. </summary>
        /// <value> The interval tick. </value>
    public long IntervalTick { get => _interval.Ticks; set => _interval = TimeSpan.FromTicks(value); }

        /// <summary>   Gets or sets a value indicating whether the automatic start. </summary>
        /// <value> True if automatic start, false if not. </value>
    public bool AutoStart { get; set; }

        /// <summary>   Gets or sets a value indicating whether this object is enabled. </summary>
        /// <value> True if enabled, false if not. </value>
    public bool Enabled { get; set; }

        /// <summary>   Gets or sets the type of the proxy type. </summary>
        /// <value> The type of the proxy type. </value>
    public int ProxyTypeIndex { get; set; }

        /// <summary>   Gets or sets the proxy host. </summary>
        /// <value> The proxy host. </value>
    public string ProxyHost { get; set; }

        /// <summary>   Gets or sets the proxy port. </summary>
        /// <value> The proxy port. </value>
    public int ProxyPort { get; set; }

        /// <summary>   Gets or sets the proxy login. </summary>
        /// <value> The proxy login. </value>
    public string ProxyLogin { get; set; }

        /// <summary>   Gets or sets the proxy password. </summary>
        /// <value> The proxy password. </value>
    public string ProxyPassword { get; set; }

        /// <summary>   Gets or sets a value indicating whether the proxy autority. </summary>
        /// <value> True if proxy autority, false if not. </value>
    public bool ProxyAutority { get; set; }
    }
}
