using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// A time of day typed as "HH:mm" (the task's time beside its date in ZalbeNex.Wpf's AddTaskView): SelectedTime follows the
    /// text once it reads as a time, and the text shows the time set.
    /// </summary>
    public class TimePicker : TextBox
    {
        public static readonly DependencyProperty SelectedTimeProperty =
            DependencyProperty.Register("SelectedTime", typeof(TimeSpan), typeof(TimePicker),
                new FrameworkPropertyMetadata(TimeSpan.Zero, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedTimeChanged));

        public TimeSpan SelectedTime
        {
            get { return (TimeSpan)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }

        private static void SelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (TimePicker)d;
            var time = (TimeSpan)e.NewValue;
            if (picker.Text != time.ToString(@"hh\:mm"))
            {
                picker.Text = time.ToString(@"hh\:mm");
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            TimeSpan time;
            if (TimeSpan.TryParseExact(Text, @"h\:mm", CultureInfo.InvariantCulture, out time) && time.TotalDays < 1)
            {
                SelectedTime = time;
            }
        }
    }
}
