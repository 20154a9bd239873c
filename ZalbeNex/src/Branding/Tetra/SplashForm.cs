namespace ZalbeNex.Branding.Tetra
{
    using System;
    using System.Windows.Forms;
    using ZalbeNex.Forms;

    public partial class SplashForm : Form, ISplash
    {
        public SplashForm()
        {
            InitializeComponent();
        }

        private void SplashFormLoad(object sender, EventArgs e)
        {
            
        }

        public string StatusText
        {
            get
            {
                return statusLabel.Text;
            }
            set
            {
                statusLabel.Text = value;
            }
        }

        /// <summary>
        /// Pumps pending window messages so the new status text paints while startup work holds the
        /// UI thread.
        /// </summary>
        public void RefreshStatus()
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Passes mouse clicks to the PanelMouseClick subscribers; with none attached the click is
        /// ignored.
        /// </summary>
        private void UserMouseClick(object sender, MouseEventArgs e)
        {
            if (PanelMouseClick != null)
            {
                PanelMouseClick(sender, e);    
            }
        }

        public event MouseEventHandler PanelMouseClick;
    }
}
