namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;
    using Interface;
    using ZalbeNex.Data.Interfaces.Options;
    using Telerik.WinControls.UI.Data;

    /// <summary>
    /// The general options view.
    /// </summary>
    public class GeneralOptionsView : UserControl, IGeneralOptions
    {
        #region Fields

        /// <summary>
        /// The _config.
        /// </summary>
        private readonly Config _config;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralOptionsView"/> class.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeneralOptionsView(Config config)
        {
        }

        #region Events Handling

        /// <summary>
        /// The general options view_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GeneralOptionsViewLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The themes rad drop down list_ selected index changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ThemesRadDropDownListSelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether [check for updates].
        /// </summary>
        public bool CheckForUpdates
        {
            // This getter always returns true in the shown body.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [use logging].
        /// </summary>
        public bool UseLogging
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [delete log].
        /// </summary>
        public bool DeleteLog
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the log alive time.
        /// </summary>
        public int LogAliveTime
        {
            // The log lifetime getter always returns 0, so a caller that divides by it or uses it
            // as a day count would get zero days.
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the culture.
        /// </summary>
        public CultureInfo Culture
        {
            // Culture always returns null, so callers that format with it must fall back to a
            // default culture.
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// The is changed.
        /// </summary>
        public bool IsChanged
        {
            // IsChanged always reports true, so a caller that saves only changed pages will save
            // this page every time.
            get
            {
                return true;
            }
        }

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
        private Telerik.WinControls.UI.RadGroupBox themesRadGroupBox;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadDropDownList themesRadDropDownList;
        private Telerik.WinControls.UI.RadGroupBox groupBox8;
        private Telerik.WinControls.UI.RadDropDownList languageComboBox;
        private Telerik.WinControls.UI.RadLabel languageLabel;
        private Telerik.WinControls.UI.RadLabel label14;
        /// <summary>
        /// The log controls are public, so other code can change them without going through this
        /// view's handlers.
        /// </summary>
        public Telerik.WinControls.UI.RadCheckBox deleteLogsCheckBox;
        public Telerik.WinControls.UI.RadSpinEditor logSaveDaysNumericUpDown;
        public Telerik.WinControls.UI.RadCheckBox enableLogCheckBox;
        public Telerik.WinControls.UI.RadCheckBox checkUpdatesAfterStartCheckBox;

        #endregion
    }
}
