/*
 * Wraps a ROUTE_TASK entity for WPF binding. Each editable field is a two-way dependency property
 * whose change callback raises PropertyChanged and writes the new value straight back into the
 * entity. The constructor copies the entity's fields into these properties, then builds a
 * ControlPointVm for each control point and resolves geo zones from GeoZoneGroupsDs.Model.
 * ControlPoints subscribes to every point added to it; when a tracked point property changes, the
 * point's whole field set is copied back into its own entity. Messages rebuilds its list from the
 * entity on each read.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using ZalbeNex.Wpf.RouteTaskEditor.Models;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
	public class RouteTaskVm : ViewModelBase
	{
		#region Fields
		/// <summary>
		/// Created lazily by ControlPoints, which also hooks OnControlPointsChanged to it.
		/// </summary>
		private ObservableCollection<ControlPointVm> _controlPoints;
		/// <summary>
		/// One collection is kept for the object's lifetime; Messages refills it rather than
		/// replacing it, so bindings keep holding the same instance.
		/// </summary>
		private readonly ObservableCollection<MessageVm> _messages = new ObservableCollection<MessageVm>();
		#endregion

		#region Public Properties

		/// <summary>
		/// Target of every change callback; it must be non-null before any wrapped property is set
		/// or Messages is read.
		/// </summary>
		public ROUTE_TASK RouteTask { get; set; }

		public ObservableCollection<ControlPointVm> ControlPoints
		{
			get
			{
				if (_controlPoints == null)
				{
					_controlPoints = new ObservableCollection<ControlPointVm>();
					// Hooked before any item is added, so the points the constructor adds also get
					// their PropertyChanged handlers.
					_controlPoints.CollectionChanged += OnControlPointsChanged;
				}
				return _controlPoints;
			}
		}

		public ObservableCollection<MessageVm> Messages
		{
			get
			{
				// Cleared and refilled on each read, so the list mirrors RouteTask.MESSAGES at
				// that moment and every read creates new MessageVm objects.
				_messages.Clear();
				foreach (MESSAGE message in RouteTask.MESSAGES)
				{
				    _messages.Add(new MessageVm(message));
				}
				return _messages;
			}
		}
		#endregion

		#region Property Identifiers

		/// <summary>
		/// Defaults to "-" and has no entity field, so its callback only notifies bindings.
		/// </summary>
		public static readonly DependencyProperty ControlPointsVisitedProperty = DependencyProperty.Register(
			"ControlPointsVisited",
			typeof(string),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				"-",
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsControlPointsVisitedChanged));

		public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
			"DESCRIPTION",
			typeof(string),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				string.Empty,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsDescriptionChanged));

		/// <summary>
		/// The default is evaluated once, when the type is first initialised, as 20:00 of the
		/// previous day; the constructor then replaces it with the entity's time.
		/// </summary>
		public static readonly DependencyProperty StartTimeProperty = DependencyProperty.Register(
			"START_TIME",
			typeof(DateTime),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				DateTime.Today.AddDays(-1).AddHours(20),
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsStartTimeChanged));

		/// <summary>
		/// Also fixed at type initialisation, as 19:59:59 of that day, so the two defaults span one
		/// day ending just before 20:00.
		/// </summary>
		public static readonly DependencyProperty FinishTimeProperty = DependencyProperty.Register(
			"FINISH_TIME",
			typeof(DateTime),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 19, 59, 59),
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsFinishTimeChanged));

		/// <summary>
		/// The constructor never sets this, so TERMINAL_ID and GOSNO on the entity change only when
		/// a terminal is assigned later.
		/// </summary>
		public static readonly DependencyProperty TerminalProperty = DependencyProperty.Register(
			"TERMINAL",
			typeof(TerminalVm),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsTerminalChanged));

		/// <summary>
		/// As with TERMINAL, the constructor leaves this null; ID_ROUTE changes only when a route
		/// is assigned.
		/// </summary>
		public static readonly DependencyProperty RouteProperty = DependencyProperty.Register(
			"ROUTE",
			typeof(RouteVm),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsRouteChanged));

		public static readonly DependencyProperty ClosureTypeProperty = DependencyProperty.Register(
			"CLOSURE_TYPE",
			typeof(int),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				0,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsClosureTypeChanged));

		public static readonly DependencyProperty CpOrderFlagProperty = DependencyProperty.Register(
			"CP_ORDER_FLAG",
			typeof(int),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				0,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsCpOrderFlagChanged));

		public static readonly DependencyProperty ConditionsProperty = DependencyProperty.Register(
			"CONDITIONS",
			typeof(int),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				0,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsConditionsChanged));

		public static readonly DependencyProperty StatusProperty = DependencyProperty.Register(
			"STATUS",
			typeof(RouteTaskStatus),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				RouteTaskStatus.Planned,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsStatusChanged));

		public static readonly DependencyProperty DriverNameProperty = DependencyProperty.Register(
			"DRIVER_NAME",
			typeof(string),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsDriverNameChanged));

		public static readonly DependencyProperty DriverContactsProperty = DependencyProperty.Register(
			"DRIVER_CONTACTS",
			typeof(string),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsDriverContactsChanged));

		/// <summary>
		/// Has no change callback, so it raises no PropertyChanged and writes nothing to the
		/// entity.
		/// </summary>
		public static readonly DependencyProperty RowColorProperty = DependencyProperty.Register(
			"RowColor",
			typeof(Brush),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// The task's colour by its control points' states, which the monitoring sets.
		/// </summary>
		public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
			"Color",
			typeof(Brush),
			typeof(RouteTaskVm),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				IsColorChanged));

		#endregion

		#region Ctor

		public RouteTaskVm(ROUTE_TASK routeTask)
		{
			RouteTask = routeTask;

			// WPF runs each callback only when the value differs from the current one, so a field
			// equal to its default skips the write-back. The entity already holds that value.
			DESCRIPTION = routeTask.DESCRIPTION;
			START_TIME = routeTask.START_TIME;
			FINISH_TIME = routeTask.FINISH_TIME;
			// Stored as int for binding; IsClosureTypeChanged casts it back to
			// RouteTaskClosureType.
			CLOSURE_TYPE = (int)routeTask.CLOSURE_TYPE;
			CP_ORDER_FLAG = routeTask.CP_ORDER_FLAG;
			CONDITIONS = routeTask.CLOSURE_CONDITIONS;
			STATUS = routeTask.STATUS;
			DRIVER_NAME = routeTask.DRIVER_NAME;
			DRIVER_CONTACTS = routeTask.DRIVER_CONTACTS;

			if (routeTask.CONTROL_POINTS != null)
			{
				foreach (var cp in routeTask.CONTROL_POINTS)
				{
					// Points with a zone id are matched against the loaded zone groups; points
					// without one are added as they are.
					if (cp.ID_GEO_ZONE.HasValue)
					{
						var groups = GeoZoneGroupsDs.Model;
						if (groups != null)
						{
							var cpVm = new ControlPointVm(cp);
							// The Zone null check stops searching later groups once an earlier
							// group has supplied the zone.
							foreach (GeoZoneGroup geoZoneets in groups)
							{
								if (cpVm.Zone == null)
								{
									foreach (GeoZone geoZone in geoZoneets.GeoZones)
									{
										// A point is added only where a zone's IdOnServer equals
										// its ID_GEO_ZONE, so a point whose id matches no loaded
										// zone is left out of ControlPoints.
										if (geoZone.IdOnServer == cp.ID_GEO_ZONE)
										{
											cpVm.Zone = geoZone;
											ControlPoints.Add(cpVm);
										}
									}
								}
							}

						}
						else
						{
							// With no zone groups loaded, the point is kept but has no Zone.
							ControlPoints.Add(new ControlPointVm(cp));
						}
					}
					else
					{
						ControlPoints.Add(new ControlPointVm(cp));
					}
				}
			}
		}
		#endregion

		#region Property Wrappers

		private static void IsColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			// Color is display state only: it notifies bindings and writes nothing to the entity.
			if (e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("Color");
			}
		}

		public Brush Color
		{
			get { return (Brush)GetValue(ColorProperty); }
			set { SetValue(ColorProperty, value); }
		}

		public string ControlPointsVisited
		{
			get { return (string)GetValue(ControlPointsVisitedProperty); }
			set { SetValue(ControlPointsVisitedProperty, value); }
		}
		private static void IsControlPointsVisitedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("ControlPointsVisited");
			}
		}

		public string DESCRIPTION
		{
			get { return (string)GetValue(DescriptionProperty); }
			set { SetValue(DescriptionProperty, value); }
		}
		private static void IsDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			// A null value is never written back, so setting null raises no notification and
			// leaves the entity's previous text in place.
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("DESCRIPTION");
				routeTask.RouteTask.DESCRIPTION = (string) e.NewValue;
			}
		}

		public DateTime START_TIME
		{
			get { return (DateTime)GetValue(StartTimeProperty); }
			set { SetValue(StartTimeProperty, value); }
		}
		private static void IsStartTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("START_TIME");
				routeTask.RouteTask.START_TIME = (DateTime) e.NewValue;
			}
		}

		public DateTime FINISH_TIME
		{
			get { return (DateTime)GetValue(FinishTimeProperty); }
			set { SetValue(FinishTimeProperty, value); }
		}
		private static void IsFinishTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("FINISH_TIME");
				routeTask.RouteTask.FINISH_TIME = (DateTime) e.NewValue;
			}
		}

		public TerminalVm TERMINAL
		{
			get { return (TerminalVm)GetValue(TerminalProperty); }
			set { SetValue(TerminalProperty, value); }
		}
		private static void IsTerminalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("TERMINAL");
				// Serial id and GOSNO both come from the assigned terminal; setting null skips
				// this and leaves the entity's previous terminal fields.
				routeTask.RouteTask.TERMINAL_ID = ((TerminalVm) e.NewValue).SerialId;
				routeTask.RouteTask.GOSNO = ((TerminalVm)e.NewValue).GosNo;
			}
		}

		public RouteVm ROUTE
		{
			get { return (RouteVm)GetValue(RouteProperty); }
			set { SetValue(RouteProperty, value); }
		}
		private static void IsRouteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("ROUTE");
				// Only the route's ID is stored on the entity, not the route object.
				routeTask.RouteTask.ID_ROUTE = ((RouteVm)e.NewValue).ID;
			}
		}

		public int CLOSURE_TYPE
		{
			get { return (int)GetValue(ClosureTypeProperty); }
			set { SetValue(ClosureTypeProperty, value); }
		}
		private static void IsClosureTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("CLOSURE_TYPE");
				// Example: setting CLOSURE_TYPE to 1 stores (RouteTaskClosureType)1 on the entity.
				routeTask.RouteTask.CLOSURE_TYPE = (RouteTaskClosureType) e.NewValue;
			}
		}

		public int CP_ORDER_FLAG
		{
			get { return (int)GetValue(CpOrderFlagProperty); }
			set { SetValue(CpOrderFlagProperty, value); }
		}
		private static void IsCpOrderFlagChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("CP_ORDER_FLAG");
				routeTask.RouteTask.CP_ORDER_FLAG = (int) e.NewValue;
			}
		}

		public int CONDITIONS
		{
			get { return (int)GetValue(ConditionsProperty); }
			set { SetValue(ConditionsProperty, value); }
		}
		private static void IsConditionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("CONDITIONS");
				// Writes to the entity's CLOSURE_CONDITIONS field, which CONDITIONS wraps.
				routeTask.RouteTask.CLOSURE_CONDITIONS = (int) e.NewValue;
			}
		}

		public RouteTaskStatus STATUS
		{
			get { return (RouteTaskStatus)GetValue(StatusProperty); }
			set { SetValue(StatusProperty, value); }
		}
		private static void IsStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("STATUS");
				routeTask.RouteTask.STATUS = (RouteTaskStatus) e.NewValue;
			}
		}

		public string DRIVER_NAME
		{
			get { return (string)GetValue(DriverNameProperty); }
			set { SetValue(DriverNameProperty, value); }
		}
		private static void IsDriverNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("DRIVER_NAME");
				routeTask.RouteTask.DRIVER_NAME = (string) e.NewValue;
			}
		}

		public string DRIVER_CONTACTS
		{
			get { return (string)GetValue(DriverContactsProperty); }
			set { SetValue(DriverContactsProperty, value); }
		}
		private static void IsDriverContactsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var routeTask = (RouteTaskVm)d;
			if (e.NewValue != null && e.NewValue != e.OldValue)
			{
				routeTask.OnPropertyChanged("DRIVER_CONTACTS");
				routeTask.RouteTask.DRIVER_CONTACTS = (string) e.NewValue;
			}
		}

		public Brush RowColor
		{
			get { return (Brush)GetValue(RowColorProperty); }
			set { SetValue(RowColorProperty, value); }
		}

		#endregion

		/// <summary>
		/// Attaches ControlPointPropertyChanged to each added point and detaches it from each
		/// removed one, so edits on points in the collection reach their entities.
		/// </summary>
		private void OnControlPointsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null && e.NewItems.Count != 0)
			{
				foreach (ControlPointVm point in e.NewItems)
					point.PropertyChanged += ControlPointPropertyChanged;
			}
			if (e.OldItems != null && e.OldItems.Count != 0)
			{
				foreach (ControlPointVm point in e.OldItems)
					point.PropertyChanged -= ControlPointPropertyChanged;
			}
		}

		/// <summary>
		/// When any of the fourteen listed properties changes, all fourteen fields are copied into
		/// the point's entity, not just the changed one. Other property names are ignored.
		/// </summary>
		internal void ControlPointPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var controlPointVm = (ControlPointVm) sender;
			if (e.PropertyName == "DESCRIPTION"
			    || e.PropertyName == "LAT"
			    || e.PropertyName == "LON"
			    || e.PropertyName == "POINT_ORDER"
			    || e.PropertyName == "RADIUS"
			    || e.PropertyName == "ADDRESS"
			    || e.PropertyName == "PARKING_TIME"
			    || e.PropertyName == "TIME_IN_FROM"
			    || e.PropertyName == "TIME_IN_TO"
			    || e.PropertyName == "TIME_OUT_FROM"
			    || e.PropertyName == "TIME_OUT_TO"
			    || e.PropertyName == "ACTUAL_TIME_IN"
			    || e.PropertyName == "ACTUAL_TIME_OUT"
			    || e.PropertyName == "ID_GEO_ZONE"
			    )
			{
				controlPointVm.Point.DESCRIPTION = controlPointVm.DESCRIPTION;
				controlPointVm.Point.LAT = controlPointVm.LAT;
				controlPointVm.Point.LON = controlPointVm.LON;
				// POINT_ORDER on the view model maps to CP_ORDER on the entity.
				controlPointVm.Point.CP_ORDER = controlPointVm.POINT_ORDER;
				controlPointVm.Point.RADIUS = controlPointVm.RADIUS;
				controlPointVm.Point.ADDRESS = controlPointVm.ADDRESS;
				controlPointVm.Point.PARKING_TIME = controlPointVm.PARKING_TIME;
				controlPointVm.Point.TIME_IN_FROM = controlPointVm.TIME_IN_FROM;
				controlPointVm.Point.TIME_IN_TO = controlPointVm.TIME_IN_TO;
				controlPointVm.Point.TIME_OUT_FROM = controlPointVm.TIME_OUT_FROM;
				controlPointVm.Point.TIME_OUT_TO = controlPointVm.TIME_OUT_TO;
				controlPointVm.Point.ACTUAL_TIME_IN = controlPointVm.ACTUAL_TIME_IN;
				controlPointVm.Point.ACTUAL_TIME_OUT = controlPointVm.ACTUAL_TIME_OUT;
				controlPointVm.Point.ID_GEO_ZONE = controlPointVm.ID_GEO_ZONE;
			}
		}
	}
}
