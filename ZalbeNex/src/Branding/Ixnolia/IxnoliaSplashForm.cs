/*
 * Splash window behind ISplash: callers set StatusText to report progress and call RefreshStatus
 * so the label repaints, and the panel click handler re-raises clicks as PanelMouseClick.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.Forms;

namespace ZalbeNex.Branding.Ixnolia
{
    public partial class IxnoliaSplashForm : Form, ISplash
    {
        public IxnoliaSplashForm()
        {
            InitializeComponent();
        }

        private void IxnoliaSplashForm_Load(object sender, EventArgs e)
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

        public void RefreshStatus()
        {
            // Application.DoEvents processes pending window messages, so a new status text paints
            // while the caller keeps the UI thread busy.
            Application.DoEvents();
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            // The original sender is forwarded, so handlers see the clicked control rather than
            // the form.
            if (PanelMouseClick != null)
            {
                PanelMouseClick(sender, e);    
            }
        }

        public event MouseEventHandler PanelMouseClick;
    }
}
