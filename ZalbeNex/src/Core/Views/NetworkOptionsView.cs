namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Core.Handlers;
    using ZalbeNex.Data;
    using ZalbeNex.Data.Interfaces.Options;

    /// <summary>
    /// The network options view.
    /// </summary>
    public class NetworkOptionsView : UserControl, INetworkOptions, ISettable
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
            InitializeComponent();
            _config = config;
            Load += NetworkOptionsViewLoad;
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
            SetCurrentSettings(this);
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
            // The network profile that the replicator uses (an IReplicatorOptionsProfile).
            get
            {
                return replicatorOptionsView.Profile;
            }
        }

        /// <summary>
        /// Gets the network settings.
        /// </summary>
        public NetworkSettings NetworkSettings
        {
            get
            {
                return networkSettingsView.NetworkSettings;
            }
        }

        /// <summary>
        /// Gets the service settings.
        /// </summary>
        public ServiceSettings ServiceSettings
        {
            get
            {
                return serviceSettingsView.ServiceSettings;
            }
        }

        #endregion

        #region ISettable

        public void SetCurrentSettings(IOptions options)
        {
            replicatorOptionsView.Profile = _config.CurrentDataSettings;
            networkSettingsView.NetworkSettings = _config.NetworkSettings;
            serviceSettingsView.ServiceSettings = _config.ServiceSettings;
        }

        /// <summary>
        /// The proxy settings are edited in place; the profile and the ports are written here.
        /// </summary>
        public void UpdateSettings(IOptions options)
        {
            replicatorOptionsView.ApplyChanges();
            serviceSettingsView.ApplyChanges();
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.replicatorOptionsView = new ReplicatorOptionsView();
            this.networkSettingsView = new NetworkSettingsView();
            this.serviceSettingsView = new ServiceSettingsView();
            this.SuspendLayout();
            // 
            // replicatorOptionsView
            // 
            this.replicatorOptionsView.Dock = System.Windows.Forms.DockStyle.Top;
            this.replicatorOptionsView.Name = "replicatorOptionsView";
            this.replicatorOptionsView.TabIndex = 0;
            // 
            // serviceSettingsView
            // 
            this.serviceSettingsView.Dock = System.Windows.Forms.DockStyle.Top;
            this.serviceSettingsView.Name = "serviceSettingsView";
            this.serviceSettingsView.TabIndex = 1;
            // 
            // networkSettingsView
            // 
            this.networkSettingsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.networkSettingsView.Name = "networkSettingsView";
            this.networkSettingsView.TabIndex = 2;
            // 
            // NetworkOptionsView
            // 
            this.Controls.Add(this.networkSettingsView);
            this.Controls.Add(this.serviceSettingsView);
            this.Controls.Add(this.replicatorOptionsView);
            this.Name = "NetworkOptionsView";
            this.Size = new System.Drawing.Size(340, 450);
            this.ResumeLayout(false);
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
