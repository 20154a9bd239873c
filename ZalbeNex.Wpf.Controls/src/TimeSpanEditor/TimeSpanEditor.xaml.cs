/*
 * A WPF user control that edits a TimeSpan through separate hour and minute numeric fields, kept
 * between MinTime and MaxTime. SelectedTime is the public value, and its change handler splits it
 * into the private SelectedHour and SelectedMinute dependency properties. Their own change
 * handlers rebuild SelectedTime and narrow the minute field's limits. The limits are stored only
 * as the Minimum and Maximum of the numeric controls, through MaxHours, MinHours, MaxMinutes and
 * MinMinutes. Key handlers move focus between the fields and filter keys, and a separate spin
 * control steps whichever field last received focus.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
namespace ZalbeNex.Wpf.Controls.TimeSpanEditor {
	public partial class TimeSpanEditor : UserControl
	{
		/// <summary>
		/// Field that the spin buttons step; it stays null until either field first gets focus, and
		/// until then ButtonsUpDown steps the hours field.
		/// </summary>
		RadNumericUpDown _currentControl;

		public TimeSpanEditor()
		{
			InitializeComponent();
			this.HoursNumericUpDown.KeyDown += HoursKeyDown;
			this.HoursNumericUpDown.KeyUp += HoursKeyUp;
			// Recording the focused field on GotFocus lets the spin buttons target it.
			this.HoursNumericUpDown.GotFocus += NumericUpDownLostFocus;
			this.HoursNumericUpDown.DataContext = this;
			this.MinutesNumericUpDown.KeyDown += MinutesKeyDown;
			this.MinutesNumericUpDown.KeyUp += MinutesKeyUp;
			this.MinutesNumericUpDown.GotFocus += NumericUpDownLostFocus;
			this.MinutesNumericUpDown.DataContext = this;
			// The full int range means the spin control never reaches a bound, so it keeps raising
			// ValueChanged in both directions; only the direction of each change is used, never
			// its value.
			this.ButtonsUpDown.Minimum = Int32.MinValue;
			this.ButtonsUpDown.Maximum = Int32.MaxValue;
			this.ButtonsUpDown.ValueChanged += ButtonsUpDownValueChanged;
		}

		void NumericUpDownLostFocus(object sender, RoutedEventArgs e)
		{
			_currentControl = sender as RadNumericUpDown;
		}

		/// <summary>
		/// Compares the old and new spin values to choose a direction, then moves the target field
		/// by one within its own Minimum and Maximum. For example, old 5 and new 6 with hours at 3
		/// and Maximum 99 sets hours to 4. Any other change, including one where either value is
		/// null, takes the decrease branch.
		/// </summary>
		void ButtonsUpDownValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
		{
			if (_currentControl != null)
			{
				// A hidden field is not stepped.
				if (_currentControl.Visibility == Visibility.Visible)
				{
					//Increase:
					if (e.OldValue < e.NewValue && e.OldValue.HasValue && e.NewValue.HasValue)
					{
						if (_currentControl.Value < _currentControl.Maximum && _currentControl.Value.HasValue)
						{
							_currentControl.Value = _currentControl.Value + 1;
							return;
						}
					}
					//Decrease:
					else
					{
						if (_currentControl.Value > _currentControl.Minimum && _currentControl.Value.HasValue)
						{
							_currentControl.Value = _currentControl.Value - 1;
							return;
						}
					}
				}
			}
			else
			{
				// With no focused field yet, only the hours field is stepped, and only while it is
				// visible.
				if (this.HoursNumericUpDown.Visibility == Visibility.Visible)
				{
					//Increase:
					if (e.OldValue < e.NewValue && e.OldValue.HasValue && e.NewValue.HasValue)
					{
						if (this.HoursNumericUpDown.Value < this.HoursNumericUpDown.Maximum && this.HoursNumericUpDown.Value.HasValue)
						{
							this.HoursNumericUpDown.Value = this.HoursNumericUpDown.Value + 1;
						}
					}
					//Decrease:
					else
					{
						if (this.HoursNumericUpDown.Value > this.HoursNumericUpDown.Minimum && this.HoursNumericUpDown.Value.HasValue)
						{
							this.HoursNumericUpDown.Value = this.HoursNumericUpDown.Value - 1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Right goes to hours when they are shown and to minutes otherwise, and Left goes to
		/// minutes; the key is marked handled in each case.
		/// </summary>
		void SecondsKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Right)
			{
				if (ShowHours)
				{
					this.HoursNumericUpDown.Focus();
					e.Handled = true;
				}
				else
				{
					this.MinutesNumericUpDown.Focus();
					e.Handled = true;
				}
			}
			else if (e.Key == Key.Left)
			{
				this.MinutesNumericUpDown.Focus();
				e.Handled = true;
			}
			
		}
		/// <summary>
		/// Arrow keys jump to hours when ShowHours is set; otherwise minutes keeps focus and the
		/// key falls through to the auto-advance check below.
		/// </summary>
		void MinutesKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Right)
			{
				if (ShowHours)
				{
					this.HoursNumericUpDown.Focus();
					e.Handled = true;
					return;
				}
				else
					this.MinutesNumericUpDown.Focus();
			}
			if (e.Key == Key.Left)
			{
				if (ShowHours)
				{
					this.HoursNumericUpDown.Focus();
					e.Handled = true;
					return;
				}
				else
					this.MinutesNumericUpDown.Focus();
			}
			// Auto-advance: with MaxMinutes 59 the limit is two characters, so once "45" is typed
			// any key other than Up or Down moves focus to hours.
			if (this.MinutesNumericUpDown.ContentText.Length >= MaxMinutes.ToString(CultureInfo.InvariantCulture).Length && e.Key != Key.Up && e.Key != Key.Down)
			{
				if (ShowHours)
				{
					this.HoursNumericUpDown.Focus();
					e.Handled = true;
				}
				else
					this.MinutesNumericUpDown.Focus();
			}
		}
		/// <summary>
		/// Both arrow keys switch to minutes, the only other field this control moves to.
		/// </summary>
		void HoursKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Right)
			{
				this.MinutesNumericUpDown.Focus();
				e.Handled = true;
				return;
			}
			if (e.Key == Key.Left)
			{
				this.MinutesNumericUpDown.Focus();
				e.Handled = true;
				return;
			}
			// With MaxHours 99, typing "12" fills both digit places and focus moves on to minutes.
			if (this.HoursNumericUpDown.ContentText.Length >= MaxHours.ToString(CultureInfo.InvariantCulture).Length && e.Key != Key.Up && e.Key != Key.Down)
			{
				this.MinutesNumericUpDown.Focus();
				e.Handled = true;
			}
		}

		void HoursKeyDown(object sender, KeyEventArgs e)
		{
			HandleKeyDown(this.HoursNumericUpDown, MaxHours, e);
		}



		void MinutesKeyDown(object sender, KeyEventArgs e)
		{
			HandleKeyDown(this.MinutesNumericUpDown, MaxMinutes, e);
		}

		/// <summary>
		/// Sign keys and Tab are always swallowed. When the inner text is already as long as the
		/// maximum's digit count and nothing is selected, the key is also marked handled. With
		/// MaxHours 99 this stops a third digit, while selected text can still be typed over.
		/// </summary>
		void HandleKeyDown(RadNumericUpDown control, int maxValue, KeyEventArgs e)
		{
			if (e.Key == Key.OemMinus || e.Key == Key.OemPlus || e.Key == Key.Subtract || e.Key == Key.Tab || e.Key == Key.Add)
			{
				e.Handled = true;
				return;
			}
			// ChildrenOfType searches the control's visual tree; if no TextBox is found, the
			// length limit is not applied.
			var textbox = control.ChildrenOfType<TextBox>().FirstOrDefault();
			if (textbox != null && textbox.Text.Length >= maxValue.ToString(CultureInfo.InvariantCulture).Length && textbox.SelectionLength == 0)
			{
				e.Handled = true;
			}
		}

		#region Properties

		public TimeSpan MinTime
		{
			get { return ((TimeSpan)GetValue(MinTimeProperty)); }
			set { SetValue(MinTimeProperty, value); }
		}

		public static readonly DependencyProperty MinTimeProperty =
			DependencyProperty.Register("MinTime", typeof(TimeSpan), typeof(TimeSpanEditor),
										new PropertyMetadata(TimeSpan.Zero, MinTimePropertyChanged));

		/// <summary>
		/// Pushes MaxTime and SelectedTime up so that neither falls below the new minimum; each of
		/// those sets runs its own change handler. It then recomputes the lower limits of both
		/// fields.
		/// </summary>
		static void MinTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var sender = d as TimeSpanEditor;
			if (sender != null)
			{
				if (sender.MinTime > sender.MaxTime)
				{
					sender.MaxTime = sender.MinTime;
				}
				if (sender.SelectedTime < sender.MinTime)
				{
					sender.SelectedTime = sender.MinTime;
				}
				// Whole hours including days: a MinTime of 1 day 2 hours 30 minutes gives 26.
				sender.MinHours = sender.MinTime.Days * 24 + sender.MinTime.Hours;
				// If the range spans more than 59 minutes or crosses an hour, the minutes field may
				// go down to 0. Otherwise it is limited to the smaller minute part. For example,
				// 1:10 to 1:40 spans 30 minutes, so MinMinutes is 10.
				sender.MinMinutes = sender.MaxTime.TotalMinutes - sender.MinTime.TotalMinutes > 59 || (int)sender.MaxTime.TotalHours != (int)sender.MinTime.TotalHours ? (0) : Math.Min(sender.MinTime.Minutes, sender.MaxTime.Minutes);
			}
		}

		public TimeSpan MaxTime
		{
			get { return ((TimeSpan)GetValue(MaxTimeProperty)); }
			set { SetValue(MaxTimeProperty, value); }
		}

		public static readonly DependencyProperty MaxTimeProperty =
			DependencyProperty.Register("MaxTime", typeof(TimeSpan), typeof(TimeSpanEditor),
										new PropertyMetadata(TimeSpan.FromHours(99), MaxTimePropertyChanged));

		/// <summary>
		/// Mirrors MinTimePropertyChanged: a lower MaxTime pulls MinTime and SelectedTime down, and
		/// setting MinTime also recomputes the lower limits.
		/// </summary>
		static void MaxTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var sender = d as TimeSpanEditor;
			if (sender != null)
			{
				if (sender.MinTime > sender.MaxTime)
				{
					sender.MinTime = sender.MaxTime;
				}
				if (sender.SelectedTime > sender.MaxTime)
				{
					sender.SelectedTime = sender.MaxTime;
				}
				// The default of 99 hours is 4 days 3 hours, which gives MaxHours 99.
				sender.MaxHours = sender.MaxTime.Days * 24 + sender.MaxTime.Hours;
				// This mirrors MinMinutes. For 1:10 to 1:40, MaxMinutes is 40. A span over 59
				// minutes, or one that crosses an hour, allows 59.
				sender.MaxMinutes = sender.MaxTime.TotalMinutes - sender.MinTime.TotalMinutes > 59 || (int)sender.MaxTime.TotalHours != (int)sender.MinTime.TotalHours ? (59) : Math.Max(sender.MinTime.Minutes, sender.MaxTime.Minutes);
			}
		}

		public TimeSpan SelectedTime
		{
			get { return ((TimeSpan)GetValue(SelectedTimeProperty)); }
			set { SetValue(SelectedTimeProperty, value); }
		}

		public static readonly DependencyProperty SelectedTimeProperty =
			DependencyProperty.Register("SelectedTime", typeof(TimeSpan), typeof(TimeSpanEditor),
										new PropertyMetadata(new TimeSpan(0, 0, 0), SelectedTimePropertyChanged));

		/// <summary>
		/// Clamps the value to the range; setting SelectedTime inside this handler runs it again
		/// with the clamped value. The hour field takes whole TotalHours, so 1 day 2:30 splits into
		/// hour 26 and minute 30. Each part is written only when it differs, to avoid rebuilding
		/// SelectedTime again through its callback.
		/// </summary>
		static void SelectedTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var sender = (TimeSpanEditor)d;
			if (sender.SelectedTime > sender.MaxTime)
			{
				sender.SelectedTime = sender.MaxTime;
			}
			if (sender.SelectedTime < sender.MinTime)
			{
				sender.SelectedTime = sender.MinTime;
			}
			if (sender.SelectedHour != (int)(sender.SelectedTime.TotalHours))
			{
				sender.SelectedHour = (int)(sender.SelectedTime.TotalHours);
			}
			if (sender.SelectedMinute != sender.SelectedTime.Minutes)
			{
				sender.SelectedMinute = sender.SelectedTime.Minutes;
			}
		}

		int SelectedHour
		{
			get { return ((int)GetValue(SelectedHourProperty)); }
			set { SetValue(SelectedHourProperty, value); }
		}

		/// <summary>
		/// On a new hour, the callback rebuilds SelectedTime with the same minutes and seconds,
		/// then narrows the minute range. For MinTime 1:10 and MaxTime 3:40, hour 3 allows minutes
		/// 0 to 40, hour 1 allows 10 to 59, and hour 2 allows 0 to 59.
		/// </summary>
		static readonly DependencyProperty SelectedHourProperty =
			DependencyProperty.Register("SelectedHours", typeof(int), typeof(TimeSpanEditor),
										new PropertyMetadata(0,
										  (sender, e) =>
										  {
											  var editor = (TimeSpanEditor)sender;
											  // TimeSpan accepts hours above 23, so hour 26
											  // becomes 1 day 2 hours.
											  editor.SelectedTime = new TimeSpan(editor.SelectedHour,
																				 editor.SelectedTime.Minutes,
																				 editor.SelectedTime.Seconds);
											  if (editor.SelectedHour == editor.MaxHours)
											  {
												  editor.MaxMinutes = editor.MaxTime.Minutes;
											  }
											  else
											  {
												  editor.MaxMinutes = 59;
											  }
											  if (editor.SelectedHour == editor.MinHours)
											  {
												  editor.MinMinutes = editor.MinTime.Minutes;
											  }
											  else
											  {
												  editor.MinMinutes = 0;
											  }
										  }));

		int SelectedMinute
		{
			get { return ((int)GetValue(SelectedMinuteProperty)); }
			set { SetValue(SelectedMinuteProperty, value); }
		}

		static readonly DependencyProperty SelectedMinuteProperty =
			DependencyProperty.Register("SelectedMinutes", typeof(int), typeof(TimeSpanEditor),
										new PropertyMetadata(0,
										(sender, e) =>
										{
											var editor = (TimeSpanEditor)sender;
											// Unlike the hour and second callbacks, this one sets
											// the seconds to 0.
											editor.SelectedTime = new TimeSpan((int)editor.SelectedTime.TotalHours,
																				editor.SelectedMinute, 0);
										}));

		int SelectedSecond
		{
			get { return ((int)GetValue(SelectedSecondProperty)); }
			set { SetValue(SelectedSecondProperty, value); }
		}

		static readonly DependencyProperty SelectedSecondProperty =
			DependencyProperty.Register("SelectedSeconds", typeof(int), typeof(TimeSpanEditor),
										new PropertyMetadata(0,
										(sender, e) =>
										{
											var editor = (TimeSpanEditor)sender;
											// Keeps the current hours and minutes and replaces
											// only the seconds.
											editor.SelectedTime = new TimeSpan((int)editor.SelectedTime.TotalHours,
																				editor.SelectedTime.Minutes,
																				editor.SelectedSecond);
										}));

		public bool ShowSeconds
		{
			get { return ((bool)GetValue(ShowSecondsProperty)); }
			set { SetValue(ShowSecondsProperty, value); }
		}

		static readonly DependencyProperty ShowSecondsProperty =
			DependencyProperty.Register("ShowSeconds", typeof(bool), typeof(TimeSpanEditor),
										new PropertyMetadata(true));

		/// <summary>
		/// The key-up handlers read this to decide whether arrow keys and auto-advance go to the
		/// hours field.
		/// </summary>
		public bool ShowHours
		{
			get { return ((bool)GetValue(ShowHoursProperty)); }
			set { SetValue(ShowHoursProperty, value); }
		}

		public static readonly DependencyProperty ShowHoursProperty =
			DependencyProperty.Register("ShowHours", typeof(bool), typeof(TimeSpanEditor),
										new PropertyMetadata(true));

		/// <summary>
		/// There is no backing field: the limit is the hours control's Maximum, and the getter
		/// truncates it from double to int.
		/// </summary>
		internal int MaxHours
		{
			get { return ((int)HoursNumericUpDown.Maximum); }
			set
			{
				HoursNumericUpDown.Maximum = value;
			}
		}

		internal int MinHours
		{
			get { return ((int)HoursNumericUpDown.Minimum); }
			set { HoursNumericUpDown.Minimum = value; }
		}

		/// <summary>
		/// Set both from MinTime and MaxTime changes and from each hour change, so the latest of
		/// those writes wins.
		/// </summary>
		internal int MaxMinutes
		{
			get { return ((int)MinutesNumericUpDown.Maximum); }
			set
			{
				MinutesNumericUpDown.Maximum = value;
			}
		}

		internal int MinMinutes
		{
			get { return ((int)MinutesNumericUpDown.Minimum); }
			set { MinutesNumericUpDown.Minimum = value; }
		}
		#endregion
	}
}
namespace ZalbeNex.Wpf.Controls {
	public delegate void TimeSelectedChangedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);
}
