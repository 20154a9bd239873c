using System;
using System.Windows.Forms;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// Holds a form for a using block, which disposes it.
    /// </summary>
    public class FormBase<T> : IDisposable where T : Form
    {
        public FormBase(T form)
        {
            This = form;
        }

        public T This { get; private set; }

        public void Dispose()
        {
            This.Dispose();
        }
    }
}
