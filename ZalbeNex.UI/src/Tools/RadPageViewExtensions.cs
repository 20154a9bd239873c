using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace ZalbeNex.UI.Tools
{
    /// <summary>
    /// The pages of a page view and the controls they show.
    /// </summary>
    public static class RadPageViewExtensions
    {
        private const string DirtyMark = " *";

        public static RadPageViewPage GetCurrentPage(this RadPageView pageView)
        {
            return pageView.SelectedPage;
        }

        /// <summary>
        /// The control that the window's page handlers take: the control the page shows, or the page
        /// itself when it shows none.
        /// </summary>
        public static Control GetNativeControl(this RadPageView pageView, RadPageViewPage page)
        {
            return page.Controls.Count > 0 ? page.Controls[0] : page;
        }

        /// <summary>
        /// The control that the page shows, or null for an empty page.
        /// </summary>
        public static Control GetControl(this RadPageView pageView, RadPageViewPage page)
        {
            return page.Controls.Count > 0 ? page.Controls[0] : null;
        }

        /// <summary>
        /// Marks the page's title as holding unsaved changes, once.
        /// </summary>
        public static void SetDirty(this RadPageViewPage page)
        {
            if (!page.Text.EndsWith(DirtyMark))
            {
                page.Text += DirtyMark;
            }
        }
    }
}
