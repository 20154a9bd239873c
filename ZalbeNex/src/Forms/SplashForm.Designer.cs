namespace ZalbeNex.Forms
{
    public partial class SplashForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label productNameLabel;
        public System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label rightsLabel;
        private System.Windows.Forms.Label copyRightLabel;
        private System.Windows.Forms.Panel panel;
        public System.Windows.Forms.Label webLabel;
        private System.Windows.Forms.Label brandingLabel;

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
            this.panel = new System.Windows.Forms.Panel();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.productNameLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.brandingLabel = new System.Windows.Forms.Label();
            this.copyRightLabel = new System.Windows.Forms.Label();
            this.rightsLabel = new System.Windows.Forms.Label();
            this.webLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new System.Drawing.Point(12, 12);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(128, 128);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UserMouseClick);
            // 
            // productNameLabel
            // 
            this.productNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.productNameLabel.Location = new System.Drawing.Point(152, 12);
            this.productNameLabel.Name = "productNameLabel";
            this.productNameLabel.Size = new System.Drawing.Size(284, 36);
            // 
            // versionLabel, brandingLabel, copyRightLabel, rightsLabel, webLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(152, 52);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(284, 18);
            this.brandingLabel.Location = new System.Drawing.Point(152, 72);
            this.brandingLabel.Name = "brandingLabel";
            this.brandingLabel.Size = new System.Drawing.Size(284, 18);
            this.copyRightLabel.Location = new System.Drawing.Point(152, 92);
            this.copyRightLabel.Name = "copyRightLabel";
            this.copyRightLabel.Size = new System.Drawing.Size(284, 18);
            this.rightsLabel.Location = new System.Drawing.Point(152, 112);
            this.rightsLabel.Name = "rightsLabel";
            this.rightsLabel.Size = new System.Drawing.Size(284, 18);
            this.webLabel.Location = new System.Drawing.Point(152, 132);
            this.webLabel.Name = "webLabel";
            this.webLabel.Size = new System.Drawing.Size(284, 18);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 160);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(424, 18);
            // 
            // panel
            // 
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel.Controls.Add(this.logoPictureBox);
            this.panel.Controls.Add(this.productNameLabel);
            this.panel.Controls.Add(this.versionLabel);
            this.panel.Controls.Add(this.brandingLabel);
            this.panel.Controls.Add(this.copyRightLabel);
            this.panel.Controls.Add(this.rightsLabel);
            this.panel.Controls.Add(this.webLabel);
            this.panel.Controls.Add(this.statusLabel);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Name = "panel";
            this.panel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UserMouseClick);
            // 
            // SplashForm
            // 
            this.ClientSize = new System.Drawing.Size(450, 190);
            this.Controls.Add(this.panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.SplashFormLoad);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
