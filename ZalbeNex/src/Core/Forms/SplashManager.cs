/*
 * Shows a splash screen on a thread of its own. BeginSplash starts that thread and waits until the
 * thread has taken the splash, and EndSplash clears the run flag and waits for the thread to end.
 * The thread fades the splash in, copies the latest SetMessage text to its status every 10 ms
 * unless paused, then fades it out, closes it and disposes it. A click on the splash ends the loop
 * just as EndSplash does. The thread object is made once, so it can be started only once.
 */
using System.Threading;
using System.Windows.Forms;
using NLog;
using ZalbeNex.Forms;
using ZalbeNex.Properties;

namespace ZalbeNex.Core.Forms
{
	public static class SplashManager
	{
		private static readonly Thread Thread;
		private static bool _doSplash;
		private static bool _pause;
		private static string _message;
	    private static readonly Logger Logger;

	    private static ISplash Splash { get; set; }

		static SplashManager() {
			Thread = new Thread(DoSplash) {
				CurrentCulture = Config.CultureInfo,
				CurrentUICulture = Config.CultureInfo
			};
			_doSplash = true;
			_message = "";
            Logger = LogManager.GetCurrentClassLogger();
		}

		private static void DoSplash(object splash)
		{
			Logger.Info("Start Splash");
			Splash = (ISplash)splash;
			Splash.Opacity = 0;
			var isDoFadein = Settings.Default.FadeinSplash;
			Splash.Show();
			Splash.Click += SplashClick;
			Splash.PanelMouseClick += SplashMouseClick;
			// At 0.03 per 20 ms, the fade takes 34 steps, about 0.7 s, to reach full opacity. A
			// click or EndSplash cuts it short.
			while (isDoFadein && Splash.Opacity < 1)
			{
				Splash.Opacity += 0.03;
				Splash.RefreshStatus();
				Thread.Sleep(20);
				if (!_doSplash)
					break;
			}
			Splash.Opacity = 1;
			while (_doSplash)
			{
				if (_pause)
				{
					Thread.Sleep(500);
					continue;
				}
				Splash.StatusText = _message;
				Splash.RefreshStatus();
				Thread.Sleep(10);
			}
			var isDoFadeout = Settings.Default.FadeoutSplash;
			while (isDoFadeout && Splash.Opacity > 0)
			{
				Splash.Opacity -= 0.03;
				Splash.RefreshStatus();
				Thread.Sleep(20);
			}
			Splash.Click -= SplashClick;
			Splash.PanelMouseClick -= SplashMouseClick;

			Splash.Close();
			if (Splash as Form != null) {
               (Splash as Form).Dispose();
			}
			Splash = null;
            Logger.Info("Start End");
		}

		private static void SplashMouseClick(object sender, MouseEventArgs e)
		{
			_doSplash = false;
		}

		private static void SplashClick(object sender, System.EventArgs e)
		{
			_doSplash = false;
		}

		public static void BeginSplash(ISplash splash)
		{
			Thread.Start(splash);
			// Splash is set by the thread itself, so this loop ends once DoSplash has started.
			while (Splash == null)
			{
				Thread.Sleep(10);
			}
		}

		public static void EndSplash()
		{
			if (Splash == null)
			    return;
		    _doSplash = false;
		    while (Thread.IsAlive)
		    {
		        Thread.Sleep(10);
		    }
		}

		public static void Pause(bool value)
		{
			_pause = value;
		}

		public static void SetMessage(string setMessage)
		{
			Logger.Info("Message Splash <{0}>", setMessage != null ? setMessage.Replace("\n", "") : null);
			_message = setMessage;
		}
	}
}
