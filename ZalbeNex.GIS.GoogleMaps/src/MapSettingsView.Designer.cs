namespace ZalbeNex.GIS.GoogleMaps
{
    partial class MapSettingsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapSettingsView));
            this.cacheLocationCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.googleMapsConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cacheDirectoryTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.accessModeComboBox = new Telerik.WinControls.UI.RadComboBox();
            this.cachingModeLabel = new Telerik.WinControls.UI.RadLabel();
            this.rememberPositionCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.openMapButton = new Telerik.WinControls.UI.RadButton();
            this.termsUseMapLabel = new Telerik.WinControls.UI.RadLabel();
            this.mapsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.testDatabaseConnectionTextBox = new Telerik.WinControls.UI.RadButton();
            this.connStrLabel = new Telerik.WinControls.UI.RadLabel();
            this.connStrTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.changeConnStrButton = new Telerik.WinControls.UI.RadButton();
            this.useGmapSecondaryCacheCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.mapsListPage = new System.Windows.Forms.TabPage();
            this.proxySettingsPage = new System.Windows.Forms.TabPage();
            this.networkSettingsView = new ZalbeNex.Core.Views.NetworkSettingsView();
            this.useNetworkSettings = new Telerik.WinControls.UI.RadCheckBox();
            this.termsUseMapTextBox = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.cacheLocationCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.googleMapsConfigBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cacheDirectoryTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessModeComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cachingModeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rememberPositionCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openMapButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.termsUseMapLabel)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.testDatabaseConnectionTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connStrLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connStrTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeConnStrButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useGmapSecondaryCacheCheckBox)).BeginInit();
            this.mapsListPage.SuspendLayout();
            this.proxySettingsPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useNetworkSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.termsUseMapTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // cacheLocationCheckBox
            // 
            resources.ApplyResources(this.cacheLocationCheckBox, "cacheLocationCheckBox");
            this.cacheLocationCheckBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cacheLocationCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.googleMapsConfigBindingSource, "UseCustomCacheLocation", true));
            this.cacheLocationCheckBox.Name = "cacheLocationCheckBox";
            this.cacheLocationCheckBox.RootElement.AccessibleDescription = resources.GetString("cacheLocationCheckBox.RootElement.AccessibleDescription");
            this.cacheLocationCheckBox.RootElement.AccessibleName = resources.GetString("cacheLocationCheckBox.RootElement.AccessibleName");
            this.cacheLocationCheckBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("cacheLocationCheckBox.RootElement.Alignment")));
            this.cacheLocationCheckBox.RootElement.AngleTransform = ((float)(resources.GetObject("cacheLocationCheckBox.RootElement.AngleTransform")));
            this.cacheLocationCheckBox.RootElement.ControlBounds = new System.Drawing.Rectangle(17, 84, 232, 18);
            this.cacheLocationCheckBox.RootElement.FlipText = ((bool)(resources.GetObject("cacheLocationCheckBox.RootElement.FlipText")));
            this.cacheLocationCheckBox.RootElement.KeyTip = resources.GetString("cacheLocationCheckBox.RootElement.KeyTip");
            this.cacheLocationCheckBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("cacheLocationCheckBox.RootElement.Margin")));
            this.cacheLocationCheckBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("cacheLocationCheckBox.RootElement.Padding")));
            this.cacheLocationCheckBox.RootElement.StretchHorizontally = true;
            this.cacheLocationCheckBox.RootElement.StretchVertically = true;
            this.cacheLocationCheckBox.RootElement.Text = resources.GetString("cacheLocationCheckBox.RootElement.Text");
            this.cacheLocationCheckBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("cacheLocationCheckBox.RootElement.TextOrientation")));
            this.cacheLocationCheckBox.RootElement.ToolTipText = resources.GetString("cacheLocationCheckBox.RootElement.ToolTipText");
            this.cacheLocationCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.cacheLocationCheckBox_ToggleStateChanged);
            // 
            // cacheDirectoryTextBox
            // 
            resources.ApplyResources(this.cacheDirectoryTextBox, "cacheDirectoryTextBox");
            this.cacheDirectoryTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cacheDirectoryTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.googleMapsConfigBindingSource, "CacheLocation", true));
            this.cacheDirectoryTextBox.Name = "cacheDirectoryTextBox";
            this.cacheDirectoryTextBox.ReadOnly = true;
            this.cacheDirectoryTextBox.RootElement.AccessibleDescription = resources.GetString("cacheDirectoryTextBox.RootElement.AccessibleDescription");
            this.cacheDirectoryTextBox.RootElement.AccessibleName = resources.GetString("cacheDirectoryTextBox.RootElement.AccessibleName");
            this.cacheDirectoryTextBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("cacheDirectoryTextBox.RootElement.Alignment")));
            this.cacheDirectoryTextBox.RootElement.AngleTransform = ((float)(resources.GetObject("cacheDirectoryTextBox.RootElement.AngleTransform")));
            this.cacheDirectoryTextBox.RootElement.ControlBounds = new System.Drawing.Rectangle(17, 106, 251, 20);
            this.cacheDirectoryTextBox.RootElement.FlipText = ((bool)(resources.GetObject("cacheDirectoryTextBox.RootElement.FlipText")));
            this.cacheDirectoryTextBox.RootElement.KeyTip = resources.GetString("cacheDirectoryTextBox.RootElement.KeyTip");
            this.cacheDirectoryTextBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("cacheDirectoryTextBox.RootElement.Margin")));
            this.cacheDirectoryTextBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("cacheDirectoryTextBox.RootElement.Padding")));
            this.cacheDirectoryTextBox.RootElement.StretchVertically = true;
            this.cacheDirectoryTextBox.RootElement.Text = resources.GetString("cacheDirectoryTextBox.RootElement.Text");
            this.cacheDirectoryTextBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("cacheDirectoryTextBox.RootElement.TextOrientation")));
            this.cacheDirectoryTextBox.RootElement.ToolTipText = resources.GetString("cacheDirectoryTextBox.RootElement.ToolTipText");
            this.cacheDirectoryTextBox.TabStop = false;
            // 
            // accessModeComboBox
            // 
            resources.ApplyResources(this.accessModeComboBox, "accessModeComboBox");
            this.accessModeComboBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.accessModeComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.googleMapsConfigBindingSource, "AccessMode", true));
            this.accessModeComboBox.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.accessModeComboBox.DropDownWidth = 161;
            this.accessModeComboBox.Name = "accessModeComboBox";
            this.accessModeComboBox.RootElement.AccessibleDescription = resources.GetString("accessModeComboBox.RootElement.AccessibleDescription");
            this.accessModeComboBox.RootElement.AccessibleName = resources.GetString("accessModeComboBox.RootElement.AccessibleName");
            this.accessModeComboBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("accessModeComboBox.RootElement.Alignment")));
            this.accessModeComboBox.RootElement.AngleTransform = ((float)(resources.GetObject("accessModeComboBox.RootElement.AngleTransform")));
            this.accessModeComboBox.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.accessModeComboBox.RootElement.ControlBounds = new System.Drawing.Rectangle(17, 54, 149, 20);
            this.accessModeComboBox.RootElement.FlipText = ((bool)(resources.GetObject("accessModeComboBox.RootElement.FlipText")));
            this.accessModeComboBox.RootElement.KeyTip = resources.GetString("accessModeComboBox.RootElement.KeyTip");
            this.accessModeComboBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("accessModeComboBox.RootElement.Margin")));
            this.accessModeComboBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("accessModeComboBox.RootElement.Padding")));
            this.accessModeComboBox.RootElement.StretchVertically = true;
            this.accessModeComboBox.RootElement.Text = resources.GetString("accessModeComboBox.RootElement.Text");
            this.accessModeComboBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("accessModeComboBox.RootElement.TextOrientation")));
            this.accessModeComboBox.RootElement.ToolTipText = resources.GetString("accessModeComboBox.RootElement.ToolTipText");
            this.accessModeComboBox.TabStop = false;
            // 
            // cachingModeLabel
            // 
            resources.ApplyResources(this.cachingModeLabel, "cachingModeLabel");
            this.cachingModeLabel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cachingModeLabel.Name = "cachingModeLabel";
            this.cachingModeLabel.RootElement.AccessibleDescription = resources.GetString("cachingModeLabel.RootElement.AccessibleDescription");
            this.cachingModeLabel.RootElement.AccessibleName = resources.GetString("cachingModeLabel.RootElement.AccessibleName");
            this.cachingModeLabel.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("cachingModeLabel.RootElement.Alignment")));
            this.cachingModeLabel.RootElement.AngleTransform = ((float)(resources.GetObject("cachingModeLabel.RootElement.AngleTransform")));
            this.cachingModeLabel.RootElement.FlipText = ((bool)(resources.GetObject("cachingModeLabel.RootElement.FlipText")));
            this.cachingModeLabel.RootElement.KeyTip = resources.GetString("cachingModeLabel.RootElement.KeyTip");
            this.cachingModeLabel.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("cachingModeLabel.RootElement.Margin")));
            this.cachingModeLabel.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("cachingModeLabel.RootElement.Padding")));
            this.cachingModeLabel.RootElement.Text = resources.GetString("cachingModeLabel.RootElement.Text");
            this.cachingModeLabel.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("cachingModeLabel.RootElement.TextOrientation")));
            this.cachingModeLabel.RootElement.ToolTipText = resources.GetString("cachingModeLabel.RootElement.ToolTipText");
            // 
            // rememberPositionCheckBox
            // 
            resources.ApplyResources(this.rememberPositionCheckBox, "rememberPositionCheckBox");
            this.rememberPositionCheckBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rememberPositionCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.googleMapsConfigBindingSource, "IsRememberLastState", true));
            this.rememberPositionCheckBox.Name = "rememberPositionCheckBox";
            this.rememberPositionCheckBox.RootElement.AccessibleDescription = resources.GetString("rememberPositionCheckBox.RootElement.AccessibleDescription");
            this.rememberPositionCheckBox.RootElement.AccessibleName = resources.GetString("rememberPositionCheckBox.RootElement.AccessibleName");
            this.rememberPositionCheckBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("rememberPositionCheckBox.RootElement.Alignment")));
            this.rememberPositionCheckBox.RootElement.AngleTransform = ((float)(resources.GetObject("rememberPositionCheckBox.RootElement.AngleTransform")));
            this.rememberPositionCheckBox.RootElement.ControlBounds = new System.Drawing.Rectangle(17, 6, 289, 18);
            this.rememberPositionCheckBox.RootElement.FlipText = ((bool)(resources.GetObject("rememberPositionCheckBox.RootElement.FlipText")));
            this.rememberPositionCheckBox.RootElement.KeyTip = resources.GetString("rememberPositionCheckBox.RootElement.KeyTip");
            this.rememberPositionCheckBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("rememberPositionCheckBox.RootElement.Margin")));
            this.rememberPositionCheckBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("rememberPositionCheckBox.RootElement.Padding")));
            this.rememberPositionCheckBox.RootElement.StretchHorizontally = true;
            this.rememberPositionCheckBox.RootElement.StretchVertically = true;
            this.rememberPositionCheckBox.RootElement.Text = resources.GetString("rememberPositionCheckBox.RootElement.Text");
            this.rememberPositionCheckBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("rememberPositionCheckBox.RootElement.TextOrientation")));
            this.rememberPositionCheckBox.RootElement.ToolTipText = resources.GetString("rememberPositionCheckBox.RootElement.ToolTipText");
            // 
            // openMapButton
            // 
            resources.ApplyResources(this.openMapButton, "openMapButton");
            this.openMapButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.openMapButton.Name = "openMapButton";
            this.openMapButton.RootElement.AccessibleDescription = resources.GetString("openMapButton.RootElement.AccessibleDescription");
            this.openMapButton.RootElement.AccessibleName = resources.GetString("openMapButton.RootElement.AccessibleName");
            this.openMapButton.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("openMapButton.RootElement.Alignment")));
            this.openMapButton.RootElement.AngleTransform = ((float)(resources.GetObject("openMapButton.RootElement.AngleTransform")));
            this.openMapButton.RootElement.ControlBounds = new System.Drawing.Rectangle(274, 102, 106, 27);
            this.openMapButton.RootElement.FlipText = ((bool)(resources.GetObject("openMapButton.RootElement.FlipText")));
            this.openMapButton.RootElement.KeyTip = resources.GetString("openMapButton.RootElement.KeyTip");
            this.openMapButton.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("openMapButton.RootElement.Margin")));
            this.openMapButton.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("openMapButton.RootElement.Padding")));
            this.openMapButton.RootElement.Text = resources.GetString("openMapButton.RootElement.Text");
            this.openMapButton.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("openMapButton.RootElement.TextOrientation")));
            this.openMapButton.RootElement.ToolTipText = resources.GetString("openMapButton.RootElement.ToolTipText");
            this.openMapButton.Click += new System.EventHandler(this.SelectDirButtonClick);
            // 
            // termsUseMapLabel
            // 
            resources.ApplyResources(this.termsUseMapLabel, "termsUseMapLabel");
            this.termsUseMapLabel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.termsUseMapLabel.Name = "termsUseMapLabel";
            this.termsUseMapLabel.RootElement.AccessibleDescription = resources.GetString("termsUseMapLabel.RootElement.AccessibleDescription");
            this.termsUseMapLabel.RootElement.AccessibleName = resources.GetString("termsUseMapLabel.RootElement.AccessibleName");
            this.termsUseMapLabel.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("termsUseMapLabel.RootElement.Alignment")));
            this.termsUseMapLabel.RootElement.AngleTransform = ((float)(resources.GetObject("termsUseMapLabel.RootElement.AngleTransform")));
            this.termsUseMapLabel.RootElement.FlipText = ((bool)(resources.GetObject("termsUseMapLabel.RootElement.FlipText")));
            this.termsUseMapLabel.RootElement.KeyTip = resources.GetString("termsUseMapLabel.RootElement.KeyTip");
            this.termsUseMapLabel.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("termsUseMapLabel.RootElement.Margin")));
            this.termsUseMapLabel.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("termsUseMapLabel.RootElement.Padding")));
            this.termsUseMapLabel.RootElement.Text = resources.GetString("termsUseMapLabel.RootElement.Text");
            this.termsUseMapLabel.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("termsUseMapLabel.RootElement.TextOrientation")));
            this.termsUseMapLabel.RootElement.ToolTipText = resources.GetString("termsUseMapLabel.RootElement.ToolTipText");
            // 
            // mapsCheckedListBox
            // 
            resources.ApplyResources(this.mapsCheckedListBox, "mapsCheckedListBox");
            this.mapsCheckedListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mapsCheckedListBox.FormattingEnabled = true;
            this.mapsCheckedListBox.Name = "mapsCheckedListBox";
            this.mapsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.MapsCheckedListBoxItemCheck);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.mapsListPage);
            this.tabControl.Controls.Add(this.proxySettingsPage);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.testDatabaseConnectionTextBox);
            this.tabPage1.Controls.Add(this.connStrLabel);
            this.tabPage1.Controls.Add(this.connStrTextBox);
            this.tabPage1.Controls.Add(this.changeConnStrButton);
            this.tabPage1.Controls.Add(this.useGmapSecondaryCacheCheckBox);
            this.tabPage1.Controls.Add(this.rememberPositionCheckBox);
            this.tabPage1.Controls.Add(this.cacheLocationCheckBox);
            this.tabPage1.Controls.Add(this.openMapButton);
            this.tabPage1.Controls.Add(this.cacheDirectoryTextBox);
            this.tabPage1.Controls.Add(this.accessModeComboBox);
            this.tabPage1.Controls.Add(this.cachingModeLabel);
            this.tabPage1.Name = "tabPage1";
            // 
            // testDatabaseConnectionTextBox
            // 
            resources.ApplyResources(this.testDatabaseConnectionTextBox, "testDatabaseConnectionTextBox");
            this.testDatabaseConnectionTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.testDatabaseConnectionTextBox.Name = "testDatabaseConnectionTextBox";
            this.testDatabaseConnectionTextBox.RootElement.AccessibleDescription = resources.GetString("testDatabaseConnectionTextBox.RootElement.AccessibleDescription");
            this.testDatabaseConnectionTextBox.RootElement.AccessibleName = resources.GetString("testDatabaseConnectionTextBox.RootElement.AccessibleName");
            this.testDatabaseConnectionTextBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("testDatabaseConnectionTextBox.RootElement.Alignment")));
            this.testDatabaseConnectionTextBox.RootElement.AngleTransform = ((float)(resources.GetObject("testDatabaseConnectionTextBox.RootElement.AngleTransform")));
            this.testDatabaseConnectionTextBox.RootElement.ControlBounds = new System.Drawing.Rectangle(272, 216, 109, 23);
            this.testDatabaseConnectionTextBox.RootElement.FlipText = ((bool)(resources.GetObject("testDatabaseConnectionTextBox.RootElement.FlipText")));
            this.testDatabaseConnectionTextBox.RootElement.KeyTip = resources.GetString("testDatabaseConnectionTextBox.RootElement.KeyTip");
            this.testDatabaseConnectionTextBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("testDatabaseConnectionTextBox.RootElement.Margin")));
            this.testDatabaseConnectionTextBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("testDatabaseConnectionTextBox.RootElement.Padding")));
            this.testDatabaseConnectionTextBox.RootElement.Text = resources.GetString("testDatabaseConnectionTextBox.RootElement.Text");
            this.testDatabaseConnectionTextBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("testDatabaseConnectionTextBox.RootElement.TextOrientation")));
            this.testDatabaseConnectionTextBox.RootElement.ToolTipText = resources.GetString("testDatabaseConnectionTextBox.RootElement.ToolTipText");
            this.testDatabaseConnectionTextBox.Click += new System.EventHandler(this.testDatabaseConnectionTextBox_Click);
            // 
            // connStrLabel
            // 
            resources.ApplyResources(this.connStrLabel, "connStrLabel");
            this.connStrLabel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.connStrLabel.Name = "connStrLabel";
            this.connStrLabel.RootElement.AccessibleDescription = resources.GetString("connStrLabel.RootElement.AccessibleDescription");
            this.connStrLabel.RootElement.AccessibleName = resources.GetString("connStrLabel.RootElement.AccessibleName");
            this.connStrLabel.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("connStrLabel.RootElement.Alignment")));
            this.connStrLabel.RootElement.AngleTransform = ((float)(resources.GetObject("connStrLabel.RootElement.AngleTransform")));
            this.connStrLabel.RootElement.Enabled = false;
            this.connStrLabel.RootElement.FlipText = ((bool)(resources.GetObject("connStrLabel.RootElement.FlipText")));
            this.connStrLabel.RootElement.KeyTip = resources.GetString("connStrLabel.RootElement.KeyTip");
            this.connStrLabel.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("connStrLabel.RootElement.Margin")));
            this.connStrLabel.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("connStrLabel.RootElement.Padding")));
            this.connStrLabel.RootElement.Text = resources.GetString("connStrLabel.RootElement.Text");
            this.connStrLabel.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("connStrLabel.RootElement.TextOrientation")));
            this.connStrLabel.RootElement.ToolTipText = resources.GetString("connStrLabel.RootElement.ToolTipText");
            // 
            // connStrTextBox
            // 
            resources.ApplyResources(this.connStrTextBox, "connStrTextBox");
            this.connStrTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.connStrTextBox.Name = "connStrTextBox";
            this.connStrTextBox.RootElement.AccessibleDescription = resources.GetString("connStrTextBox.RootElement.AccessibleDescription");
            this.connStrTextBox.RootElement.AccessibleName = resources.GetString("connStrTextBox.RootElement.AccessibleName");
            this.connStrTextBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("connStrTextBox.RootElement.Alignment")));
            this.connStrTextBox.RootElement.AngleTransform = ((float)(resources.GetObject("connStrTextBox.RootElement.AngleTransform")));
            this.connStrTextBox.RootElement.ControlBounds = new System.Drawing.Rectangle(18, 185, 248, 20);
            this.connStrTextBox.RootElement.Enabled = false;
            this.connStrTextBox.RootElement.FlipText = ((bool)(resources.GetObject("connStrTextBox.RootElement.FlipText")));
            this.connStrTextBox.RootElement.KeyTip = resources.GetString("connStrTextBox.RootElement.KeyTip");
            this.connStrTextBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("connStrTextBox.RootElement.Margin")));
            this.connStrTextBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("connStrTextBox.RootElement.Padding")));
            this.connStrTextBox.RootElement.StretchVertically = true;
            this.connStrTextBox.RootElement.Text = resources.GetString("connStrTextBox.RootElement.Text");
            this.connStrTextBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("connStrTextBox.RootElement.TextOrientation")));
            this.connStrTextBox.RootElement.ToolTipText = resources.GetString("connStrTextBox.RootElement.ToolTipText");
            this.connStrTextBox.TabStop = false;
            this.connStrTextBox.TextChanged += new System.EventHandler(this.connStrTextBox_TextChanged);
            // 
            // changeConnStrButton
            // 
            resources.ApplyResources(this.changeConnStrButton, "changeConnStrButton");
            this.changeConnStrButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.changeConnStrButton.Name = "changeConnStrButton";
            this.changeConnStrButton.RootElement.AccessibleDescription = resources.GetString("changeConnStrButton.RootElement.AccessibleDescription");
            this.changeConnStrButton.RootElement.AccessibleName = resources.GetString("changeConnStrButton.RootElement.AccessibleName");
            this.changeConnStrButton.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("changeConnStrButton.RootElement.Alignment")));
            this.changeConnStrButton.RootElement.AngleTransform = ((float)(resources.GetObject("changeConnStrButton.RootElement.AngleTransform")));
            this.changeConnStrButton.RootElement.ControlBounds = new System.Drawing.Rectangle(271, 183, 110, 23);
            this.changeConnStrButton.RootElement.Enabled = false;
            this.changeConnStrButton.RootElement.FlipText = ((bool)(resources.GetObject("changeConnStrButton.RootElement.FlipText")));
            this.changeConnStrButton.RootElement.KeyTip = resources.GetString("changeConnStrButton.RootElement.KeyTip");
            this.changeConnStrButton.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("changeConnStrButton.RootElement.Margin")));
            this.changeConnStrButton.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("changeConnStrButton.RootElement.Padding")));
            this.changeConnStrButton.RootElement.Text = resources.GetString("changeConnStrButton.RootElement.Text");
            this.changeConnStrButton.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("changeConnStrButton.RootElement.TextOrientation")));
            this.changeConnStrButton.RootElement.ToolTipText = resources.GetString("changeConnStrButton.RootElement.ToolTipText");
            this.changeConnStrButton.Click += new System.EventHandler(this.changeConnStrButton_Click);
            // 
            // useGmapSecondaryCacheCheckBox
            // 
            resources.ApplyResources(this.useGmapSecondaryCacheCheckBox, "useGmapSecondaryCacheCheckBox");
            this.useGmapSecondaryCacheCheckBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.useGmapSecondaryCacheCheckBox.Name = "useGmapSecondaryCacheCheckBox";
            this.useGmapSecondaryCacheCheckBox.RootElement.AccessibleDescription = resources.GetString("useGmapSecondaryCacheCheckBox.RootElement.AccessibleDescription");
            this.useGmapSecondaryCacheCheckBox.RootElement.AccessibleName = resources.GetString("useGmapSecondaryCacheCheckBox.RootElement.AccessibleName");
            this.useGmapSecondaryCacheCheckBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("useGmapSecondaryCacheCheckBox.RootElement.Alignment")));
            this.useGmapSecondaryCacheCheckBox.RootElement.AngleTransform = ((float)(resources.GetObject("useGmapSecondaryCacheCheckBox.RootElement.AngleTransform")));
            this.useGmapSecondaryCacheCheckBox.RootElement.ControlBounds = new System.Drawing.Rectangle(17, 142, 305, 18);
            this.useGmapSecondaryCacheCheckBox.RootElement.FlipText = ((bool)(resources.GetObject("useGmapSecondaryCacheCheckBox.RootElement.FlipText")));
            this.useGmapSecondaryCacheCheckBox.RootElement.KeyTip = resources.GetString("useGmapSecondaryCacheCheckBox.RootElement.KeyTip");
            this.useGmapSecondaryCacheCheckBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("useGmapSecondaryCacheCheckBox.RootElement.Margin")));
            this.useGmapSecondaryCacheCheckBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("useGmapSecondaryCacheCheckBox.RootElement.Padding")));
            this.useGmapSecondaryCacheCheckBox.RootElement.StretchHorizontally = true;
            this.useGmapSecondaryCacheCheckBox.RootElement.StretchVertically = true;
            this.useGmapSecondaryCacheCheckBox.RootElement.Text = resources.GetString("useGmapSecondaryCacheCheckBox.RootElement.Text");
            this.useGmapSecondaryCacheCheckBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("useGmapSecondaryCacheCheckBox.RootElement.TextOrientation")));
            this.useGmapSecondaryCacheCheckBox.RootElement.ToolTipText = resources.GetString("useGmapSecondaryCacheCheckBox.RootElement.ToolTipText");
            this.useGmapSecondaryCacheCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.useGmapSecondaryCacheCheckBox_ToggleStateChanged);
            // 
            // mapsListPage
            // 
            resources.ApplyResources(this.mapsListPage, "mapsListPage");
            this.mapsListPage.Controls.Add(this.mapsCheckedListBox);
            this.mapsListPage.Name = "mapsListPage";
            this.mapsListPage.UseVisualStyleBackColor = true;
            // 
            // proxySettingsPage
            // 
            resources.ApplyResources(this.proxySettingsPage, "proxySettingsPage");
            this.proxySettingsPage.BackColor = System.Drawing.SystemColors.Control;
            this.proxySettingsPage.Controls.Add(this.networkSettingsView);
            this.proxySettingsPage.Controls.Add(this.useNetworkSettings);
            this.proxySettingsPage.Name = "proxySettingsPage";
            // 
            // networkSettingsView
            // 
            resources.ApplyResources(this.networkSettingsView, "networkSettingsView");
            this.networkSettingsView.BackColor = System.Drawing.Color.Transparent;
            this.networkSettingsView.Name = "networkSettingsView";
            // 
            // useNetworkSettings
            // 
            resources.ApplyResources(this.useNetworkSettings, "useNetworkSettings");
            this.useNetworkSettings.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.useNetworkSettings.Name = "useNetworkSettings";
            this.useNetworkSettings.RootElement.AccessibleDescription = resources.GetString("useNetworkSettings.RootElement.AccessibleDescription");
            this.useNetworkSettings.RootElement.AccessibleName = resources.GetString("useNetworkSettings.RootElement.AccessibleName");
            this.useNetworkSettings.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("useNetworkSettings.RootElement.Alignment")));
            this.useNetworkSettings.RootElement.AngleTransform = ((float)(resources.GetObject("useNetworkSettings.RootElement.AngleTransform")));
            this.useNetworkSettings.RootElement.ControlBounds = new System.Drawing.Rectangle(15, 10, 175, 18);
            this.useNetworkSettings.RootElement.FlipText = ((bool)(resources.GetObject("useNetworkSettings.RootElement.FlipText")));
            this.useNetworkSettings.RootElement.KeyTip = resources.GetString("useNetworkSettings.RootElement.KeyTip");
            this.useNetworkSettings.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("useNetworkSettings.RootElement.Margin")));
            this.useNetworkSettings.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("useNetworkSettings.RootElement.Padding")));
            this.useNetworkSettings.RootElement.StretchHorizontally = true;
            this.useNetworkSettings.RootElement.StretchVertically = true;
            this.useNetworkSettings.RootElement.Text = resources.GetString("useNetworkSettings.RootElement.Text");
            this.useNetworkSettings.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("useNetworkSettings.RootElement.TextOrientation")));
            this.useNetworkSettings.RootElement.ToolTipText = resources.GetString("useNetworkSettings.RootElement.ToolTipText");
            // 
            // termsUseMapTextBox
            // 
            resources.ApplyResources(this.termsUseMapTextBox, "termsUseMapTextBox");
            this.termsUseMapTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.termsUseMapTextBox.Multiline = true;
            this.termsUseMapTextBox.Name = "termsUseMapTextBox";
            this.termsUseMapTextBox.ReadOnly = true;
            this.termsUseMapTextBox.RootElement.AccessibleDescription = resources.GetString("termsUseMapTextBox.RootElement.AccessibleDescription");
            this.termsUseMapTextBox.RootElement.AccessibleName = resources.GetString("termsUseMapTextBox.RootElement.AccessibleName");
            this.termsUseMapTextBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("termsUseMapTextBox.RootElement.Alignment")));
            this.termsUseMapTextBox.RootElement.AngleTransform = ((float)(resources.GetObject("termsUseMapTextBox.RootElement.AngleTransform")));
            this.termsUseMapTextBox.RootElement.ControlBounds = new System.Drawing.Rectangle(8, 28, 387, 66);
            this.termsUseMapTextBox.RootElement.FlipText = ((bool)(resources.GetObject("termsUseMapTextBox.RootElement.FlipText")));
            this.termsUseMapTextBox.RootElement.KeyTip = resources.GetString("termsUseMapTextBox.RootElement.KeyTip");
            this.termsUseMapTextBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("termsUseMapTextBox.RootElement.Margin")));
            this.termsUseMapTextBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("termsUseMapTextBox.RootElement.Padding")));
            this.termsUseMapTextBox.RootElement.StretchVertically = true;
            this.termsUseMapTextBox.RootElement.Text = resources.GetString("termsUseMapTextBox.RootElement.Text");
            this.termsUseMapTextBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("termsUseMapTextBox.RootElement.TextOrientation")));
            this.termsUseMapTextBox.RootElement.ToolTipText = resources.GetString("termsUseMapTextBox.RootElement.ToolTipText");
            this.termsUseMapTextBox.TabStop = false;
            // 
            // MapSettingsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.termsUseMapTextBox);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.termsUseMapLabel);
            this.Name = "MapSettingsView";
            ((System.ComponentModel.ISupportInitialize)(this.cacheLocationCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.googleMapsConfigBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cacheDirectoryTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessModeComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cachingModeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rememberPositionCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openMapButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.termsUseMapLabel)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.testDatabaseConnectionTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connStrLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connStrTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeConnStrButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useGmapSecondaryCacheCheckBox)).EndInit();
            this.mapsListPage.ResumeLayout(false);
            this.proxySettingsPage.ResumeLayout(false);
            this.proxySettingsPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useNetworkSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.termsUseMapTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadCheckBox cacheLocationCheckBox;
        private System.Windows.Forms.BindingSource googleMapsConfigBindingSource;
        private Telerik.WinControls.UI.RadTextBox cacheDirectoryTextBox;
        private Telerik.WinControls.UI.RadComboBox accessModeComboBox;
        private Telerik.WinControls.UI.RadLabel cachingModeLabel;
        private Telerik.WinControls.UI.RadCheckBox rememberPositionCheckBox;
        private Telerik.WinControls.UI.RadButton openMapButton;
        private Telerik.WinControls.UI.RadLabel termsUseMapLabel;
        private System.Windows.Forms.CheckedListBox mapsCheckedListBox;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage mapsListPage;
        private System.Windows.Forms.TabPage proxySettingsPage;
        private ZalbeNex.Core.Views.NetworkSettingsView networkSettingsView;
        private System.Windows.Forms.TabPage tabPage1;
        private Telerik.WinControls.UI.RadTextBox termsUseMapTextBox;
        private Telerik.WinControls.UI.RadLabel connStrLabel;
        private Telerik.WinControls.UI.RadTextBox connStrTextBox;
        private Telerik.WinControls.UI.RadButton changeConnStrButton;
        private Telerik.WinControls.UI.RadCheckBox useGmapSecondaryCacheCheckBox;
        private Telerik.WinControls.UI.RadButton testDatabaseConnectionTextBox;
        private Telerik.WinControls.UI.RadCheckBox useNetworkSettings;
    }
}
