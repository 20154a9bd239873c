using System.Drawing;
using System.Windows.Forms;

namespace ZalbeNex.RoutePlayer
{
    /// <summary>
    /// The route player's small window over the map: the track's information, the data of the point
    /// played, and links to the played period's stops and sensors reports.
    /// </summary>
    public class WpfInfoSmallForm : Form
    {
        private readonly Label _infoLabel;
        private readonly Label _lastDataLabel;
        private readonly LinkLabel _stopsLink;
        private readonly LinkLabel _sensorLink;

        public WpfInfoSmallForm()
        {
            Name = "WpfInfoSmallForm";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(220, 150);
            _infoLabel = new Label { Name = "infoLabel", Dock = DockStyle.Fill };
            _lastDataLabel = new Label { Name = "lastDataLabel", Dock = DockStyle.Bottom, Height = 40 };
            _stopsLink = new LinkLabel { Name = "stopsLink", Text = "Стоянки", Dock = DockStyle.Bottom, Height = 20 };
            _sensorLink = new LinkLabel { Name = "sensorLink", Text = "Датчики", Dock = DockStyle.Bottom, Height = 20 };
            Controls.Add(_infoLabel);
            Controls.Add(_lastDataLabel);
            Controls.Add(_stopsLink);
            Controls.Add(_sensorLink);
        }

        /// <summary>
        /// A click on the stops' link.
        /// </summary>
        public event LinkLabelLinkClickedEventHandler StopsClick
        {
            add { _stopsLink.LinkClicked += value; }
            remove { _stopsLink.LinkClicked -= value; }
        }

        /// <summary>
        /// A click on the sensors' link.
        /// </summary>
        public event LinkLabelLinkClickedEventHandler SensorClick
        {
            add { _sensorLink.LinkClicked += value; }
            remove { _sensorLink.LinkClicked -= value; }
        }

        /// <summary>
        /// The track's information.
        /// </summary>
        public string InfoText
        {
            get { return _infoLabel.Text; }
            set { _infoLabel.Text = value; }
        }

        /// <summary>
        /// The data of the point played.
        /// </summary>
        public string LastDataText
        {
            get { return _lastDataLabel.Text; }
            set { _lastDataLabel.Text = value; }
        }
    }
}
