#region namespace imports

using System;

#endregion

namespace ZalbeNex.Core.Replication
{
    /// <summary>   Replicator settings profile. </summary>
    [Serializable]
    public class ReplicatorSettingsProfile
    {
        /// <summary>   The description. </summary>
        private string description;

        /// <summary>   Gets or sets the description. </summary>
        /// <value> The description. </value>
    public string Description { get => description; set => description = value; }

        /// <summary>   The settings. </summary>
        private ReplicatorSettings _settings;

        /// <summary>   Gets or sets the properties. </summary>
        /// <value> The properties. </value>
    public ReplicatorSettings settings { get => _settings; set => _settings = value; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicatorSettingsProfile"/> class.
        /// </summary>
    public ReplicatorSettingsProfile()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicatorSettingsProfile"/> class.
        /// </summary>
        /// <param name="descr">      The description.</param>
        /// <param name="replSettings">   The replSettings.</param>
        public ReplicatorSettingsProfile(string descr, ReplicatorSettings replSettings)
        {
        }

    }
}
