/*
 * Setting ServiceSettings writes both ports into the text boxes, and ApplyChanges parses them back
 * into that same object. Both boxes share one Validating handler, which tells them apart by
 * sender.
 */
namespace ZalbeNex.Core.Views
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Data;
    using ZalbeNex.UI;

    /// <summary>
    /// The ports of the server's services (<see cref="ServiceSettings"/>). A port that is not a number from 1 to
    /// 65535 is refused: the box takes the settings' port again.
    /// </summary>
    public class ServiceSettingsView : UserControl
    {
        private ServiceSettings _serviceSettings;

        private Telerik.WinControls.UI.RadGroupBox portsGroupBox;
        private Telerik.WinControls.UI.RadLabel tcpPortLabel;
        private Telerik.WinControls.UI.RadTextBox txtMainTcpPort;
        private Telerik.WinControls.UI.RadLabel httpPortLabel;
        private Telerik.WinControls.UI.RadTextBox txtMainHttpPort;

        public ServiceSettingsView()
        {
            InitializeComponent();
            txtMainTcpPort.Validating += PortValidating;
            txtMainHttpPort.Validating += PortValidating;
        }

        /// <summary>
        /// The settings shown; the boxes are written into them by <see cref="ApplyChanges"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ServiceSettings ServiceSettings
        {
            get { return _serviceSettings; }
            set
            {
                _serviceSettings = value;
                // The value must not be null; the ports are shown as plain decimal text.
                txtMainTcpPort.Text = value.MainTcpPort.ToString();
                txtMainHttpPort.Text = value.MainHttpPort.ToString();
            }
        }

        public void ApplyChanges()
        {
            // int.Parse throws on text that is not a number; the Validating handler puts a valid
            // port back once a box loses focus with bad text.
            _serviceSettings.MainTcpPort = int.Parse(txtMainTcpPort.Text);
            _serviceSettings.MainHttpPort = int.Parse(txtMainHttpPort.Text);
        }

        private void PortValidating(object sender, CancelEventArgs e)
        {
            var box = (TextBox)sender;
            int port;
            // "8080" passes, while "0", "70000" and "abc" are refused. Focus is not held, as
            // e.Cancel is left unset.
            if (!int.TryParse(box.Text, out port) || port < 1 || port > 65535)
            {
                MessageBoxAdv.Show("Неверный номер порта: допустимы значения 1-65535.", Text, MessageBoxButtons.OK);
                // The restored port is the one from the settings that belongs to the box that
                // raised the event.
                box.Text = (box == txtMainTcpPort ? _serviceSettings.MainTcpPort : _serviceSettings.MainHttpPort).ToString();
            }
        }

        private void InitializeComponent()
        {
            this.portsGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.tcpPortLabel = new Telerik.WinControls.UI.RadLabel();
            this.txtMainTcpPort = new Telerik.WinControls.UI.RadTextBox();
            this.httpPortLabel = new Telerik.WinControls.UI.RadLabel();
            this.txtMainHttpPort = new Telerik.WinControls.UI.RadTextBox();
            this.portsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // portsGroupBox
            // 
            this.portsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { this.tcpPortLabel, this.txtMainTcpPort, this.httpPortLabel, this.txtMainHttpPort });
            this.portsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.portsGroupBox.HeaderText = "Порты сервиса";
            this.portsGroupBox.Name = "portsGroupBox";
            // 
            // tcpPortLabel, txtMainTcpPort
            // 
            this.tcpPortLabel.Location = new System.Drawing.Point(10, 23);
            this.tcpPortLabel.Size = new System.Drawing.Size(120, 18);
            this.tcpPortLabel.Text = "Порт TCP:";
            this.txtMainTcpPort.Location = new System.Drawing.Point(140, 22);
            this.txtMainTcpPort.Name = "txtMainTcpPort";
            this.txtMainTcpPort.Size = new System.Drawing.Size(80, 20);
            this.txtMainTcpPort.TabIndex = 0;
            // 
            // httpPortLabel, txtMainHttpPort
            // 
            this.httpPortLabel.Location = new System.Drawing.Point(10, 49);
            this.httpPortLabel.Size = new System.Drawing.Size(120, 18);
            this.httpPortLabel.Text = "Порт HTTP:";
            this.txtMainHttpPort.Location = new System.Drawing.Point(140, 48);
            this.txtMainHttpPort.Name = "txtMainHttpPort";
            this.txtMainHttpPort.Size = new System.Drawing.Size(80, 20);
            this.txtMainHttpPort.TabIndex = 1;
            // 
            // ServiceSettingsView
            // 
            this.Controls.Add(this.portsGroupBox);
            this.Name = "ServiceSettingsView";
            this.Size = new System.Drawing.Size(330, 80);
            this.Text = "Сервис";
            this.portsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
