namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Data;
    using ZalbeNex.Data.Interfaces.Options;

    /// <summary>
    /// The network options view.
    /// </summary>
    public class NetworkOptionsView : UserControl, INetworkOptions
    {
        #region Fields

        /// <summary>
        /// The _config.
        /// </summary>
        private readonly Config _config;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkOptionsView"/> class.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NetworkOptionsView(Config config)
        {
        }
        #region Events Handling

        /// <summary>
        /// The network options view_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NetworkOptionsViewLoad(object sender, EventArgs e)
        {
        }
        #endregion

        #region INetworkOptions Members

        /// <summary>
        /// Gets a value indicating whether [is changed].
        /// </summary>
        public bool IsChanged
        {
            // Always true, so a caller that checks this flag will always apply network options.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the replicator options.
        /// </summary>
        public object ReplicatorOptions
        {
            // This property is typed as object, so callers must cast the value, and it is null
            // here.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the network settings.
        /// </summary>
        public NetworkSettings NetworkSettings
        {
            // Returns null; callers must check it before they read any setting.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the service settings.
        /// </summary>
        public ServiceSettings ServiceSettings
        {
            // Returns null; callers must check it before they read any setting.
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        #region Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each child view edits one part of the network options, one for each property this view
        /// exposes.
        /// </summary>
        private ReplicatorOptionsView replicatorOptionsView;
        private NetworkSettingsView networkSettingsView;
        private ServiceSettingsView serviceSettingsView;

        #endregion
    }
}
