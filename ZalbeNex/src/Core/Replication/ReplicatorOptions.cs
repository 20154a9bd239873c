/*
 * Holds the replicator's connection profiles and the index of the one in use, along with its
 * status and run times. Each ReplicatorOptionsProfile keeps a host, credentials, proxy details and
 * timing. Its TimeSpan and enum members are mirrored by tick and int properties, so XmlSerializer
 * stores them as plain numbers.
 */
using System;
using ZalbeNex.Replication;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Interfaces;
using System.Xml.Serialization;

namespace ZalbeNex.Core.Replication
{
    public class ReplicatorOptions
    {
        private int _currentIndex;

        private ReplicatorOptionsProfileCollection _profiles;

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set { _currentIndex = value; }
        }

        public ReplicatorOptionsProfile CurrentProfile
        {
            // Has no bounds check: a null Profiles throws NullReferenceException, and an index out
            // of range throws ArgumentOutOfRangeException from the underlying list.
            get { return Profiles[_currentIndex]; }
        }

        public ReplicatorOptionsProfileCollection Profiles
        {
            get { return _profiles; }
            set { _profiles = value; }
        }

        /// <summary>
        /// The replicator's state and the times of its last run, kept with the settings
        /// (Config.Reload sets them back).
        /// </summary>
        public ReplicatorStatus Status { get; set; }

        public DateTime ReplicateStartTime { get; set; }

        public DateTime ReplicateFinishTime { get; set; }

        public DateTime ReplicateElapsedTime { get; set; }
    }

    /// <summary>
    /// What the replicator is doing: waiting, replicating, or stopped at an error of its last run.
    /// </summary>
    public enum ReplicatorStatus
    {
        Idle,
        Replication,
        Error
    }

    
    [Serializable]
    public class ReplicatorOptionsProfile : IReplicatorOptionsProfile
    {
        private System.TimeSpan _interval;

        public string Description { get; set; }
        
        public string Host { get; set; }

        public int Port { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        [XmlIgnore]
        public TimeSpan Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// This is the serialized form of Interval: 5 minutes is stored as 3,000,000,000 ticks, and
        /// setting it rebuilds the TimeSpan.
        /// </summary>
        public long IntervalTick
        {
            get { return _interval.Ticks; }
            set { _interval = new TimeSpan(value); }
        }

        public bool AutoStart { get; set; }

        public bool Enabled { get; set; }

        public int ProxyTypeIndex { get; set; }

        [XmlIgnore]
        public ServerType ServerType { get; set; }

        [XmlAttribute]
        public int ServerTypeCode
        {
            get { return (int)ServerType; }
            set { ServerType = (ServerType)value; }
        }
        
        /// <summary>
        /// XmlSerializer requires a public parameterless constructor to rebuild profiles.
        /// </summary>
        public ReplicatorOptionsProfile()
        {
         
        }

        public string ProxyHost { get; set; }

        public int ProxyPort { get; set; }

        public string ProxyLogin { get; set; }

        public string ProxyPassword { get; set; }

        public bool ProxyAutority { get; set; }
    }
}
