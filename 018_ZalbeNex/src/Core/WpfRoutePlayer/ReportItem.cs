namespace ZalbeNex.Core.WpfRoutePlayer
{
	using ZalbeNex.Core.RouteControl;
	using ZalbeNex.Data.Vehicles;
	using ZalbeNex.Reporting.Base;
	using ZalbeNex.Reporting.Options;
	using Scout.Common.Localization;
	using Scout.Common.MapLogic;
	using Scout.Common.Ribbon.UI;
	using System.Drawing.Printing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	/// <summary>
	/// Pairs one report builder with its report manager; the check state is held in _isChecked.
	/// </summary>
	public class ReportItem
	{
		/// <summary>
		/// Protected so that subclasses such as RouteReportItem can set up their own parameters
		/// view.
		/// </summary>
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
			}
		}

		public IReportManager ReportManager
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public IReportBuilder ReportBuilder
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public IReportParamsView View
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Takes the builder and the manager as a pair for this item.
		/// </summary>
		public ReportItem(IReportBuilder reportBuilder, IReportManager reportManager)
		{
		}

		protected virtual void SetView()
		{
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
			}
		}

		/// <summary>
		/// Overrides the base view setup for route reports, which also carry a RouteManager.
		/// </summary>
		protected override void SetView()
		{
		}
	}
}
