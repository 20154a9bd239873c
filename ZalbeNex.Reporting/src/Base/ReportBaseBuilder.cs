/*
 * Base class for report builders: Build runs the subclass's MakeReport and turns the outcome into
 * a cancelled, empty, finished or error status. PreviewReport then opens a view for that result
 * and registers it with the report manager. It loads a Stimulsoft template from the Reports
 * folder, renders and shows it, and can export it to a file. DisplayReportRoute and
 * DisplayReportCars prepare the map and record a start time, which the GetPicture overloads use
 * before copying the map into the report object's MapView. CreateRoute loads track points through
 * the manager and processes them into a Route. ReportManager, the ReportForms list and that start
 * time are the shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NLog;
using ZalbeNex.Data.Demo.Utils;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Ingit;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Properties;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using TimeFormatType = ZalbeNex.Reporting.ReportHelpers.TimeFormatType;
using Point = System.Drawing.Point;


namespace ZalbeNex.Reporting.Base
{
	/// <summary>
	/// XML отчета
	/// </summary>
	public abstract class ReportBaseBuilder : IReportBuilder
	{
		/// <summary>
		/// Set by DisplayReportRoute and DisplayReportCars; the vehicle GetPicture overload
		/// compares it with the current time to decide whether to wait.
		/// </summary>
		private DateTime _beginGetImage;
		/// <summary>
		/// These delegate signatures match the two GetPicture overloads.
		/// </summary>
		protected delegate void GetPictureDelegate(Route route, IMapElement reportObject, Image image);
		protected delegate void GetCarsPictureDelegate(RouteRendererVehicleStateCollection vehicleStates, IMapElement reportObject);

		#region Properties

		/// <summary>
		/// Имя построителя отчета
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Имя файла
		/// </summary>
		public string ReportName { get; set; }

		/// <summary>
		/// Описание построителя отчета
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Менеджер отчетов
		/// </summary>
		public IReportManager ReportManager { get; set; }

		/// <summary>
		/// Окна отчетов
		/// </summary>
		public List<IReportView> ReportForms { get; set; }

		/// <summary>
		/// Окно графического отчета
		/// </summary>
		public IReportZedGraphView ReportGraphForm { get; set; }


		#endregion

		#region Props

		/// <summary>
		/// Формат моточасов
		/// </summary>
		protected TimeFormatType MotoHoursFormat { get { return ReportManager.ReportsFile.MotoHoursFormat; } }


		/// <summary>
		/// Запущен процесс остановки построения отчета
		/// </summary>
		public bool CancellationPending
		{
			// Without a manager, cancellation is never reported.
			get { return ReportManager != null && ReportManager.CancellationPending; }
		}


		/// <summary>
		/// Окно отчета
		/// </summary>
		protected IReportView GetView(int viewId)
		{
			// Returns null when no open view has this id; views are added to ReportForms only by
			// PreviewReport.
			return ReportForms.Where(v => v.ViewId == viewId).FirstOrDefault();
		}
		#endregion

		#region Ctor
		protected ReportBaseBuilder()
		{
			// Created here so GetView and PreviewReport work before any view has been opened.
			ReportForms = new List<IReportView>();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Построить отчет
		/// </summary>
		/// <param name="reportOptions">Опции построения отчета</param>
		/// <returns>Результат построения отчета</returns>
		public ReportBuilderResult Build(object reportOptions)
		{
			var result = new ReportBuilderResult { Builder = this, ReportOptions = reportOptions };

			// Progress starts at zero before MakeReport runs; UpdateProgress does nothing when no
			// manager is attached.
			UpdateProgress(0.0, Resources.Reports_LoadingData);
			try
			{
				result.ReportObject = MakeReport(reportOptions);
				// A null report means either a cancelled or an empty build: with the manager's
				// pending flag set the status is Cancelled, otherwise Empty.
				if (result.ReportObject == null)
				{
					if (CancellationPending)
					{
						result.Status = new CancelledReportStatus();
					}
					else
					{
						result.Status = new EmptyReportStatus();
					}
				}
				else
				{
					result.Status = new FinishedReportStatus();
				}

			}
			catch (Exception ex)
			{
				// Exceptions from MakeReport do not leave Build; only their message is kept in the
				// error status.
				result.Status = new ErrorReportStatus(ex.Message);
			}

			return result;
		}


		/// <summary>
		/// Строим отчет
		/// </summary>
		/// <param name="reportParams">опции</param>
		/// <returns>объект отчета</returns>
		protected abstract ReportBaseObject MakeReport(object reportParams);

		/// <summary>
		/// Отображаем отчет
		/// </summary>
		/// <param name="result">опции</param>
		/// <param name="reportName">имя шаблона отчета</param>
		/// <returns>окно отчета</returns>
		protected IReportView PreviewReport(ReportBuilderResult result, string reportName)
		{
			// Needs ReportManager set, and the created view must be a Form or the cast throws.
			var view = ReportManager.CreateView(this);
			var form = ((Form)view);
			form.FormClosing += ReportFormClosing;

			// The report object takes the view's id so it can later be matched to its window
			// through GetView.
			result.ReportObject.ViewId = view.ViewId;
			view.ReportResult = result;

			ReportForms.Add(view);
			ReportManager.ReportRoutes.Add(view.ReportRoute);
			ReportManager.ReportEvents.Add(view.EventPoints);

			// These Stimulsoft settings are static and apply to every report rendered afterwards
			// in the process.
			StiOptions.Dictionary.BusinessObjects.MaxLevel = 5;
			StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType =
				StiPropertiesProcessingType.All;
			StiOptions.Engine.DefaultTextQualityMode = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;

			#region export

			var report = new StiReport();
			try
			{
				ReportManager.CheckReportsDirectory(Application.StartupPath);

				// The template path is the startup folder, then "\Reports\", the template name and
				// "Report.mrt"; for the name "Trip" this gives ...\Reports\TripReport.mrt.
				report.Load(string.Format("{0}{1}{2}", Application.StartupPath + "\\Reports\\", reportName, "Report.mrt"));
				// The template must refer to its data source by the name "ReportObject".
				report.RegData("ReportObject", result.ReportObject);

				report.Render(false);
				view.RegReport(report, result);
				view.Text = result.ReportObject.TabText;
				view.ShowDocument();

				// Export happens after the document is shown. The file path is PathExportFile and
				// FileName joined with no separator, so PathExportFile must end with one.
				if (result.ReportObject.IsExportInFile)
				{
					var fileName = result.ReportObject.PathExportFile + result.ReportObject.FileName;
					report.ExportDocument(
						result.ReportObject.FormatExportFile,
						fileName);
				}

				return view;
			}

			catch (Exception ex)
			{
				throw ex;
			}
			#endregion
			
		}

		private static NLog.Logger _logger = NLog.LogManager.GetLogger("ReportBuilder");
		/// <summary>
		/// Each closing form is unhooked and disposed, then a full collection and finalizer pass
		/// runs.
		/// </summary>
		private void ReportFormClosing(object sender, FormClosingEventArgs e)
		{
			var form = (Form)sender;
			form.FormClosing -= ReportFormClosing;
			form.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Writes to Reports\&lt;name&gt;.report under the startup folder; failures are logged and
		/// not thrown.
		/// </summary>
		public void SaveReportToXml(Object reportObject, String name)
		{
			try
			{
				var xmlRepot = new XmlReport { ReportObject = reportObject };

				ZalbeNex.Reporting.ReportHelpers.Serializer.Serialize(
					string.Format("{0}{1}{2}", Application.StartupPath + "\\Reports\\", name , ".report"),
					xmlRepot);
			}
			catch (Exception ex)
			{
				_logger.Error("SaveReportToXml: " + ex.Message);
			}
		}

		protected void UpdateProgress(double persent, string message)
		{
			if (ReportManager != null)
			{
				ReportManager.UpdateProgress(persent, message);
			}
		}

		/// <summary>
		/// Показать отрисовку результата построения отчета
		/// </summary>
		/// <param name="result">результат построения отчета</param>
		public virtual void PreviewReport(ReportBuilderResult result)
		{
			// A null result or report shows nothing. Otherwise the subclass hook ModifyReportView
			// runs before the click handler is attached.
			if (result != null && result.ReportObject != null)
			{
				var view = PreviewReport(result, ReportName);
				ModifyReportView(result, view);
				view.ReportClick += ReportClick;
			}
		}


		/// <summary>
		/// Empty by default; subclasses override it to adjust the newly created view.
		/// </summary>
		protected virtual void ModifyReportView(ReportBuilderResult result, IReportView view)
		{

		}

		/// <summary>
		/// Щелчок по области отчета
		/// </summary>
		/// <param name="sender">источник</param>
		/// <param name="e">искодные данные</param>
		protected virtual void ReportClick(Object sender, ReportClickEventArgs e)
		{

		}

		/// <summary>
		/// Маршрут
		/// </summary>
		protected void DisplayReportRoute(Route route, IMapElement reportObject)
		{
			// Marks when map preparation started, for the delay check in GetPicture.
			_beginGetImage = DateTime.Now;
			IMapControl mapControl = ReportManager.GisManager.CurrentMapControl;
			IPluginHost host = ReportManager.Host;
			// The map is scaled to the route first, then the manager receives the route and the
			// map is redrawn.
			host.ScaleMap(route);
			ReportManager.RouteBuilded(route);
			mapControl.Refresh();
		}
		protected void DisplayReportCars(RouteRendererVehicleStateCollection vehicleStates, IMapElement reportObject)
		{
			_beginGetImage = DateTime.Now;
			IPluginHost host = ReportManager.Host;
			// Drawing of current states stays off until the vehicle GetPicture overload turns it
			// back on.
			host.CanDrawCurrentStates = false;

			// Each vehicle state contributes the point of its route position, and the map is
			// scaled to fit them all.
			var geoPoints=vehicleStates.Select(o=>new GeoPoint(o.VehicleRoutePoint.Lat,o.VehicleRoutePoint.Lon)).ToList();
			host.MapControl.ScaleMap(geoPoints);

			ReportManager.VehiclesToDraw = vehicleStates;
			ReportManager.GisManager.CurrentMapControl.Refresh();
		}

		/// <summary>
		/// Получить скриншот
		/// </summary>
		/// <param name="route">маршрут</param>
		/// <param name="reportObject">источник</param>
		/// <param name="image"></param>
		protected void GetPicture(Route route, IMapElement reportObject, Image image)
		{
			// Only the screenshot branch uses this width.
			int width = reportObject.MapWidth;
			IMapControl mapControl = ReportManager.GisManager.CurrentMapControl;
			Control c = mapControl.Control;
			// The Ingit control can render an exact geographic area to a file; other controls fall
			// back to a screenshot of the window.
			// (known by its map type: the plug-in is loaded from its file beside the program)
			var ingitControl = mapControl.MapType == MapType.Ingit ? mapControl : null;
			// The Ingit branch scales to every route point and converts the client corners (0,0)
			// and (width,height) to geographic coordinates. It renders that area to a temporary
			// JPEG of the client size, draws the route over it and resizes the result to the given
			// image's size.
			if (ingitControl != null)
			{
				var allPoints = route.AllPoints.Select(point => new GeoPoint { Lat = point.Lat, Lon = point.Lon }).ToList();
				ingitControl.ScaleMap(allPoints);

				double x1;
				double y1;
				ingitControl.Dev2Geo(0, 0, out x1, out y1);
				var size=mapControl.ClientSize;
				int x2 = size.Width, y2 = mapControl.ClientSize.Height;
				double geoX2;
				double geoY2;
				ingitControl.Dev2Geo(x2, y2, out geoX2, out geoY2);

				string cadr = Directory.GetCurrentDirectory() + "\\temp129Img.jpg";
				ingitControl.GetBitmap(cadr, x1, y1, geoX2, geoY2, x2, y2, 5);
				// The loaded bitmap is disposed after resizing; only the resized copy is kept in
				// MapView.
				using (var bmp = new Bitmap(cadr))
				{
					using (var grp = Graphics.FromImage(bmp))
					{
						RouteRenderer.DrawRoute(route, grp, mapControl, false);
						grp.Save();
					}
					var length = image.Width;
					var bmp2 = ImageCreator.Resize(bmp, length, image.Height);
					reportObject.MapView = bmp2;
				}
				// Deleted after the bitmap is disposed, because a GDI+ bitmap loaded from a file
				// keeps that file locked while it is alive.
				File.Delete(cadr);
			}
			else
			{
				var host = ReportManager.Host;

				// Other controls are captured from their on-screen pixels after a five-second
				// pause. The capture is scaled to MapWidth with its aspect ratio kept: an 800×600
				// control with width 400 gives 400×300.
				Thread.Sleep(5000);
				var bmp = new Bitmap(c.Width, c.Height);
				c.DrawToBitmap(bmp, new Rectangle(Point.Empty, c.Size));
				reportObject.MapView = new Bitmap(bmp, width, width * bmp.Height / bmp.Width);
				((CollectionBase)host.Routes).Clear();
				mapControl.Refresh();

			}

		}

		/// <summary>
		/// Получить скриншот
		/// </summary>
		/// <param name="vehicleStates">состояния автомобилей</param>
		/// <param name="reportObject">источник</param>
		protected void GetPicture(RouteRendererVehicleStateCollection vehicleStates, IMapElement reportObject)
		{
			// If less than two seconds have passed since DisplayReportCars, this waits four
			// seconds; otherwise the capture is taken at once.
			if (DateTime.Now-_beginGetImage<TimeSpan.FromSeconds(2))
			{
				Thread.Sleep(4000);
			}
			int width = reportObject.MapWidth;
			IMapControl mapControl = ReportManager.GisManager.CurrentMapControl;
			Control c = mapControl.Control;

			IPluginHost host = ReportManager.Host;
			
			var bmp = new Bitmap(c.Width, c.Height);
			c.DrawToBitmap(bmp, new Rectangle(Point.Empty, c.Size));
			// The height follows the control's aspect ratio using integer division, for example
			// 1024×700 at width 300 gives 205.
			reportObject.MapView = new Bitmap(bmp, width, width * bmp.Height / bmp.Width);

			// This reverses what DisplayReportCars set up, so the map returns to drawing current
			// states.
			vehicleStates.Draw = false;
			host.CanDrawCurrentStates = true;
			
			mapControl.Refresh();
		}

		/// <summary>
		/// Сформировать маршрут
		/// </summary>
		/// <param name="vehicle">объект автомобиль</param>
		/// <param name="beginDateTime">начало интервала</param>
		/// <param name="endDateTime">конец интервала</param>
		/// <param name="byDay">признак группировки по дням</param>
		/// <returns>Объект Маршрут</returns>
		protected Route CreateRoute(Vehicle vehicle, DateTime beginDateTime, DateTime endDateTime, bool byDay = false)
		{
			// An inverted interval returns an empty Route without loading any track data.
			if (beginDateTime > endDateTime)
			{
				return new Route();
			}
			var points = LoadDataTrack(vehicle.Terminal, beginDateTime, endDateTime);
			var route = new Route(vehicle.Terminal, beginDateTime, endDateTime, points);
		    // byDay selects per-day processing; both paths use the vehicle's filter options.
		    if (byDay)
		    {
                route.ProcessDataByDays(vehicle.Params.FilterOptions);
		    }
		    else
		    {
                route.ProcessData(vehicle.Params.FilterOptions);
		    }
			return route;
		}

		protected List<RoutePoint> LoadDataTrack(Terminal terminal, DateTime begindate, DateTime enddate)
		{
			// Whether demo data is used comes from the manager's configuration; the host's current
			// date controller is passed along as well.
			return DemoHelpService.LoadDataTrack(terminal, ReportManager!=null && ReportManager.Config.IsDemo, begindate, enddate, ReportManager.Host.CurrentDateController);
		}

		#endregion
	}
}
