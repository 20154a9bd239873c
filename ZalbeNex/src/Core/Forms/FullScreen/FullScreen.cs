/*
 * Switches a form between its own layout and a borderless window covering the screen it is on.
 * ShowFullScreen saves the border, window state and normal-state bounds before covering the
 * screen, and HideFullScreen puts them back and clears the flag. While the flag is set, the
 * Activated and Deactivate events switch between the two layouts, so the screen stays covered only
 * while the form is active.
 */
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Core.Forms.FullScreen
{
	public class FullScreen
	{
		private readonly Form _form;
		private FormWindowState _formWindowState;
		private FormBorderStyle _formBorderState;
		private Rectangle _formBounds;
		private bool _fullScreenFlag;
		private readonly FullScreenBackForm _backForm;

		public FullScreen(IPluginHost host, Form form)
		{
			_form = form;
		}

		public void HideFullScreen()
		{
			if (_fullScreenFlag) {
				ResetTaskBar();
				_form.FormBorderStyle = _formBorderState;
				// Bounds go back before the window state, so a form saved as maximized is
				// maximized again, with the saved rectangle as its normal size.
				_form.Bounds = _formBounds;
				_form.WindowState = _formWindowState;
				_fullScreenFlag = false;
			}

			if (_backForm != null && !_backForm.IsDisposed) {
				_backForm.Close();
				_backForm.Dispose();
			}
		}

		/// <summary>
		/// Whether the form is in full screen.
		/// </summary>
		public bool IsFullScreen
		{
			get { return _fullScreenFlag; }
		}

		/// <summary>
		/// Saves the form's border, bounds and window state, then spreads the form, without its border, over
		/// the screen it is on.
		/// </summary>
		public void ShowFullScreen()
		{
			_formWindowState = _form.WindowState;
			_formBorderState = _form.FormBorderStyle;
			// A maximized or minimized form gives its normal-state rectangle through
			// RestoreBounds, so a restore never uses a screen-sized maximized rectangle as the
			// normal bounds.
			_formBounds = _form.WindowState == FormWindowState.Normal ? _form.Bounds : _form.RestoreBounds;
			_form.WindowState = FormWindowState.Normal;
			_form.FormBorderStyle = FormBorderStyle.None;
			_form.Bounds = Screen.FromControl(_form).Bounds;
			_fullScreenFlag = true;

			_form.Activated += delegate {
				if (_fullScreenFlag) {
					_form.WindowState = FormWindowState.Normal;
					_form.FormBorderStyle = FormBorderStyle.None;
					_form.Bounds = Screen.FromControl(_form).Bounds;
				}
			};

			_form.Deactivate += delegate {
				if (_fullScreenFlag) {
					ResetTaskBar();
					_form.FormBorderStyle = _formBorderState;
					_form.Bounds = _formBounds;
					_form.WindowState = _formWindowState;
				}
			};
		}

		public void ResetTaskBar()
		{
		}
	}
}
