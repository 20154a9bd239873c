/*
 * Edits a begin and an end moment, each exposed three ways: a date, a time of day, and a combined
 * DateTime. The change callbacks keep the three in step: setting a date or time rebuilds the
 * combined value, and setting the combined value splits it back into date and time. Each callback
 * writes only when the target differs, which stops the chain after one round. Begin is kept no
 * later than end on every begin change, while end is checked against begin only when the end date
 * or time picker loses focus. Setting the end time to a whole minute stretches the end to second
 * 59 of that minute.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for IntervalControl.xaml
    /// </summary>
    public partial class IntervalControl : UserControl
    {
        /// <summary>
        /// Every default built from DateTime.Now is taken once, when the type is initialized, not
        /// per instance.
        /// </summary>
        public static readonly DependencyProperty BeginDateProperty =
            DependencyProperty.Register("BeginDate", typeof(DateTime), typeof(IntervalControl),
                                        new UIPropertyMetadata(DateTime.Now, BeginDateChanged));

        public static readonly DependencyProperty BeginTimeProperty =
            DependencyProperty.Register("BeginTime", typeof(TimeSpan), typeof(IntervalControl),
                                        new UIPropertyMetadata(DateTime.Now.TimeOfDay, BeginTimeChanged));

        public static readonly DependencyProperty BeginDateTimeProperty =
            DependencyProperty.Register("BeginDateTime", typeof(DateTime), typeof(IntervalControl),
                                        new UIPropertyMetadata(DateTime.Now, BeginDateTimeChanged));

        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime), typeof(IntervalControl),
                                        new UIPropertyMetadata(DateTime.Now, EndDateChanged));

        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.Register("EndTime", typeof(TimeSpan), typeof(IntervalControl),
                                        new UIPropertyMetadata(DateTime.Now.TimeOfDay, EndTimeChanged));

        public static readonly DependencyProperty EndDateTimeProperty =
            DependencyProperty.Register("EndDateTime", typeof(DateTime), typeof(IntervalControl),
                                        new FrameworkPropertyMetadata(DateTime.Now, EndDateTimeChanged));

        //-----------------------------------------------------------------------------------------

        public DateTime BeginDate
        {
            get { return (DateTime)GetValue(BeginDateProperty); }
            set { SetValue(BeginDateProperty, value); }
        }

        private static void BeginDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                var ic   = (IntervalControl)d;
                var date = (DateTime)e.NewValue;
                // Rebuilds the combined value from the new day plus the current begin time,
                // keeping the time of day.
                if (ic.BeginDateTime.Date != date.Date)
                {
                    ic.BeginDateTime = date.Date.Add(ic.BeginTime);
                }
            }
        }

        public TimeSpan BeginTime
        {
            get { return (TimeSpan)GetValue(BeginTimeProperty); }
            set { SetValue(BeginTimeProperty, value); }
        }

        private static void BeginTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                var ic    = (IntervalControl)d;
                var value = (TimeSpan)e.NewValue;
                if (ic.BeginDateTime.TimeOfDay != value)
                {
                    // Keeps the current begin day and replaces only the time of day.
                    ic.BeginDateTime = ic.BeginDate.Add(value);
                }
            }
        }

        public DateTime BeginDateTime
        {
            get { return (DateTime)GetValue(BeginDateTimeProperty); }
            set { SetValue(BeginDateTimeProperty, value); }
        }

        private static void BeginDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                var ic    = (IntervalControl)d;
                var value = (DateTime)e.NewValue;

                // Splitting the value back into date and time ends the loop: the date and time
                // callbacks find the combined value already matching and write nothing.
                if (ic.BeginDate != value.Date)
                {
                    ic.BeginDate = value.Date;
                }
                if (ic.BeginTime != value.TimeOfDay)
                {
                    ic.BeginTime = value.TimeOfDay;
                }

                // Runs after every begin change, so a later begin pushes the end forward.
                ic.CheckBeginDateTime();
            }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        private static void EndDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                var ic    = (IntervalControl)d;
                var value = (DateTime)e.NewValue;
                if (ic.EndDateTime.Date != value.Date)
                {
                    // Rebuilds the end from the new day plus the current end time.
                    ic.EndDateTime = value.Date.Add(ic.EndTime);
                }
            }
        }

        public TimeSpan EndTime
        {
            get { return (TimeSpan)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }

        private static void EndTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                var ic    = (IntervalControl)d;
                var value = (TimeSpan)e.NewValue;
                if (ic.EndDateTime.TimeOfDay != value)
                {
                    ic.EndDateTime = ic.EndDate.Add(value);
                    // добавляем 59 секунд, чтобы включить последние секунды в интервал
                    if (ic.EndDateTime.Second == 0)
                    {
                        // For example, an end time of 17:30:00 gives an end of 17:30:59; the
                        // combined-value callback then sets EndTime to 17:30:59, and this callback
                        // stops because the times now match.
                        ic.EndDateTime = ic.EndDateTime.AddSeconds(59);
                    }
                }
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                return (DateTime)GetValue(EndDateTimeProperty);
            }
            set
            {
                SetValue(EndDateTimeProperty, value);
            }
        }

        private static void EndDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                var ic    = (IntervalControl)d;
                var value = (DateTime)e.NewValue;

                // Unlike the begin side, no ordering check runs here; the end is checked only on
                // focus loss.
                if (ic.EndDate != value.Date)
                {
                    ic.EndDate = value.Date;
                }
                if (ic.EndTime != value.TimeOfDay)
                {
                    ic.EndTime = value.TimeOfDay;
                }
            }
        }

        //-----------------------------------------------------------------------------------------

        public IntervalControl()
        {
            InitializeComponent();
            // The interval starts as today from midnight to 23:59:59.
            BeginDateTime = DateTime.Now.Date;
            EndDateTime   = DateTime.Now.Date.Add(new TimeSpan(23, 59, 59));

            // Only the end pickers trigger the end check, and only when they lose focus.
            _tpEnd.LostFocus   += EndDateTimeOnLostFocus;
            _dpEnd.LostFocus   += EndDateTimeOnLostFocus;
        }

        private void EndDateTimeOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            CheckEndDateTime();
        }

        /// <summary>
        /// When begin passes end, the end moves to begin's day; it keeps its own time if that is
        /// later, otherwise it takes begin's time. For example, begin day 5 at 10:00 and end day 4
        /// at 18:00 give end day 5 at 18:00; begin day 5 at 20:00 gives end day 5 at 20:00.
        /// </summary>
        private void CheckBeginDateTime()
        {
            if (BeginDateTime > EndDateTime)
            {
                if (BeginDateTime.TimeOfDay > EndDateTime.TimeOfDay)
                {
                    EndDateTime = BeginDateTime;
                }
                else
                {
                    EndDateTime = BeginDateTime.Date.Add(EndDateTime.TimeOfDay);
                }
            }
        }

        /// <summary>
        /// Mirrors the begin check: begin moves to end's day, keeping its time if earlier,
        /// otherwise taking end's time, so begin never ends up after end.
        /// </summary>
        private void CheckEndDateTime()
        {
            if (EndDateTime < BeginDateTime)
            {
                if (EndDateTime.TimeOfDay < BeginDateTime.TimeOfDay)
                {
                    BeginDateTime = EndDateTime;
                }
                else
                {
                    BeginDateTime = EndDateTime.Date.Add(BeginDateTime.TimeOfDay);
                }
            }
        }
    }
}
