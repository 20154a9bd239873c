/*
 * Contract for a form that hosts a ZedGraph chart control.
 */
using System.Windows.Forms;
using ZedGraph;

namespace ZalbeNex.Reporting.Base
{
    public interface IReportZedGraphView
    {
        ZedGraphControl Graph { get; }
        Form MdiParent { get; set; }
        void Show();
    }
}
