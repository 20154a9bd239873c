using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalbeNex.Core.Tools
{
    /// <summary>
    /// The windows that stand once in the program (those that host WPF views): the open one of a type, or a
    /// new one when it has none or it was closed.
    /// </summary>
    public static class WpfWindowsFormsFactory
    {
        private static readonly Dictionary<Type, Form> Forms = new Dictionary<Type, Form>();

        public static T Get<T>() where T : Form, new()
        {
            Form form;
            if (!Forms.TryGetValue(typeof(T), out form) || form.IsDisposed)
            {
                Forms[typeof(T)] = form = new T();
            }
            return (T)form;
        }
    }
}
