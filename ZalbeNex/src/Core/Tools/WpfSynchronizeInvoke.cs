using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalbeNex.Core.Tools
{
    /// <summary>
    /// Lets a WPF view model hosted in a Windows Forms window run its calls to the program on that window's thread:
    /// through the window's Invoke while its handle lives, directly otherwise.
    /// </summary>
    public class WpfSynchronizeInvoke : ISynchronizeInvoke
    {
        private readonly Control _control;

        public WpfSynchronizeInvoke(Control control)
        {
            _control = control;
        }

        public bool InvokeRequired
        {
            get { return _control.IsHandleCreated && !_control.IsDisposed && _control.InvokeRequired; }
        }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return _control.BeginInvoke(method, args);
        }

        public object EndInvoke(IAsyncResult result)
        {
            return _control.EndInvoke(result);
        }

        public object Invoke(Delegate method, object[] args)
        {
            return InvokeRequired ? _control.Invoke(method, args) : method.DynamicInvoke(args);
        }
    }
}
