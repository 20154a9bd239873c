// Stands in for the Krypton Toolkit's controls: the plain WinForms CheckBox, Label and TextBox, and a sunken line for the border edge.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The texts a Krypton control shows.
    /// </summary>
    public class LabelValues
    {
        private readonly Control _owner;

        public LabelValues(Control owner)
        {
            _owner = owner;
        }

        public string Text
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            Values = new LabelValues(this);
        }

        public LabelValues Values { get; private set; }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            AutoSize = true;
            Values = new LabelValues(this);
        }

        public LabelValues Values { get; private set; }
    }

    public class KryptonTextBox : TextBox
    {
    }

    public class KryptonBorderEdge : Label
    {
        public KryptonBorderEdge()
        {
            AutoSize = false;
            BorderStyle = BorderStyle.Fixed3D;
            Height = 2;
        }
    }
}
