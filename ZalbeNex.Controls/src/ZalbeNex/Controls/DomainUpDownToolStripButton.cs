using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZalbeNex.Controls
{
    /// <summary>
    /// A tool strip button that holds an up-down list of values ("100%", "200%"...), of which the chosen
    /// one is read as a number.
    /// </summary>
    public class DomainUpDownToolStripButton : ToolStripControlHost
    {
        private readonly DomainUpDown _domainUpDown;

        public DomainUpDownToolStripButton()
            : base(new Button())
        {
            _domainUpDown = new DomainUpDown { ReadOnly = true };
            _domainUpDown.SelectedItemChanged += DomainUpDownSelectedItemChanged;
            Button.Controls.Add(_domainUpDown);
        }

        /// <summary>
        /// Occurs when another value is chosen.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// The button that holds the list.
        /// </summary>
        public Button Button
        {
            get { return (Button)Control; }
        }

        /// <summary>
        /// The list of values.
        /// </summary>
        public DomainUpDown DomainUpDown
        {
            get { return _domainUpDown; }
        }

        public FlatButtonAppearance FlatAppearance
        {
            get { return Button.FlatAppearance; }
        }

        public FlatStyle FlatStyle
        {
            get { return Button.FlatStyle; }
            set { Button.FlatStyle = value; }
        }

        public new Image Image
        {
            get { return Button.Image; }
            set { Button.Image = value; }
        }

        public new ContentAlignment TextAlign
        {
            get { return Button.TextAlign; }
            set { Button.TextAlign = value; }
        }

        public new TextImageRelation TextImageRelation
        {
            get { return Button.TextImageRelation; }
            set { Button.TextImageRelation = value; }
        }

        /// <summary>
        /// The number of the chosen value, without its unit: 200 for "200%"; 0 when none is chosen.
        /// </summary>
        public uint UintSelectedItem
        {
            get
            {
                var text = _domainUpDown.SelectedItem == null ? string.Empty : _domainUpDown.SelectedItem.ToString();
                uint value;
                return uint.TryParse(text.TrimEnd('%', ' '), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
        }

        private void DomainUpDownSelectedItemChanged(object sender, EventArgs e)
        {
            Text = Convert.ToString(_domainUpDown.SelectedItem, CultureInfo.InvariantCulture);
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(this, e);
            }
        }
    }
}
