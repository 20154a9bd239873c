/*
 * Wraps a service Terminal as a bindable view model that exposes SerialId and GosNo. The
 * constructor copies both values while IsInit is true. Each dependency property's change callback
 * forwards the change through OnPropertyChanged, so listeners of the base class's property
 * notification also see updates.
 */
using System.Windows;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class TerminalVm : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Set to true only while the constructor copies values; nothing in this class reads it.
        /// </summary>
        public bool IsInit { get; set; }

        public TerminalVm(Terminal terminal)
        {
            IsInit = true;

            SerialId = terminal.SerialId;
            GosNo = terminal.GosNo;

            IsInit = false;
        }
        
        #endregion

        #region Dependency Properties

        /// <summary>
        /// The route-task editor matches this value against ROUTE_TASK.TERMINAL_ID when it assigns
        /// terminals to downloaded tasks.
        /// </summary>
        public static readonly DependencyProperty SerialIdProperty =
            DependencyProperty.Register("SerialId", typeof(string), typeof(TerminalVm),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      IsSerialIdChanged));

        public string SerialId
        {
            get { return (string)GetValue(SerialIdProperty); }
            set { SetValue(SerialIdProperty, value); }
        }

        /// <summary>
        /// The != test compares the boxed values as object references; when it passes, the change
        /// is raised as a "SerialId" property change.
        /// </summary>
        private static void IsSerialIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = (TerminalVm)d;
            if (e.NewValue != e.OldValue)
            {
                sender.OnPropertyChanged("SerialId");
            }
        }

        public static readonly DependencyProperty GosNoProperty =
            DependencyProperty.Register("GosNo", typeof(string), typeof(TerminalVm),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      IsGosNoChanged));

        public string GosNo
        {
            get { return (string)GetValue(GosNoProperty); }
            set { SetValue(GosNoProperty, value); }
        }

        /// <summary>
        /// Forwards a GosNo change as a "GosNo" property change in the same way as the SerialId
        /// callback.
        /// </summary>
        private static void IsGosNoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = (TerminalVm)d;
            if (e.NewValue != e.OldValue)
            {
                sender.OnPropertyChanged("GosNo");
            }
        }

        #endregion
    }
}
