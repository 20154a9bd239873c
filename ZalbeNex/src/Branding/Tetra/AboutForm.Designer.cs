namespace ZalbeNex.Branding.Tetra
{
    internal partial class AboutForm
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadButton okButton;
        private Telerik.WinControls.UI.RadPanel panel1;
        private Telerik.WinControls.UI.RadLabel label1;
        private System.Windows.Forms.ListView lvwProducts;
        private System.Windows.Forms.ColumnHeader colProduct;
        private System.Windows.Forms.ColumnHeader colLicenseStatus;
        private Telerik.WinControls.UI.RadButton btnModuleActivation;
        private Telerik.WinControls.UI.RadGroupBox groupBox3;
        private Telerik.WinControls.UI.RadLabel productLabel;
        private Telerik.WinControls.UI.RadLabel versionLabel;
        private Telerik.WinControls.UI.RadLabel copyrightLabel;
        private Telerik.WinControls.UI.RadGroupBox groupBox2;
        private System.Windows.Forms.LinkLabel webLinkLabel;
        private Telerik.WinControls.UI.RadLabel label2;
        private Telerik.WinControls.UI.RadLabel label7;
        private Telerik.WinControls.UI.RadButton btnChangeLicenseType;
        private System.Windows.Forms.ColumnHeader colExpirationTime;
        private Telerik.WinControls.UI.RadLabel editionLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.PictureBox pbLogo;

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
            this.okButton = new Telerik.WinControls.UI.RadButton();
            this.panel1 = new Telerik.WinControls.UI.RadPanel();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.lvwProducts = new System.Windows.Forms.ListView();
            this.colProduct = new System.Windows.Forms.ColumnHeader();
            this.colLicenseStatus = new System.Windows.Forms.ColumnHeader();
            this.colExpirationTime = new System.Windows.Forms.ColumnHeader();
            this.btnModuleActivation = new Telerik.WinControls.UI.RadButton();
            this.groupBox3 = new Telerik.WinControls.UI.RadGroupBox();
            this.productLabel = new Telerik.WinControls.UI.RadLabel();
            this.versionLabel = new Telerik.WinControls.UI.RadLabel();
            this.copyrightLabel = new Telerik.WinControls.UI.RadLabel();
            this.editionLabel = new Telerik.WinControls.UI.RadLabel();
            this.groupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.webLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.label7 = new Telerik.WinControls.UI.RadLabel();
            this.btnChangeLicenseType = new Telerik.WinControls.UI.RadButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.Location = new System.Drawing.Point(12, 12);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(96, 96);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // groupBox3: the product, its version, copyright and licence edition
            // 
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Controls.Add(this.productLabel);
            this.flowLayoutPanel1.Controls.Add(this.versionLabel);
            this.flowLayoutPanel1.Controls.Add(this.copyrightLabel);
            this.flowLayoutPanel1.Controls.Add(this.editionLabel);
            this.productLabel.AutoSize = true;
            this.productLabel.Name = "productLabel";
            this.productLabel.Text = this.AssemblyProduct;
            this.versionLabel.AutoSize = true;
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Text = this.AssemblyVersion;
            this.copyrightLabel.AutoSize = true;
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Text = this.AssemblyCopyright;
            this.editionLabel.AutoSize = true;
            this.editionLabel.Name = "editionLabel";
            this.editionLabel.Visible = false;
            this.groupBox3.Controls.Add(this.flowLayoutPanel1);
            this.groupBox3.Location = new System.Drawing.Point(120, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(348, 96);
            // 
            // label1, lvwProducts: the licence of the program and of its modules
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 116);
            this.label1.Name = "label1";
            this.colProduct.Width = 180;
            this.colLicenseStatus.Width = 150;
            this.colExpirationTime.Width = 110;
            this.lvwProducts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colProduct,
            this.colLicenseStatus,
            this.colExpirationTime});
            this.lvwProducts.FullRowSelect = true;
            this.lvwProducts.Location = new System.Drawing.Point(12, 136);
            this.lvwProducts.MultiSelect = false;
            this.lvwProducts.Name = "lvwProducts";
            this.lvwProducts.Size = new System.Drawing.Size(456, 140);
            this.lvwProducts.View = System.Windows.Forms.View.Details;
            this.lvwProducts.SelectedIndexChanged += new System.EventHandler(this.ProductsListViewSelectedIndexChanged);
            // 
            // groupBox2: the brand's web site
            // 
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Controls.Add(this.label2);
            this.flowLayoutPanel2.Controls.Add(this.webLinkLabel);
            this.flowLayoutPanel2.Controls.Add(this.label7);
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.webLinkLabel.AutoSize = true;
            this.webLinkLabel.Name = "webLinkLabel";
            this.webLinkLabel.Text = ZalbeNex.Common.Tetra.WebSiteUrl;
            this.webLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebLinkLabelLinkClicked);
            this.label7.AutoSize = true;
            this.label7.Name = "label7";
            this.groupBox2.Controls.Add(this.flowLayoutPanel2);
            this.groupBox2.Location = new System.Drawing.Point(12, 284);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(456, 56);
            // 
            // panel1: the buttons
            // 
            this.btnModuleActivation.Location = new System.Drawing.Point(12, 8);
            this.btnModuleActivation.Name = "btnModuleActivation";
            this.btnModuleActivation.Size = new System.Drawing.Size(140, 24);
            this.btnModuleActivation.Visible = false;
            this.btnModuleActivation.Click += new System.EventHandler(this.ModuleActivationButtonClick);
            this.btnChangeLicenseType.Location = new System.Drawing.Point(160, 8);
            this.btnChangeLicenseType.Name = "btnChangeLicenseType";
            this.btnChangeLicenseType.Size = new System.Drawing.Size(140, 24);
            this.btnChangeLicenseType.Click += new System.EventHandler(this.ChangeLicenseTypeButtonClick);
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(388, 8);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 24);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            this.panel1.Controls.Add(this.btnModuleActivation);
            this.panel1.Controls.Add(this.btnChangeLicenseType);
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 40);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(480, 392);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvwProducts);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panel1);
            this.Name = "AboutForm";
            this.Text = this.AssemblyTitle;
            this.Load += new System.EventHandler(this.AboutFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The licence edition is written in the colour that the base licence's period gives it.
        /// </summary>
        private void SetBaseLicenseColumnForeColor(System.Drawing.Color color)
        {
            this.editionLabel.ForeColor = color;
        }
    }
}
