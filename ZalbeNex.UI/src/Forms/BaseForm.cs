using System.Windows.Forms;
using NLog;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// Base of the program's windows: a form with a logger named after the window's class.
    /// </summary>
    public class BaseForm : Form
    {
        private Logger _logger;

        protected Logger Logger
        {
            get { return _logger ?? (_logger = LogManager.GetLogger(GetType().FullName)); }
        }
    }
}
