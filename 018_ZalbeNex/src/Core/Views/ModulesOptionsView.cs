namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Core.Resources.Resources;
    using ZalbeNex.Data.Enums;
    using ZalbeNex.Data.Interfaces.Options;

    /// <summary>
    /// The modules options view.
    /// </summary>
    public class ModulesOptionsView : UserControl, IModulesOptions
    {
        #region Fields

        /// <summary>
        /// The _config.
        /// </summary>
        private readonly Config _config;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ModulesOptionsView"/> class.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModulesOptionsView(Config config)
        {
        }
        #region Events Handling

        /// <summary>
        /// The modules options view_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ModulesOptionsView_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region IModulesOptions Members

        /// <summary>
        /// Gets a value indicating whether [is changed].
        /// </summary>
        public bool IsChanged
        {
            // Always true, so a caller that checks this flag will always apply module options.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is smsTranslatorEnabled.
        /// </summary>
        public bool IsSmsTranslatorEnabled
        {
            // Always true; it does not read smsTranslatorCheckBox.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating is zone monitor enabled
        /// </summary>
        public bool IsZoneMonitorEnabled
        {
            // Always true; it does not read chbEnableZoneMonitoring.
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
        private Telerik.WinControls.UI.RadGroupBox modulesGroup;
        private Telerik.WinControls.UI.RadCheckBox smsTranslatorCheckBox;
        public Telerik.WinControls.UI.RadCheckBox chbEnableZoneMonitoring;

        #endregion
    }
}
