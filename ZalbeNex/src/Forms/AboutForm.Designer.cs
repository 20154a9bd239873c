namespace ZalbeNex.Forms
{
    partial class AboutForm
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadButton okButton;
        private Telerik.WinControls.UI.RadPanel panel1;
        private Telerik.WinControls.UI.RadLabel label1;
        private System.Windows.Forms.ListView lvwProducts;
        private System.Windows.Forms.ColumnHeader colProduct;
        private System.Windows.Forms.ColumnHeader colLicenseStatus;
        private System.Windows.Forms.PictureBox pbLogo;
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
    }
}
