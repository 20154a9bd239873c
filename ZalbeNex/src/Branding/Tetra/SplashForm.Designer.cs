namespace ZalbeNex.Branding.Tetra
{
    public partial class SplashForm
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label rightsLabel;
        private System.Windows.Forms.Label copyRightLabel;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label brandingLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
