namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Core.Handlers;
    using ZalbeNex.Data.Interfaces.Options;
    using ZalbeNex.GIS.Controls.Forms;
    using ZalbeNex.GIS.Interface;

    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    /// <summary>
    /// The maps options view.
    /// </summary>
    public class MapsOptionsView : UserControl, IMapsOptions, ISettable
    {
        #region Fields

        /// <summary>
        /// The _config.
        /// </summary>
        private readonly Config _config;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MapsOptionsView"/> class.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        /// <param name="gisManager">
        /// The gis manager.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MapsOptionsView(Config config, IGisManager gisManager)
        {
            InitializeComponent();
            _config = config;
            viewMapSettings.GisManager = gisManager;
            Load += MapsOptionsViewLoad;
        }
        #region Events Handling

        /// <summary>
        /// The maps options view_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MapsOptionsViewLoad(object sender, EventArgs e)
        {
            chbUseInternalGeocoding.ToggleStateChanged += ChbUseInternalGeocodingToggleStateChanged;
            AddresssDBbutton.Click += AdjustAddressDb;
        }

        /// <summary>
        /// Called when [chb use internal geocoding toggle state changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="StateChangedEventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ChbUseInternalGeocodingToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The address databases are those of the internal geocoding.
            AddresssDBbutton.Enabled = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
        }

        /// <summary>
        /// Called when [adjust address DB].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AdjustAddressDb(object sender, EventArgs e)
        {
            using (var form = new AddressDbForm())
            {
                form.ShowDialog(this);
            }
        }
        #endregion

        #region IMapsOptions Members

        /// <summary>
        /// Gets a value indicating whether [is changed].
        /// </summary>
        public bool IsChanged
        {
            // Always true, so a caller that checks this flag will always apply map options.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [search address after replication].
        /// </summary>
        public bool SearchAddressAfterReplication
        {
            get
            {
                return chbSearchAddressAfterReplication.Checked;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [use internal geocoding].
        /// </summary>
        public bool UseInternalGeocoding
        {
            get
            {
                return chbUseInternalGeocoding.Checked;
            }
        }

        #endregion

        #region ISettable

        public void SetCurrentSettings(IOptions options)
        {
            chbSearchAddressAfterReplication.Checked = _config.SearchAddressAfterReplication;
            chbUseInternalGeocoding.Checked = _config.GisManagerSettings.UseInternalGeocoding;
            AddresssDBbutton.Enabled = chbUseInternalGeocoding.Checked;
        }

        /// <summary>
        /// The maps of the list above are the map engines' own settings, kept by the GIS manager.
        /// </summary>
        public void UpdateSettings(IOptions options)
        {
            _config.SearchAddressAfterReplication = SearchAddressAfterReplication;
            _config.GisManagerSettings.UseInternalGeocoding = UseInternalGeocoding;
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
            this.viewMapSettings = new ZalbeNex.GIS.Controls.MapSettingsView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chbSearchAddressAfterReplication = new Telerik.WinControls.UI.RadCheckBox();
            this.chbUseInternalGeocoding = new Telerik.WinControls.UI.RadCheckBox();
            this.AddresssDBbutton = new Telerik.WinControls.UI.RadButton();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewMapSettings
            // 
            this.viewMapSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewMapSettings.Name = "viewMapSettings";
            this.viewMapSettings.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chbSearchAddressAfterReplication);
            this.panel2.Controls.Add(this.chbUseInternalGeocoding);
            this.panel2.Controls.Add(this.AddresssDBbutton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(500, 60);
            this.panel2.TabIndex = 1;
            // 
            // chbSearchAddressAfterReplication
            // 
            this.chbSearchAddressAfterReplication.Location = new System.Drawing.Point(6, 8);
            this.chbSearchAddressAfterReplication.Name = "chbSearchAddressAfterReplication";
            this.chbSearchAddressAfterReplication.Size = new System.Drawing.Size(330, 18);
            this.chbSearchAddressAfterReplication.TabIndex = 0;
            this.chbSearchAddressAfterReplication.Text = "Искать адрес после репликации";
            // 
            // chbUseInternalGeocoding
            // 
            this.chbUseInternalGeocoding.Location = new System.Drawing.Point(6, 34);
            this.chbUseInternalGeocoding.Name = "chbUseInternalGeocoding";
            this.chbUseInternalGeocoding.Size = new System.Drawing.Size(330, 18);
            this.chbUseInternalGeocoding.TabIndex = 1;
            this.chbUseInternalGeocoding.Text = "Использовать адресные базы";
            // 
            // AddresssDBbutton
            // 
            this.AddresssDBbutton.Location = new System.Drawing.Point(340, 31);
            this.AddresssDBbutton.Name = "AddresssDBbutton";
            this.AddresssDBbutton.Size = new System.Drawing.Size(120, 24);
            this.AddresssDBbutton.TabIndex = 2;
            this.AddresssDBbutton.Text = "Адресные базы";
            // 
            // MapsOptionsView
            // 
            this.Controls.Add(this.viewMapSettings);
            this.Controls.Add(this.panel2);
            this.Name = "MapsOptionsView";
            this.Size = new System.Drawing.Size(500, 400);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private ZalbeNex.GIS.Controls.MapSettingsView viewMapSettings;
        private Panel panel2;
        private RadButton AddresssDBbutton;
        /// <summary>
        /// These checkboxes are public, so other code can change them without going through this
        /// view's handlers.
        /// </summary>
        public RadCheckBox chbSearchAddressAfterReplication;
        public RadCheckBox chbUseInternalGeocoding;

        #endregion
    }
}
