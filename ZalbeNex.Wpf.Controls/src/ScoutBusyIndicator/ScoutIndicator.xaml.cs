/*
 * Loads the indicator's markup; the class adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace ZalbeNex.Wpf.Controls.ScoutBusyIndicator
{
    public partial class ScoutIndicator
    {
        public ScoutIndicator()
        {
            InitializeComponent();
        }
    }
}
