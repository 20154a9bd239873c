using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Answers the windows that the program opens while a test runs it on another thread: each window
    /// that becomes visible (but those of the ignored types) is recorded by its type's name and handed,
    /// on its own thread, to the answer, which closes it unless the test says otherwise.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Action<Form> _answer;
        private readonly Type[] _ignored;
        private readonly Thread _thread;
        private readonly List<string> _seen = new List<string>();
        private volatile bool _stop;

        public Dialogs(Action<Form> answer = null, params Type[] ignored)
        {
            _answer = answer ?? (form => form.Close());
            _ignored = ignored;
            _thread = new Thread(Watch) { IsBackground = true };
            _thread.Start();
        }

        public string[] Seen
        {
            get { lock (_seen) return _seen.ToArray(); }
        }

        /// <summary>
        /// Lets the windows work until the condition holds, or fails after a minute.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            var end = DateTime.Now.AddMinutes(1);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, what);
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Runs the program's code on a thread of its own, as a window's thread, and waits for it.
        /// </summary>
        public static bool Run(ThreadStart code)
        {
            var thread = new Thread(code);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread.Join(TimeSpan.FromSeconds(90));
        }

        private void Watch()
        {
            var answered = new HashSet<Form>();
            while (!_stop)
            {
                Form[] forms;
                try
                {
                    forms = Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                // A window that is hidden or closed is answered again when it comes back.
                answered.RemoveWhere(form => !form.Visible || !forms.Contains(form));
                foreach (var form in forms)
                {
                    if (form.Visible && !answered.Contains(form) && !_ignored.Any(type => type.IsInstanceOfType(form)))
                    {
                        answered.Add(form);
                        lock (_seen) _seen.Add(form.GetType().Name);
                        form.BeginInvoke(new MethodInvoker(() => _answer(form)));
                    }
                }
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            _stop = true;
            _thread.Join();
        }
    }
}
