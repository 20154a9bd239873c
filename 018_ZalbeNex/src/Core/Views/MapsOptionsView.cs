namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Core.Forms.Helpers;

    using ZalbeNex.Data.Interfaces.Options;
    using ZalbeNex.GIS.Interface;

    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    using modules = ZalbeNex.Data.Terminals.TerminalModule;

    using ZalbeNex.Core.Resources.Resources;

    /// <summary>
    /// The maps options view.
    /// </summary>
    public class MapsOptionsView : UserControl, IMapsOptions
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
        }

        /// <summary>
        /// Called when [chb use internal geocoding toggle state changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="StateChangedEventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ChbUseInternalGeocodingToggleStateChanged(object sender, StateChangedEventArgs args)
        {
        }

        /// <summary>
        /// Called when [adjust address DB].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AdjustAddressDb(object sender, EventArgs e)
        {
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
            // Always true in the shown body.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [use internal geocoding].
        /// </summary>
        public bool UseInternalGeocoding
        {
            // Always true; it does not read the chbUseInternalGeocoding checkbox.
            get
            {
                return true;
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
