/*
 * A settings page for the program's theme, language, update check and logging. SetCurrentSettings
 * copies the shared Config into the controls, and UpdateSettings writes them back. The property
 * getters read the controls directly, so they return what the user has chosen, not what is saved.
 * The theme is handled differently: it never passes through Config and is applied to
 * ThemeResolutionService as soon as the selection changes. The language list is built once from
 * Languages, so item i always matches Languages[i]; both settings methods rely on that index
 * match.
 */
namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Linq;
    using ZalbeNex.Core.Handlers;
    using ZalbeNex.Data.Interfaces.Options;
    using Telerik.WinControls;
    using Telerik.WinControls.UI.Data;

    /// <summary>
    /// The general options view.
    /// </summary>
    public class GeneralOptionsView : UserControl, IGeneralOptions, ISettable
    {
        #region Fields

        /// <summary>
        /// The _config.
        /// </summary>
        private readonly Config _config;

        /// <summary>
        /// The languages the program offers; an empty name is the system's.
        /// </summary>
        private static readonly string[] Languages = { string.Empty, "ru-RU", "en-US" };

        /// <summary>
        /// The themes of the program's windows.
        /// </summary>
        private static readonly string[] Themes = { "ControlDefault", "Office2007Blue", "Office2010Silver", "Windows7" };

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
            InitializeComponent();
            _config = config;
            themesRadDropDownList.Items.AddRange(Themes);
            // Each item is a CultureInfo built from the same index of Languages, and its
            // NativeName is shown. The empty entry becomes CurrentCulture at the moment the page
            // is built, so it appears under the system language's own name.
            languageComboBox.Items.AddRange(Languages.Select(name => (object)(name.Length == 0 ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(name))).ToArray());
            Load += GeneralOptionsViewLoad;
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
            // When no theme has been set yet, the list starts on the first entry, ControlDefault.
            themesRadDropDownList.SelectedItem = ThemeResolutionService.ApplicationThemeName ?? Themes[0];
            // The handler is attached after the first selection is made, so showing the page does
            // not itself assign the theme again.
            themesRadDropDownList.SelectedIndexChanged += ThemesRadDropDownListSelectedIndexChanged;
            // The delete-logs checkbox and the day counter stay usable only while logging is on.
            // This handler runs only on later toggles; it does not set their state from the value
            // already loaded.
            enableLogCheckBox.ToggleStateChanged += (s, args) => deleteLogsCheckBox.Enabled = logSaveDaysNumericUpDown.Enabled = enableLogCheckBox.Checked;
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
            // A position of -1 means nothing is selected, and Items[-1] would throw, so that case
            // is skipped.
            if (e.Position >= 0)
                ThemeResolutionService.ApplicationThemeName = (string)themesRadDropDownList.Items[e.Position];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether [check for updates].
        /// </summary>
        public bool CheckForUpdates
        {
            get
            {
                return checkUpdatesAfterStartCheckBox.Checked;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [use logging].
        /// </summary>
        public bool UseLogging
        {
            get
            {
                return enableLogCheckBox.Checked;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [delete log].
        /// </summary>
        public bool DeleteLog
        {
            get
            {
                return deleteLogsCheckBox.Checked;
            }
        }

        /// <summary>
        /// Gets the log alive time.
        /// </summary>
        public int LogAliveTime
        {
            // Days the log is kept.
            get
            {
                // The spin editor holds a decimal, which is cast to a whole number of days.
                return (int)logSaveDaysNumericUpDown.Value;
            }
        }

        /// <summary>
        /// Gets the culture.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                // The items are CultureInfo objects, so the cast holds. The result is null when no
                // item is selected.
                return (CultureInfo)languageComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// The page sets no date of its own: the program's date is the system's.
        /// </summary>
        public DateTime CurrentDate
        {
            get
            {
                return DateTime.Now;
            }
        }

        public bool UseSystemTime
        {
            get
            {
                // Always true, to match CurrentDate, which always returns the local system clock.
                return true;
            }
        }

        #endregion

        #region ISettable

        public void SetCurrentSettings(IOptions options)
        {
            checkUpdatesAfterStartCheckBox.Checked = _config.CheckUpdatesAfterStart;
            enableLogCheckBox.Checked = _config.EnableLog;
            deleteLogsCheckBox.Checked = _config.DeleteOldLog;
            // The stored day count is clamped to the editor's range. For example, 5000 becomes the
            // maximum of 3650, and a negative value becomes the minimum.
            logSaveDaysNumericUpDown.Value = Math.Max(logSaveDaysNumericUpDown.Minimum, Math.Min(logSaveDaysNumericUpDown.Maximum, _config.LogStoringDays));
            // A null name is treated like the empty one, meaning the system language. A name not
            // in the list, such as "de-DE", gives -1.
            var index = Array.IndexOf(Languages, _config.CultureInfoName ?? string.Empty);
            // An unknown name falls back to index 0, the system language.
            languageComboBox.SelectedIndex = index < 0 ? 0 : index;
        }

        /// <summary>
        /// The language takes effect at the next start.
        /// </summary>
        public void UpdateSettings(IOptions options)
        {
            // Each value is read from the controls through the getters above, so Config receives
            // exactly what the page shows.
            _config.CheckUpdatesAfterStart = CheckForUpdates;
            _config.EnableLog = UseLogging;
            _config.DeleteOldLog = DeleteLog;
            _config.LogStoringDays = LogAliveTime;
            // With no selection the index is -1; Math.Max turns it into 0, so the empty
            // system-language name is saved.
            _config.CultureInfoName = Languages[Math.Max(0, languageComboBox.SelectedIndex)];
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
                // Always true, so a caller that saves only changed pages will still call
                // UpdateSettings on this one.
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
            this.themesRadGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.themesRadDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.groupBox8 = new Telerik.WinControls.UI.RadGroupBox();
            this.languageLabel = new Telerik.WinControls.UI.RadLabel();
            this.languageComboBox = new Telerik.WinControls.UI.RadDropDownList();
            this.checkUpdatesAfterStartCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.enableLogCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.deleteLogsCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.label14 = new Telerik.WinControls.UI.RadLabel();
            this.logSaveDaysNumericUpDown = new Telerik.WinControls.UI.RadSpinEditor();
            this.themesRadGroupBox.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // themesRadGroupBox
            // 
            this.themesRadGroupBox.Controls.Add(this.radLabel1);
            this.themesRadGroupBox.Controls.Add(this.themesRadDropDownList);
            this.themesRadGroupBox.HeaderText = "Оформление";
            this.themesRadGroupBox.Location = new System.Drawing.Point(3, 3);
            this.themesRadGroupBox.Name = "themesRadGroupBox";
            this.themesRadGroupBox.Size = new System.Drawing.Size(330, 55);
            this.themesRadGroupBox.TabIndex = 0;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(10, 23);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(90, 18);
            this.radLabel1.Text = "Тема:";
            // 
            // themesRadDropDownList
            // 
            this.themesRadDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.themesRadDropDownList.Location = new System.Drawing.Point(110, 22);
            this.themesRadDropDownList.Name = "themesRadDropDownList";
            this.themesRadDropDownList.Size = new System.Drawing.Size(200, 20);
            this.themesRadDropDownList.TabIndex = 1;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.languageLabel);
            this.groupBox8.Controls.Add(this.languageComboBox);
            this.groupBox8.Controls.Add(this.checkUpdatesAfterStartCheckBox);
            this.groupBox8.Controls.Add(this.enableLogCheckBox);
            this.groupBox8.Controls.Add(this.deleteLogsCheckBox);
            this.groupBox8.Controls.Add(this.label14);
            this.groupBox8.Controls.Add(this.logSaveDaysNumericUpDown);
            this.groupBox8.HeaderText = "Общие";
            this.groupBox8.Location = new System.Drawing.Point(3, 64);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(330, 160);
            this.groupBox8.TabIndex = 1;
            // 
            // languageLabel
            // 
            this.languageLabel.Location = new System.Drawing.Point(10, 23);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(90, 18);
            this.languageLabel.Text = "Язык:";
            // 
            // languageComboBox
            // 
            this.languageComboBox.DisplayMember = "NativeName";
            this.languageComboBox.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.languageComboBox.Location = new System.Drawing.Point(110, 22);
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(200, 20);
            this.languageComboBox.TabIndex = 0;
            // 
            // checkUpdatesAfterStartCheckBox
            // 
            this.checkUpdatesAfterStartCheckBox.Location = new System.Drawing.Point(10, 52);
            this.checkUpdatesAfterStartCheckBox.Name = "checkUpdatesAfterStartCheckBox";
            this.checkUpdatesAfterStartCheckBox.Size = new System.Drawing.Size(300, 18);
            this.checkUpdatesAfterStartCheckBox.TabIndex = 1;
            this.checkUpdatesAfterStartCheckBox.Text = "Проверять обновления после запуска";
            // 
            // enableLogCheckBox
            // 
            this.enableLogCheckBox.Location = new System.Drawing.Point(10, 78);
            this.enableLogCheckBox.Name = "enableLogCheckBox";
            this.enableLogCheckBox.Size = new System.Drawing.Size(300, 18);
            this.enableLogCheckBox.TabIndex = 2;
            this.enableLogCheckBox.Text = "Вести журнал";
            // 
            // deleteLogsCheckBox
            // 
            this.deleteLogsCheckBox.Location = new System.Drawing.Point(10, 104);
            this.deleteLogsCheckBox.Name = "deleteLogsCheckBox";
            this.deleteLogsCheckBox.Size = new System.Drawing.Size(300, 18);
            this.deleteLogsCheckBox.TabIndex = 3;
            this.deleteLogsCheckBox.Text = "Удалять старые журналы";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 130);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(160, 18);
            this.label14.Text = "Хранить журналы, дней:";
            // 
            // logSaveDaysNumericUpDown
            // 
            this.logSaveDaysNumericUpDown.Location = new System.Drawing.Point(180, 129);
            this.logSaveDaysNumericUpDown.Maximum = new decimal(3650);
            this.logSaveDaysNumericUpDown.Name = "logSaveDaysNumericUpDown";
            this.logSaveDaysNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.logSaveDaysNumericUpDown.TabIndex = 4;
            // 
            // GeneralOptionsView
            // 
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.themesRadGroupBox);
            this.Name = "GeneralOptionsView";
            this.Size = new System.Drawing.Size(340, 230);
            this.themesRadGroupBox.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadGroupBox themesRadGroupBox;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadDropDownList themesRadDropDownList;
        private Telerik.WinControls.UI.RadGroupBox groupBox8;
        /// <summary>
        /// Its items are CultureInfo objects in the same order as Languages.
        /// </summary>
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
