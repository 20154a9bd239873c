namespace ZalbeNex.Branding.Ixnolia
{
    internal partial class AboutForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvwProducts;
        private System.Windows.Forms.ColumnHeader colProduct;
        private System.Windows.Forms.ColumnHeader colLicenseStatus;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Button btnModuleActivation;
        private System.Windows.Forms.Button btnChangeLicenseType;
        private System.Windows.Forms.ColumnHeader colExpirationTime;
        private System.Windows.Forms.Label editionLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
