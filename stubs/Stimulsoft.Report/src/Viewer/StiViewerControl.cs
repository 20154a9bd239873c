// Stand-in for Stimulsoft Reports (Stimulsoft.Report.Viewer): the viewer control. It shows the rendered report,
// the text that the stand-in engine writes.
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    public class StiViewerControl : UserControl
    {
        private readonly TextBox _page = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill,
            Font = new Font(FontFamily.GenericMonospace, 9f)
        };
        private StiReport _report;

        public StiViewerControl()
        {
            Controls.Add(_page);
        }

        public StiReport Report
        {
            get { return _report; }
            set
            {
                _report = value;
                _page.Text = value == null ? string.Empty : value.RenderedText;
            }
        }
    }
}
