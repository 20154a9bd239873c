using System.Windows.Forms;
using ZalbeNex.Data.Interfaces.Options;

namespace ZalbeNex.Core.Handlers
{
    /// <summary>
    /// The pages of the options dialog, whose views are the options they edit.
    /// </summary>
    public static class OptionsPages
    {
        /// <summary>
        /// The view of a page's options.
        /// </summary>
        public static Control GetControl(this IOptions options)
        {
            return options as Control;
        }
    }
}
