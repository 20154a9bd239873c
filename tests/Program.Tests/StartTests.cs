/*
 * Checks how the program starts, in two tests. The first runs the program's entry point in this
 * process and closes every form the `Dialogs` helper sees. It records the main window when the
 * licence window appears, then confirms that the program ended without building its managers. The
 * second starts two real copies under mono and waits for one to end with code 0 while the other
 * keeps running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex;
using ZalbeNex.Forms;
using ZalbeNex.LicenseForms;
using Xunit;

namespace Program.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartEndsAtTheLicenceCheck()
        {
            // When `OwnProcess.Ran` returns true, this call of the test does nothing more.
            if (OwnProcess.Ran(this, nameof(TheStartEndsAtTheLicenceCheck)))
            {
                return;
            }
            // Captured inside the callback while the licence window is open, because afterwards
            // the main window is already disposed and the test needs it for the assertions.
            MainForm main = null;
            using (var dialogs = new Dialogs(form =>
                {
                    if (form is LicenseForm)
                    {
                        // `Single` throws unless exactly one main window is open when the licence
                        // window appears.
                        main = Application.OpenForms.OfType<MainForm>().Single();
                    }
                    // Every form shown is closed. The licence window is therefore never accepted,
                    // which leads to the refusal message expected below.
                    form.Close();
                }, typeof(SplashForm), typeof(MainForm)))
            {
                // `Main` is static, so it is invoked with a null target and a single empty
                // argument array.
                Assert.True(Dialogs.Run(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] })));

                // The licence window, then the refusal, and the program has ended: nothing behind the
                // check was initialised.
                Assert.Equal(new[] { "LicenseForm", "MessageBoxForm" }, dialogs.Seen);
                // A disposed main window together with the null managers shows that the start
                // stopped at the licence check.
                Assert.True(main.IsDisposed);
                Assert.Null(main.LoginManager);
                Assert.Null(main.DatabaseManager);
                Assert.Null(main.DockingManager);
            }
        }

        [Fact]
        public void ASecondCopyHandsOverToTheFirstAndEnds()
        {
            var exe = typeof(MainForm).Assembly.Location;
            // Both copies are started back to back, so the test cannot know which one comes first
            // and looks for either one ending.
            var copies = new[] { Start(exe), Start(exe) };
            try
            {
                // Whichever copy comes second finds the first running, asks it to come forward and
                // ends; the first waits at the licence check.
                var watch = Stopwatch.StartNew();
                // Polls every 200 ms for up to 60 s until one copy has exited.
                while (!copies.Any(copy => copy.HasExited) && watch.Elapsed < TimeSpan.FromSeconds(60))
                {
                    System.Threading.Thread.Sleep(200);
                }
                // `Single` fails the test if the wait timed out with no copy ended, or if both
                // copies ended.
                var ended = copies.Single(copy => copy.HasExited);
                Assert.Equal(0, ended.ExitCode);
                // A two-second grace period, so that a late exit of the remaining copy would still
                // be caught.
                System.Threading.Thread.Sleep(2000);
                Assert.False(copies.Single(copy => copy != ended).HasExited);
            }
            finally
            {
                // Kills whatever is still running, even after a failed assertion, and waits for it
                // to exit so no copy outlives the test.
                foreach (var copy in copies.Where(copy => !copy.HasExited))
                {
                    copy.Kill();
                    copy.WaitForExit();
                }
            }
        }

        private static Process Start(string exe)
        {
            // The path is quoted so that spaces in it survive, and the working directory is the
            // program's own folder.
            return Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"")
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(exe)
                });
        }
    }
}
