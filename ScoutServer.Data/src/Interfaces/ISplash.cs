/*
 * Abstracts a splash window so callers can set its opacity and status text, show, refresh and
 * close it, and handle clicks.
 */
using System;
using System.Windows.Forms;

namespace ScoutServer.Data.Interfaces
{
    public interface ISplash
    {
        double Opacity { get; set; }
        string StatusText { get; set; }
        void Show();
        void RefreshStatus();
        void Close();
        event EventHandler Click;
        event MouseEventHandler PanelMouseClick;
    }
}
