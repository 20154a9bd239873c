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
    }
}
