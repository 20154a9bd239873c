namespace ZalbeNex.GIS.Resident
{
    partial class MapSettingsView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbServerSettings = new Telerik.WinControls.UI.RadGroupBox();
            this.txtBoxHost = new Telerik.WinControls.UI.RadTextBox();
            this.residentMapsConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gbProxyServer = new Telerik.WinControls.UI.RadGroupBox();
            this.txtBoxRpoxyPort = new Telerik.WinControls.UI.RadTextBox();
            this.txtBoxProxyServer = new Telerik.WinControls.UI.RadTextBox();
            this.lblProxyPort = new Telerik.WinControls.UI.RadLabel();
            this.lblProxyServer = new Telerik.WinControls.UI.RadLabel();
            this.txtBoxPort = new Telerik.WinControls.UI.RadTextBox();
            this.dropDownListMode = new Telerik.WinControls.UI.RadDropDownList();
            this.lblPort = new Telerik.WinControls.UI.RadLabel();
            this.lblHost = new Telerik.WinControls.UI.RadLabel();
            this.lblMode = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gbServerSettings)).BeginInit();
            this.gbServerSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.residentMapsConfigBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbProxyServer)).BeginInit();
            this.gbProxyServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxRpoxyPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxProxyServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProxyPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProxyServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMode)).BeginInit();
            this.SuspendLayout();
            // 
            // gbServerSettings
            // 
            this.gbServerSettings.BackColor = System.Drawing.SystemColors.Control;
            this.gbServerSettings.Controls.Add(this.txtBoxHost);
            this.gbServerSettings.Controls.Add(this.gbProxyServer);
            this.gbServerSettings.Controls.Add(this.txtBoxPort);
            this.gbServerSettings.Controls.Add(this.dropDownListMode);
            this.gbServerSettings.Controls.Add(this.lblPort);
            this.gbServerSettings.Controls.Add(this.lblHost);
            this.gbServerSettings.Controls.Add(this.lblMode);
            this.gbServerSettings.FooterImageIndex = -1;
            this.gbServerSettings.FooterImageKey = "";
            this.gbServerSettings.HeaderImageIndex = -1;
            this.gbServerSettings.HeaderImageKey = "";
            this.gbServerSettings.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.gbServerSettings.HeaderText = "Настройки соединения с сервером";
            this.gbServerSettings.Location = new System.Drawing.Point(4, 4);
            this.gbServerSettings.Name = "gbServerSettings";
            this.gbServerSettings.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.gbServerSettings.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.gbServerSettings.Size = new System.Drawing.Size(244, 276);
            this.gbServerSettings.TabIndex = 0;
            this.gbServerSettings.Text = "Настройки соединения с сервером";
            // 
            // txtBoxHost
            // 
            this.txtBoxHost.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.residentMapsConfigBindingSource, "Host", true));
            this.txtBoxHost.Location = new System.Drawing.Point(76, 59);
            this.txtBoxHost.Name = "txtBoxHost";
            this.txtBoxHost.Size = new System.Drawing.Size(100, 20);
            this.txtBoxHost.TabIndex = 7;
            this.txtBoxHost.TabStop = false;
            this.txtBoxHost.Text = "localhost";
            // 
            // residentMapsConfigBindingSource
            // 
            this.residentMapsConfigBindingSource.DataSource = typeof(ResidentMapsConfig);
            // 
            // gbProxyServer
            // 
            this.gbProxyServer.BackColor = System.Drawing.Color.Transparent;
            this.gbProxyServer.Controls.Add(this.txtBoxRpoxyPort);
            this.gbProxyServer.Controls.Add(this.txtBoxProxyServer);
            this.gbProxyServer.Controls.Add(this.lblProxyPort);
            this.gbProxyServer.Controls.Add(this.lblProxyServer);
            this.gbProxyServer.FooterImageIndex = -1;
            this.gbProxyServer.FooterImageKey = "";
            this.gbProxyServer.HeaderImageIndex = -1;
            this.gbProxyServer.HeaderImageKey = "";
            this.gbProxyServer.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.gbProxyServer.HeaderText = "HTTP прокси сервер";
            this.gbProxyServer.Location = new System.Drawing.Point(14, 110);
            this.gbProxyServer.Name = "gbProxyServer";
            this.gbProxyServer.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.gbProxyServer.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.gbProxyServer.Size = new System.Drawing.Size(212, 100);
            this.gbProxyServer.TabIndex = 6;
            this.gbProxyServer.Text = "HTTP прокси сервер";
            // 
            // txtBoxRpoxyPort
            // 
            this.txtBoxRpoxyPort.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.residentMapsConfigBindingSource, "ProxyPort", true));
            this.txtBoxRpoxyPort.Location = new System.Drawing.Point(62, 49);
            this.txtBoxRpoxyPort.Name = "txtBoxRpoxyPort";
            this.txtBoxRpoxyPort.Size = new System.Drawing.Size(100, 20);
            this.txtBoxRpoxyPort.TabIndex = 3;
            this.txtBoxRpoxyPort.TabStop = false;
            // 
            // txtBoxProxyServer
            // 
            this.txtBoxProxyServer.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.residentMapsConfigBindingSource, "ProxyServer", true));
            this.txtBoxProxyServer.Location = new System.Drawing.Point(62, 23);
            this.txtBoxProxyServer.Name = "txtBoxProxyServer";
            this.txtBoxProxyServer.Size = new System.Drawing.Size(100, 20);
            this.txtBoxProxyServer.TabIndex = 2;
            this.txtBoxProxyServer.TabStop = false;
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.BackColor = System.Drawing.Color.Transparent;
            this.lblProxyPort.Location = new System.Drawing.Point(13, 47);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(32, 18);
            this.lblProxyPort.TabIndex = 1;
            this.lblProxyPort.Text = "Порт";
            // 
            // lblProxyServer
            // 
            this.lblProxyServer.BackColor = System.Drawing.Color.Transparent;
            this.lblProxyServer.Location = new System.Drawing.Point(13, 23);
            this.lblProxyServer.Name = "lblProxyServer";
            this.lblProxyServer.Size = new System.Drawing.Size(44, 18);
            this.lblProxyServer.TabIndex = 0;
            this.lblProxyServer.Text = "Сервер";
            // 
            // txtBoxPort
            // 
            this.txtBoxPort.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.residentMapsConfigBindingSource, "Port", true));
            this.txtBoxPort.Location = new System.Drawing.Point(76, 84);
            this.txtBoxPort.Name = "txtBoxPort";
            this.txtBoxPort.Size = new System.Drawing.Size(100, 20);
            this.txtBoxPort.TabIndex = 5;
            this.txtBoxPort.TabStop = false;
            this.txtBoxPort.Text = "1024";
            // 
            // dropDownListMode
            // 
            this.dropDownListMode.FilterExpression = null;
            this.dropDownListMode.Location = new System.Drawing.Point(76, 32);
            this.dropDownListMode.Name = "dropDownListMode";
            this.dropDownListMode.Size = new System.Drawing.Size(150, 22);
            this.dropDownListMode.TabIndex = 3;
            this.dropDownListMode.SelectedValueChanged += new System.EventHandler(this.ModeSelectedValueChanged);
            // 
            // lblPort
            // 
            this.lblPort.BackColor = System.Drawing.Color.Transparent;
            this.lblPort.Location = new System.Drawing.Point(14, 84);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(32, 18);
            this.lblPort.TabIndex = 2;
            this.lblPort.Text = "Порт";
            // 
            // lblHost
            // 
            this.lblHost.BackColor = System.Drawing.Color.Transparent;
            this.lblHost.Location = new System.Drawing.Point(14, 59);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(29, 18);
            this.lblHost.TabIndex = 1;
            this.lblHost.Text = "Хост";
            // 
            // lblMode
            // 
            this.lblMode.BackColor = System.Drawing.Color.Transparent;
            this.lblMode.Location = new System.Drawing.Point(14, 34);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(41, 18);
            this.lblMode.TabIndex = 0;
            this.lblMode.Text = "Режим";
            // 
            // MapSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbServerSettings);
            this.Name = "MapSettingsView";
            this.Size = new System.Drawing.Size(258, 289);
            ((System.ComponentModel.ISupportInitialize)(this.gbServerSettings)).EndInit();
            this.gbServerSettings.ResumeLayout(false);
            this.gbServerSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.residentMapsConfigBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbProxyServer)).EndInit();
            this.gbProxyServer.ResumeLayout(false);
            this.gbProxyServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxRpoxyPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxProxyServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProxyPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProxyServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMode)).EndInit();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadGroupBox gbServerSettings;
        private Telerik.WinControls.UI.RadLabel lblMode;
        private Telerik.WinControls.UI.RadDropDownList dropDownListMode;
        private System.Windows.Forms.BindingSource residentMapsConfigBindingSource;
        private Telerik.WinControls.UI.RadLabel lblPort;
        private Telerik.WinControls.UI.RadLabel lblHost;
        private Telerik.WinControls.UI.RadGroupBox gbProxyServer;
        private Telerik.WinControls.UI.RadTextBox txtBoxRpoxyPort;
        private Telerik.WinControls.UI.RadTextBox txtBoxProxyServer;
        private Telerik.WinControls.UI.RadLabel lblProxyPort;
        private Telerik.WinControls.UI.RadLabel lblProxyServer;
        private Telerik.WinControls.UI.RadTextBox txtBoxPort;
        private Telerik.WinControls.UI.RadTextBox txtBoxHost;
    }
}
