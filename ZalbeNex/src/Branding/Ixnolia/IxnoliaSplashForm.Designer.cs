namespace ZalbeNex.Branding.Ixnolia
{
    public partial class IxnoliaSplashForm
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Panel panel1;
    }
}
