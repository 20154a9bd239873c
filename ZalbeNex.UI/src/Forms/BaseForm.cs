using NLog;
using Telerik.WinControls.UI;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// Base of the program's windows: a form with a logger named after the window's class.
    /// </summary>
    public class BaseForm : RadForm
    {
        private Logger _logger;

        protected Logger Logger
        {
            get { return _logger ?? (_logger = LogManager.GetLogger(GetType().FullName)); }
        }
    }
}
