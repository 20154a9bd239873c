using System.Reflection;
using System.Windows.Forms;

namespace GIS.Tests
{
    /// <summary>
    /// The left button's mouse events, raised on a control as the window would raise them.
    /// </summary>
    internal static class LeftButton
    {
        public static void Mouse(Control control, string method, int x, int y)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                           .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }
    }
}
