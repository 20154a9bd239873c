/*
 * Holds what one selectable report needs and builds its parameters view the first time View is
 * read, wiring that view to the item's manager and builder. RouteReportItem adds a route manager
 * and overrides the virtual SetView. Its override runs the base wiring first and then hands the
 * route manager to views that accept one.
 */
namespace ZalbeNex.Core.WpfRoutePlayer
{
	using ZalbeNex.Core.Reports.Views;
	using ZalbeNex.Core.RouteControl;
	using ZalbeNex.Data.Vehicles;
	using ZalbeNex.Reporting.Base;
	using ZalbeNex.Reporting.Options;
	using System.Drawing.Printing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	/// <summary>
	/// Pairs one report builder with its report manager; the check state is held in _isChecked. Its
	/// parameters view is made the first time it is asked for.
	/// </summary>
	public class ReportItem
	{
		protected IReportParamsView _view;

		private bool _isChecked;

		private IReportManager _reportManager;

		private IReportBuilder _reportBuilder;

		public bool IsChecked
		{
			get
			{
				return this._isChecked;
			}
			set
			{
				this._isChecked = value;
			}
		}

		public IReportManager ReportManager
		{
			get
			{
				return this._reportManager;
			}
			set
			{
				this._reportManager = value;
			}
		}

		public IReportBuilder ReportBuilder
		{
			get
			{
				return this._reportBuilder;
			}
			set
			{
				this._reportBuilder = value;
			}
		}

		public IReportParamsView View
		{
			get
			{
				// A null view is rebuilt by SetView on this read, whether it was never built or
				// was set to null through the setter. Later reads return that same view until it
				// is replaced.
				if (this._view == null)
				{
					this.SetView();
				}
				return this._view;
			}
			set
			{
				this._view = value;
			}
		}

		public ReportItem(IReportBuilder reportBuilder, IReportManager reportManager)
		{
			this._reportBuilder = reportBuilder;
			this._reportManager = reportManager;
		}

		/// <summary>
		/// The report's own parameters view, on this manager and builder.
		/// </summary>
		protected virtual void SetView()
		{
			this._view = ReportViewFactory.GetView(this._reportBuilder.ReportName);
			this._view.ReportManager = this._reportManager;
			this._view.ReportBuilder = this._reportBuilder;
		}
	}

	public class RouteReportItem : ReportItem
	{
		private RouteManager _routeManager;

		public RouteManager RouteManager
		{
			get
			{
				return this._routeManager;
			}
			set
			{
				this._routeManager = value;
			}
		}

		public RouteReportItem(IReportBuilder reportBuilder, IReportManager reportManager, RouteManager routeManager)
			: base(reportBuilder, reportManager)
		{
			this._routeManager = routeManager;
		}

		protected override void SetView()
		{
			base.SetView();
			// Only views that implement IRouteControlReportView receive the route manager; other
			// views keep just the base wiring. Changing RouteManager later does not reach a view
			// that already exists.
			var view = this._view as IRouteControlReportView;
			if (view != null)
			{
				view.RouteManager = this._routeManager;
			}
		}
	}
}
