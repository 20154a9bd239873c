/*
 * Connects two module switches to the Config. SetCurrentSettings copies the SMS translator and
 * zone monitor flags into the checkboxes, and the Load handler calls it, so the page shows the
 * config as it is when first shown. The IModulesOptions properties read the checkboxes directly.
 * UpdateSettings writes their states back to the same two config flags.
 */
namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Core.Handlers;
    using ZalbeNex.Data.Interfaces.Options;

    /// <summary>
    /// The modules options view.
    /// </summary>
    public class ModulesOptionsView : UserControl, IModulesOptions, ISettable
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
            InitializeComponent();
            _config = config;
            // The checkboxes are filled on Load, not here, so they take the config's values at the
            // time the page is shown.
            Load += ModulesOptionsView_Load;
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
            // The view passes itself as the options argument, which SetCurrentSettings does not
            // read.
            SetCurrentSettings(this);
        }
        #endregion

        #region IModulesOptions Members

        /// <summary>
        /// Gets a value indicating whether [is changed].
        /// </summary>
        public bool IsChanged
        {
            get
            {
                // Always true, so callers always treat this page as changed and apply it.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is smsTranslatorEnabled.
        /// </summary>
        public bool IsSmsTranslatorEnabled
        {
            get
            {
                return smsTranslatorCheckBox.Checked;
            }
        }

        /// <summary>
        /// Gets a value indicating is zone monitor enabled
        /// </summary>
        public bool IsZoneMonitorEnabled
        {
            get
            {
                return chbEnableZoneMonitoring.Checked;
            }
        }

        /// <summary>
        /// The page offers no switch for the message service's module.
        /// </summary>
        public bool IsScoutMessageModuleEnabled
        {
            get
            {
                // Always false: no control on this page sets it.
                return false;
            }
        }

        #endregion

        #region ISettable

        public void SetCurrentSettings(IOptions options)
        {
            // Each checkbox mirrors exactly one config flag. UpdateSettings writes the same pair
            // back in the other direction.
            smsTranslatorCheckBox.Checked = _config.SmsTranslatorSettings.ModuleEnabled;
            chbEnableZoneMonitoring.Checked = _config.ZoneMonitorSettings.Enabled;
        }

        public void UpdateSettings(IOptions options)
        {
            // Takes the values from the properties, which read the checkboxes when called.
            _config.SmsTranslatorSettings.ModuleEnabled = IsSmsTranslatorEnabled;
            _config.ZoneMonitorSettings.Enabled = IsZoneMonitorEnabled;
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
            // The designer container is disposed only when disposing and when it exists. The base
            // class then releases the control's own resources.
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
            this.modulesGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.smsTranslatorCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.chbEnableZoneMonitoring = new Telerik.WinControls.UI.RadCheckBox();
            this.modulesGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulesGroup
            // 
            this.modulesGroup.Controls.Add(this.smsTranslatorCheckBox);
            this.modulesGroup.Controls.Add(this.chbEnableZoneMonitoring);
            this.modulesGroup.HeaderText = "Модули";
            this.modulesGroup.Location = new System.Drawing.Point(3, 3);
            this.modulesGroup.Name = "modulesGroup";
            this.modulesGroup.Size = new System.Drawing.Size(330, 80);
            this.modulesGroup.TabIndex = 0;
            // 
            // smsTranslatorCheckBox
            // 
            this.smsTranslatorCheckBox.Location = new System.Drawing.Point(10, 24);
            this.smsTranslatorCheckBox.Name = "smsTranslatorCheckBox";
            this.smsTranslatorCheckBox.Size = new System.Drawing.Size(300, 18);
            this.smsTranslatorCheckBox.TabIndex = 0;
            this.smsTranslatorCheckBox.Text = "Трансляция SMS";
            // 
            // chbEnableZoneMonitoring
            // 
            this.chbEnableZoneMonitoring.Location = new System.Drawing.Point(10, 50);
            this.chbEnableZoneMonitoring.Name = "chbEnableZoneMonitoring";
            this.chbEnableZoneMonitoring.Size = new System.Drawing.Size(300, 18);
            this.chbEnableZoneMonitoring.TabIndex = 1;
            this.chbEnableZoneMonitoring.Text = "Мониторинг зон";
            // 
            // ModulesOptionsView
            // 
            this.Controls.Add(this.modulesGroup);
            this.Name = "ModulesOptionsView";
            this.Size = new System.Drawing.Size(340, 90);
            this.modulesGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadGroupBox modulesGroup;
        private Telerik.WinControls.UI.RadCheckBox smsTranslatorCheckBox;
        public Telerik.WinControls.UI.RadCheckBox chbEnableZoneMonitoring;

        #endregion
    }
}
