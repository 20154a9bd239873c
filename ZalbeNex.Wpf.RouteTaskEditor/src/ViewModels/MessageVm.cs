/*
 * Presents one service MESSAGE as a bindable view model: the constructor copies its fields into
 * WPF dependency properties, which the CLR properties below read and write. Nothing shown copies
 * edits back to the message.
 */
namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels {
	using System;
	using ZalbeNex.Mvvm.Core;
	using ZalbeNex.RouteMonitorService.RouteMonitorReference;
	using System.Windows;

	public class MessageVm : ViewModelBase {
		/// <summary>
		/// Each property is registered under the same name as its CLR wrapper and binds two-way by
		/// default, so a XAML binding to TEXT writes back without Mode=TwoWay.
		/// </summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("TEXT", typeof(string), typeof(MessageVm),
			new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty NoteProperty = DependencyProperty.Register("NOTE", typeof(string), typeof(MessageVm),
			new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty DateProperty = DependencyProperty.Register("DATE", typeof(DateTime?), typeof(MessageVm),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register("INTERVAL", typeof(int), typeof(MessageVm),
			new FrameworkPropertyMetadata(default(int), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty MileageProperty = DependencyProperty.Register("MILEAGE", typeof(double), typeof(MessageVm),
			new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Throws NullReferenceException when msg is null, since every field is read unchecked.
		/// </summary>
		public MessageVm(MESSAGE msg) {
			this.TEXT = msg.TEXT;
			this.NOTE = msg.NOTE;
			// ToLocalTime leaves a Local value unchanged and treats Unspecified as UTC; DATE is
			// non-null here but may later be set to null.
			this.DATE = new DateTime?(msg.DATE.ToLocalTime());
			this.INTERVAL = msg.INTERVAL;
			this.MILEAGE = msg.MILEAGE;
		}

		/// <summary>
		/// WPF bindings reach the dependency property directly and skip this wrapper, so logic
		/// added here would not run for them.
		/// </summary>
		public String TEXT {
			get { return (string)this.GetValue(MessageVm.TextProperty); }
			set { this.SetValue(MessageVm.TextProperty, value); }
		}

		public String NOTE {
			get { return (string)this.GetValue(MessageVm.NoteProperty); }
			set { this.SetValue(MessageVm.NoteProperty, value); }
		}

		public DateTime? DATE {
			get { return (DateTime?)this.GetValue(MessageVm.DateProperty); }
			set { this.SetValue(MessageVm.DateProperty, value); }
		}

		public int INTERVAL {
			get { return (int)this.GetValue(MessageVm.IntervalProperty); }
			set { this.SetValue(MessageVm.IntervalProperty, value); }
		}

		public double MILEAGE {
			get { return (double)this.GetValue(MessageVm.MileageProperty); }
			set { this.SetValue(MessageVm.MileageProperty, value); }
		}
	}
}
