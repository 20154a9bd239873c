using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalbeNex;

namespace ZoneMonitoring.Tests
{
    public class FullScreenTests
    {
        /// <summary>
        /// Full screen spreads the main window, without its border, over its screen; back, the window has its border,
        /// bounds and state again, a maximized one too.
        /// </summary>
        [Fact]
        public void FullScreenCoversTheScreenAndBackTheMainWindowIsAsItWas()
        {
            using (var form = new MainForm { FormBorderStyle = FormBorderStyle.Sizable, Bounds = new Rectangle(40, 30, 500, 400) })
            {
                form.ToggleFullScreenMode();

                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(Screen.FromControl(form).Bounds, form.Bounds);

                form.ToggleFullScreenMode();

                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(new Rectangle(40, 30, 500, 400), form.Bounds);
                Assert.Equal(FormWindowState.Normal, form.WindowState);

                form.WindowState = FormWindowState.Maximized;
                form.ToggleFullScreenMode();
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                form.ToggleFullScreenMode();

                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Assert.Equal(new Rectangle(40, 30, 500, 400), form.RestoreBounds);
            }
        }

        /// <summary>
        /// In full screen, the main window left for another one is as it was, and back in it, full screen again.
        /// </summary>
        [Fact]
        public void BackInTheMainWindowFullScreenIsThereAgain()
        {
            using (var form = new MainForm { FormBorderStyle = FormBorderStyle.Sizable, Bounds = new Rectangle(40, 30, 500, 400) })
            {
                form.ToggleFullScreenMode();

                Raise(form, "OnDeactivate");
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(new Rectangle(40, 30, 500, 400), form.Bounds);

                Raise(form, "OnActivated");
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(Screen.FromControl(form).Bounds, form.Bounds);
            }
        }

        private static void Raise(Form form, string onEvent)
        {
            typeof(Form).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
        }
    }
}
