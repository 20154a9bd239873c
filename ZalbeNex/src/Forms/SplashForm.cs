using System;
using System.Reflection;
using System.Windows.Forms;
using ZalbeNex.Branding.Tetra;
using ZalbeNex.Common;
using ZalbeNex.Properties;

namespace ZalbeNex.Forms
{
    public partial class SplashForm : Form, ISplash
    {
        public SplashForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The brand's product, its version and build, copyright and web site.
        /// </summary>
        private void SplashFormLoad(object sender, EventArgs e)
        {
            // This is the version of the assembly containing this form. ToString(2) keeps
            // major.minor, so 4.7.1234.0 shows the Version resource with 4.7, then the Build
            // resource with 1234.
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            productNameLabel.Text = Tetra.ProdName;
            versionLabel.Text = Resources.SplashForm_SplashFormLoad_Version + " " + version.ToString(2) + " " +
                                Resources.SplashForm_SplashFormLoad_Build + " " + version.Build;
            copyRightLabel.Text = Tetra.CopyrightText;
            webLabel.Text = Tetra.WebSiteUrl;
            logoPictureBox.Image = Resources.scout_logo;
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

        public void RefreshStatus()
        {
            // Application.DoEvents processes pending messages, so the status label repaints while
            // the caller holds the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Both the panel and the logo picture box are wired here, so sender is whichever one was
        /// clicked.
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
