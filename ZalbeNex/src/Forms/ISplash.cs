/*
 * Abstraction of a splash screen with adjustable opacity and status text. It offers operations to
 * show it, refresh its status and close it, plus click events for the whole screen and for mouse
 * clicks on a panel.
 */
using System;
using EventHandler = System.EventHandler;

namespace ZalbeNex.Forms
{
    public interface ISplash
    {
        double Opacity { get; set; }

        string StatusText { get; set; }

        void Show();

        void RefreshStatus();

        void Close();

        event EventHandler Click;
        event System.Windows.Forms.MouseEventHandler PanelMouseClick;
    }
}
