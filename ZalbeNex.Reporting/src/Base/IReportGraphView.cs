/*
 * Contract for a form that shows graph panes; InvokeRequired and Invoke let callers on other
 * threads marshal AddPanes and UpdateView onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.Base
{
    public interface IReportGraphView
    {
        void AddPanes(List<Pane> panes);
        void UpdateView();

        bool InvokeRequired { get; }
        object Invoke(Delegate method, params object[] args);
        Form MdiParent { get; set; }
        void Show();
    }
}
