using System;
using System.Threading;
using System.Windows.Forms;
using Manco.Licensing;
using Scout.Common.Libraries.Utils;
using ZalbeNex.Core;
using ZalbeNex.Data;
using ZalbeNex.Properties;
using ZalbeNex.UI;
using NLog;

namespace ZalbeNex
{
   static class Program
    {
       /// <summary>
       /// Logger used to log unhandled errors (like exceptions).
       /// </summary>
       public static readonly NLog.Logger UnhandledExceptionLogger;

       /// <summary>
       /// Gets or sets a value indicating whether this is license reset.
       /// </summary>
       /// <value>
       /// 	<c>true</c> if this is license reset; otherwise, <c>false</c>.
       /// </value>
      public static bool IsLicenseReset { get; set; }

        static Program()
        {
            // The static constructor runs before Main, so this logger exists before any handler
            // below can be raised.
            UnhandledExceptionLogger = LogManager.GetLogger("UnhandledExceptionLogger");
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // If argument "reset" is given then flag a license reset
            if (args != null && args.Length > 0 && args[0] == "reset")
            {
                // Only the first argument is checked, and the match is exact and case-sensitive.
                IsLicenseReset = true;
            }


            // Culture is set before any form is created so that formatting and resources on the UI
            // thread follow the configured culture.
            Thread.CurrentThread.CurrentCulture = Config.CultureInfo;
            Thread.CurrentThread.CurrentUICulture = Config.CultureInfo;

            ThreadExceptionHandler wth = new ThreadExceptionHandler();
            // Add the event handler for handling UI thread exceptions to the event.
            Application.ThreadException += wth.ApplicationThreadException;

            AppDomain.CurrentDomain.UnhandledException += new
                UnhandledExceptionEventHandler(CurrentDomainUnhandledException);

            // Visual styles and the text rendering default must be set before the first window is
            // created; the rendering default throws if a window already exists.
            Application.EnableVisualStyles();

            Application.SetCompatibleTextRenderingDefault(false);

            ConfigLoader.StartupGate.Touch();

            // The running check comes after the startup step, so a second copy still touches the
            // gate before handing over to the running instance and exiting.
            if (SingleApplication.IsAlreadyRunning())
            {
                SingleApplication.SwitchToCurrentInstance();
                return;
            }

            Application.Run(new MainForm());
        }

        /// <summary>
        /// An error outside the UI thread ends the program: it is logged and shown first.
        /// </summary>
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ThreadExceptionHandler.ShowFatalError(e.ExceptionObject as Exception);
        }
    }

  
    public class ThreadExceptionHandler
    {
        public void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowFatalError(e.Exception);
        }

        /// <summary>
        /// Logs the error through Program.UnhandledExceptionLogger and shows it to the user.
        /// </summary>
        internal static void ShowFatalError(Exception exception)
        {
            Program.UnhandledExceptionLogger.Fatal(exception, "Unhandled exception");
            MessageBoxAdv.Show(Resources.ApplicationThreadException_FatalError + Environment.NewLine + (exception != null ? exception.Message : null),
                Resources.ApplicationThreadException_FatalErrorTitle, MessageBoxButtons.OK);
        }
    }
}
