/*
 * Builds a route-control report that compares where vehicles actually went with the stops their
 * issue timetable planned. MakeReport picks one of two paths: per selected control route, where
 * each month timetable row names a vehicle and the issue it runs that day, or per selected
 * vehicle, where each route is asked for that vehicle's issue. Both paths cut the period into
 * calendar days and call MakeDayReport for each match. MakeDayReport loads and filters track
 * points, derives the actual zone formulars, and merges them with the planned ones in
 * ProcessFormulars. It then turns the merged list into rows and counts trips and distance per
 * shift. Progress goes through UpdateProgress, and CancellationPending is polled between units of
 * work.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Data;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Every day entry produced by either path goes into the DayReports list of a single
    /// RouteControlReportObject, with one entry for each vehicle, control route and day that has a
    /// matching issue.
    /// </summary>
    public class RouteControlReportBuilder : ReportBaseBuilder
    {
        #region .ctor

        /// <summary>
        /// The display name and description come from resources; ReportName is the fixed key
        /// "RouteTrips".
        /// </summary>
        public RouteControlReportBuilder()
        {
            Name = Resources.RouteControlReportBuilder_Name;
            Description = Resources.RouteControlReportBuilder_Description;
            ReportName = "RouteTrips";
        }

        #endregion .ctor

        #region Methods

        #region Protected Methods

        /// <summary>
        /// The cast is explicit, so an options object of any other type throws InvalidCastException
        /// before either path runs.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportOptions)
        {
            RouteControlReportParams options = (RouteControlReportParams) reportOptions;

            // The routes flag is tested first, so when both flags are set only the routes report
            // is built.
            if (options.BuildRoutesReport)
                return MakeRoutesReport(options);
            if (options.BuildVehiclesReport)
                return MakeVehiclesReport(options);

            // Neither flag set means no report is produced.
            return null;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Сформировать отчет по ТС.
        /// </summary>
        private ReportBaseObject MakeVehiclesReport(RouteControlReportParams options)
        {
            // For each selected vehicle, the period is walked one calendar day at a time. For each
            // route in AllTracks that holds an issue for the vehicle's registration number on that
            // date, one day report is appended. Unlike the routes path, an empty vehicle list
            // returns null rather than a header-only report.
            RouteControlReportObject resultReport = new RouteControlReportObject
                                            {
                                                Name = Name,
                                                TabText =
                                                    string.Format(
                                                        Resources.RouteControlReportBuilder_MakeVehiclesReport_Grouped,
                                                        Name.ToLower())
                                            };

            // Any exception raised while building discards the whole report and yields null, so
            // callers never receive a partly filled result.
            try
            {
                //Заполняем шапку отчета
                resultReport.BeginDateTime = options.Begin;
                resultReport.EndDateTime = options.End;
                // The header fields are set before the body is checked, but on the null return
                // below they are lost together with the object.
                resultReport.ReportColumns = options.ReportColumns;
                //Заполняем тело отчета для всех выбранных объектов
                if (options.Vehicles.Count == 0)
                    return null;

                // The outer loop goes per vehicle, so progress and cancellation are handled at
                // vehicle granularity.
                for (int i = 0; i < options.Vehicles.Count; i++)
                {
                    // Cancellation is polled once per vehicle, not per day or per route; a
                    // cancelled run returns null and drops the days already built.
                    if (CancellationPending)
                        return null;

                    Vehicle vehicle = options.Vehicles[i];

                    //Составляем интервалы дат (начало-конец)  по дням из выбранного периода
                    DateTime beginDt = options.Begin;
                    // The first interval keeps the time of day of Begin and ends at 23:59:59 of
                    // that date. Example: Begin 08:00 on day 10 and End 12:00 on day 12 give three
                    // intervals: day 10 from 08:00, day 11 in full, and day 12 up to 12:00.
                    DateTime endDt = beginDt.Date.Add(new TimeSpan(23, 59, 59));

                    // The do-while body runs at least once, even when Begin is not earlier than
                    // End.
                    do
                    {
                        //Есди конечная дата больше даты окончания из параметров, то берем ее за конец интервала
                        if (endDt > options.End)
                            endDt = options.End;

                        //Маршруты контрольные
                        foreach (RouteTrack controlTrack in options.AllTracks)
                        {
                            //Получить выезд из расчета контрольного маршрута и регистрационного номера
                            //Если в контрольном маршруте нет выезда с таким номером, то null.
                            var issueTable = controlTrack.FindIssueTable(vehicle.RegNumber, beginDt.Date,
                                                                         options.IssueGroup);
                            // A route with no issue for this number on this date is skipped. A
                            // vehicle without a terminal is also skipped, because the terminal is
                            // what MakeDayReport loads the track from.
                            if ((issueTable == null) || (vehicle.Terminal == null))
                                continue;

                            //Обработка объекта (построение отчета для объекта)
                            MakeDayReport(resultReport, vehicle.Terminal, beginDt, endDt, controlTrack, issueTable,
                                          vehicle, options);
                        }


                        //Переходим к следующему интервалу дат
                        beginDt = beginDt.Date.AddDays(1).Date;
                        // Following days start at midnight. The loop stops once that midnight is
                        // not earlier than End, so an End of exactly 00:00 on day 12 ends the walk
                        // after day 11.
                        endDt = beginDt.Date.Add(new TimeSpan(23, 59, 59));
                    } while (beginDt < options.End);

                    // Progress is computed from the index before it advances. With 4 vehicles it
                    // reports 0, 25, 50 and 75, and the 100 below is only reported after the loop.
                    double progress = ((double) (i*100))/options.Vehicles.Count;
                    UpdateProgress(progress, Resources.Reports_DataProcess);
                }

                // A full 100 is reported once every vehicle is done.
                UpdateProgress(100, Resources.Reports_DataProcess);
            }
            catch(Exception)
            {
                // The exception itself is neither logged nor rethrown; null is the only signal to
                // the caller.
                return null;
            }
            return resultReport;
        }

        /// <summary>
        /// Сформировать отчет по выбранным контрольным маршрутам
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        private ReportBaseObject MakeRoutesReport(RouteControlReportParams options)
        {
            //Создание объекта отчета
            RouteControlReportObject resultReport = new RouteControlReportObject
                                            {
                                                Name = Name,
                                                TabText = "Групповой " + Name.ToLower()
                                            };

            // As in the vehicles path, an exception anywhere in the loop discards the report and
            // returns null.
            try
            {
                //Заполняем шапку отчета
                resultReport.BeginDateTime = options.Begin;
                resultReport.EndDateTime = options.End;
                // ReportColumns is passed through from the options unchanged.
                resultReport.ReportColumns = options.ReportColumns;

                //Заполняем тело отчета для всех выбранных объектов
                var tracks = options.Tracks;
                // An empty route list returns the report with only its header filled. The vehicles
                // path returns null in the same case.
                if (options.Tracks.Count == 0)
                    return resultReport;

                // Each selected route is processed over the whole period before the next route
                // starts.
                for (int r = 0; r < tracks.Count; r++)
                {
                    // This check catches cancellation between routes; the check inside the day
                    // loop catches it between days.
                    if (CancellationPending)
                        return null;

                    RouteTrack controlTrack = tracks[r];

                    //Прогресс формирования по трек-файлам
                    double percentStage = 100.0/tracks.Count;
                    // Each route owns an equal slice of the 0–100 range. With 4 routes, route
                    // index 2 starts at 50 and its slice is 25 wide.
                    double progressStart = (double) (r*100)/tracks.Count;
                    UpdateProgress(progressStart, Resources.Reports_DataProcess);

                    //Составляем интервалы дат (начало-конец) по дням из выбранного периода
                    DateTime beginDt = resultReport.BeginDateTime;
                    // Days are cut the same way as in the vehicles path, but the loop stops on a
                    // different test, described below.
                    DateTime endDt = beginDt.Date.Add(new TimeSpan(23, 59, 59));

                    // Cancellation is polled at the start of every day, and the run returns null
                    // if it is set.
                    do
                    {
                        //Выход если операция была отменена.
                        if (CancellationPending)
                            return null;

                        //Есди конечная дата больше даты окончания из параметров, то берем ее за конец интервала
                        if (endDt > resultReport.EndDateTime)
                            endDt = resultReport.EndDateTime;

                        //Формирование имени (находим таблицу расписания по нужному расчету и месяцу)
                        string tableName = string.Format("{0} {1}", beginDt.ToString("MMMM"), beginDt.Year);

                        // The timetable for a day is the data table named by the month name in the
                        // current culture's format, a space, and the four-digit year. A missing
                        // table silently skips every day of that month for this route.
                        if (controlTrack.TimeTableDataSet.Tables.Contains(tableName))
                        {
                            //Колекция выездов
                            var issues = options.IssueGroup == 0 ? controlTrack.IssueDataSet : controlTrack.IceIssueDataSet;

                            //Расписание контрольного маршрута
                            DataTable timeTable = controlTrack.TimeTableDataSet.Tables[tableName];

                            //Порядковый номер дня месяца
                            int day = beginDt.Day;

                            //Получить список которые должны были быть на линии в этот день
                            //Пробегает по строкам таблицы
                            var reader = timeTable.CreateDataReader();
                            // The counter only drives progress; rows are consumed in the
                            // timetable's own order.
                            int counter = 1;
                            while (reader.Read())
                            {
                                // Progress within the route's slice restarts on every day of the
                                // month. With 10 rows, row 3 and a 25-wide slice, it adds 30% of
                                // 25, which is 7.5, to the slice start.
                                int rowCount = timeTable.Rows.Count;
                                if (rowCount > 0)
                                {
                                    double currentProgress = (double) (counter*100)/rowCount;
                                    currentProgress = currentProgress*percentStage/100;
                                    UpdateProgress(progressStart + currentProgress, Resources.Reports_DataProcess);
                                }
                                counter++;

                                Vehicle currentVehicle = null;
                                //Первый столбец должен содержать регистрационный номер
                                if (reader.IsDBNull(0))
                                    continue;

                                //Значение регистрационного номера в первом столбце равен текущему
                                //значению объекта. Если да, то заходим в трек. Если нет-берем следующий объект выбранных
                                //для формирования отчета.
                                string regNomer = reader.GetString(0);
                                // The registration number in column 0 is matched exactly against
                                // all vehicles known to ReportManager. Only the first match is
                                // used, and rows naming an unknown number are skipped.
                                List<Vehicle> vehicles = ReportManager.Vehicles.Where(o => o.RegNumber == regNomer).ToList();
                                if (vehicles.Count > 0)
                                    currentVehicle = vehicles.First();
                                if (currentVehicle == null)
                                    continue;

                                //Проверка дня месяца что бы он не выходил за пределы макс количества дней в месяце
                                if (reader.IsDBNull(day))
                                    continue;

                                // The column whose index equals the day of the month holds that
                                // day's issue number as text. Blank or non-numeric cells mean the
                                // vehicle has no issue that day.
                                string issueNumberString = reader.GetString(day);
                                int IssueNumber;
                                if (!int.TryParse(issueNumberString, out IssueNumber))
                                    continue;
                                // The issue table name is rebuilt from the parsed number, so cell
                                // values "07" and "7" both point to the issue numbered 7.
                                string issueName = string.Format("Выпуск №{0}", IssueNumber);

                                //Если в трек-файле есть выезд с предполагаемым номером
                                if (!(issues.Tables.Contains(issueName)))
                                    continue;

                                // The table comes from the ordinary issue set when IssueGroup is 0
                                // and from the Ice set for any other value, the same split
                                // MakeDayReport uses for the issue objects.
                                DataTable issue = issues.Tables[issueName];

                                //Обработка объекта (построение отчета для объекта)
                                if(currentVehicle.Terminal != null)
                                    MakeDayReport(resultReport, currentVehicle.Terminal, beginDt, endDt, controlTrack, issue,
                                              currentVehicle, options);
                            }
                        }

                        // endDt was clipped to End above, so this branch always advances to the
                        // next day. The while test then ends the walk once the next day's 23:59:59
                        // lies beyond End.
                        if (endDt <= resultReport.EndDateTime)
                        {
                            //Переходим к следующему интервалу дат
                            beginDt = beginDt.AddDays(1).Date;
                            endDt = beginDt.Date.Add(new TimeSpan(23, 59, 59));
                        }
                    } while (endDt <= resultReport.EndDateTime);
                }
            }
            catch (Exception)
            {
                // Exceptions thrown by data readers or day processing end up here and null is
                // returned.
                return null;
            }
            return resultReport;
        }

        /// <summary>
        /// Построить часть огчета для объекта за день.
        /// </summary>
        /// <param name="report">Отчет.</param>
        /// <param name="terminal">Пульт. Обеспечение построения из трекфайла.</param>
        /// <param name="beginDt">Дата и время начала.</param>
        /// <param name="endDt">Дата и время окончания.</param>
        /// <param name="controlTrack">Контрольная трасса.</param>
        /// <param name="issueTable">Выезд объекта по контрольной трассе.</param>
        /// <param name="vehicle">ТС, по которому формируем отчет.</param>
        /// <param name="options">Параметры для формирования.</param>
        private void MakeDayReport(RouteControlReportObject report, Terminal terminal, DateTime beginDt,
                                   DateTime endDt, RouteTrack controlTrack, DataTable issueTable, Vehicle vehicle,
                                   RouteControlReportParams options)
        {
            // 1. Часть отчета выезда. Создать
            var vehicleDayReport = new VehicleObjectDayReport
                                   {
                                       Date = beginDt.Date,
                                       RouteName = controlTrack.Name,
                                       IssueName = issueTable.TableName,
                                       ObjectName = vehicle.RegNumber
                                   };
            // The entry is added to the report first and filled in place afterwards. After that,
            // the track is loaded and filtered, actual zone visits are derived, the visits are
            // merged with the plan, rows are written, and trip counts and distances are summed for
            // the whole day and per shift.
            report.DayReports.Add(vehicleDayReport);

            //2. Коллекция выездов в контрольном маршруте
            var currentIssues = options.IssueGroup == 0 ? controlTrack.Issues : controlTrack.IceIssues;

            //3. Получить треки
            var points = LoadDataTrack(terminal, beginDt, endDt);
            //Производим фильтрацию данные по настройкам объекта
            points = RouteDataProcessor.GetValidPoints(points, vehicle.Params.FilterOptions.ValidSatelliteCount,
                                                       vehicle.Params.FilterOptions.IsFilterFixPoint);

            //4. Обрабатываем треки и формуляры для этого объекта (маршрута)
            var route = new Route(terminal, beginDt, endDt, points);

            // The route is processed with the vehicle's own filter options before its periods and
            // distances are read below.
            var filterOptions = vehicle.Params.FilterOptions;
            // ProcessDataByDays must run before route.Periods and the distance calls are used.
            route.ProcessDataByDays(filterOptions);

            //5. Часть отчета по формулярам зон (остатки). Создать
            List<IMapZone> zones = new List<IMapZone>();
            // The route's zones are copied into a list of IMapZone to pass them on. The foreach
            // casts each element to MapZone, so an element of another type would throw
            // InvalidCastException.
            foreach (MapZone zone in controlTrack.Zones)
            {
                zones.Add(zone);
            }

            //Приведем ZoneFormular
            TimeSpan delta = TimeSpan.FromSeconds(options.MinTimeBetweenVisits);

            // MinTimeBetweenVisits is given in seconds and is passed as a TimeSpan; the formulars
            // come from the processed route periods, not from the raw points.
            var reportFormulars = RouteDataProcessor.FillZonesFormular(route.Periods, zones, true, delta);

            // The issue object is looked up by the same table name in the ordinary or Ice
            // collection, chosen by IssueGroup.
            var issue = currentIssues[issueTable.TableName];
            string issueInfo = issue.Comment;
            // The label is the table name, followed by the issue comment in parentheses when the
            // comment is not blank, then the non-working-day suffix when that flag is set.
            vehicleDayReport.IssueName = issueTable.TableName;
            if (issueInfo != null)
                if (issueInfo.Trim() != string.Empty)
                    vehicleDayReport.IssueName = vehicleDayReport.IssueName + "(" + issueInfo + ")";

            if( issue.NonWorkDay )
                vehicleDayReport.IssueName += " - Выпуск выходного дня";

            //Расчетные формуляры. Отобразить в отчете
            var planFormulars = RouteControlHelper.FillPlanFormulars(controlTrack.Zones, issueTable, beginDt.Date);
            //Формуляры зон. Отобразить в отчете, если указано
            if (options.IsShowZoneFormulars)
            {
                // The raw planned and actual formulars are shown only on request; the merged rows
                // below are always added.
                vehicleDayReport.PlanFromulars.AddRange(planFormulars);
                vehicleDayReport.RealFromulars.AddRange(reportFormulars);
            }

            //Преобразуем плановые формуляры в выходной
            var processedFormulars = ProcessFormulars(planFormulars, reportFormulars, issue, options.Differense);

            // Each merged formular becomes zero, one or several rows, depending on its type, the
            // day interval and IsOnlyWrongs.
            foreach (ZoneFormular formular in processedFormulars)
            {
                AddReportFormular(vehicleDayReport, formular, options, beginDt, endDt);
            }

            int planTrips = 0;
            int factTrips = 0;
            // The day totals are counted over every merged formular, whatever shift it falls in.
            CalcTripCount(processedFormulars, out planTrips, out factTrips);

            //Расчет пробегов
            double distance = (route.Distance);
            //Расчет пробегов по сменам
            if (issue.Shifts.Count > 1)
            {
                // With several shifts, each shift gets the distance driven between its start and
                // end times on this date, and trips counted only among formulars planned inside
                // that shift.
                for (int i = 0; i < issue.Shifts.Count; i++)
                {
                    Issue.IssueShift shift = issue.Shifts[i];
                    double d = route.CalcDistanceInInterval(beginDt.Date.Add(shift.Begin), beginDt.Date.Add(shift.End));

                    int planTripsShift = 0; //количество поездок по плану
                    int factTripsShift = 0; //количество поездок реально сделанных
                    CalcTripCount(processedFormulars, out planTripsShift, out factTripsShift, shift.Begin, shift.End);

                    //Формирование отчета
                    var shiftResult = new ShiftResult
                    {
                        ShiftName = string.Format("За {0}-ю смену", i + 1),
                        Stage = d,
                        PlanTrips = planTripsShift,
                        FactTrips = factTripsShift
                    };
                    vehicleDayReport.ShiftResults.Add(shiftResult);
                }
            }else if (issue.Shifts.Count == 1)
            {
                // With one shift, only the distance is limited to the shift window; the trip
                // figures are the whole-day totals. An issue with no shifts adds no shift results.
                var shift = issue.Shifts[0];
                double d = route.CalcDistanceInInterval(beginDt.Date.Add(shift.Begin), beginDt.Date.Add(shift.End));

                //Формирование отчета
                var shiftResult = new ShiftResult
                {
                    ShiftName = "За смену",
                    Stage = d,
                    PlanTrips = planTrips,
                    FactTrips = factTrips
                };
                vehicleDayReport.ShiftResults.Add(shiftResult);
            }

            vehicleDayReport.PlanTrips = planTrips;
            vehicleDayReport.FactTrips = factTrips;
            // TotalStage is the distance of the whole interval, not the sum of the shift
            // distances.
            vehicleDayReport.TotalStage = distance;
        }

        /// <summary>
        /// Turns one merged formular into report rows. Planned-stop formulars outside the day
        /// interval are dropped. Break markers are dropped only if their span does not overlap the
        /// interval at all. Shift markers are never dropped here.
        /// </summary>
        private void AddReportFormular(VehicleObjectDayReport dayReport, ZoneFormular formular, 
            RouteControlReportParams options, DateTime beginDt, DateTime endDt)
        {
            if (formular.ZoneType != ZoneFormularType.Break && formular.ZoneType != ZoneFormularType.Shift)
            if (formular.PlanDateTime < beginDt || formular.PlanDateTime > endDt)
                return;
            
            // A break that overlaps the interval only partly is still shown.
            if (formular.ZoneType == ZoneFormularType.Break && formular.ZoneType != ZoneFormularType.Shift)
                if (formular.InputDateTime > endDt || formular.OutputDateTime < beginDt)
                    return;

            bool isOnlyWrong = options.IsOnlyWrongs;

            // These default texts are built for every type; several branches below overwrite them.
            string planTime = formular.PlanDateTime.ToString("HH:mm:ss");

            string inputTime = "---";
            // DateTime.MinValue marks a time that was never recorded and is shown as "---".
            if (formular.InputDateTime != DateTime.MinValue)
                inputTime = formular.InputDateTime.ToString("HH:mm:ss");

            string outputTime = "---";
            if (formular.OutputDateTime != DateTime.MinValue)
                outputTime = formular.OutputDateTime.ToString("HH:mm:ss");

            string inputSpan = "---";
            // Spans of six hours or more are shown as "---". Negative spans pass this test and
            // print with a minus sign. Example: planned at 08:00 and entered at 08:03 gives
            // -00:03:00.
            if (formular.InputSpan < new TimeSpan(6, 0, 0))
                inputSpan = formular.InputSpan.ToString();

            string outputSpan = "---";
            if (formular.OutputSpan < new TimeSpan(6, 0, 0))
                outputSpan = formular.OutputSpan.ToString();

            string zoneName = "";
            if (formular.Zone != null)
                zoneName = formular.Zone.ZoneName;

            var reportFormular = new ReportFormular
            {
                ZoneName = zoneName,
                PlanTime = planTime,
                InputTime = inputTime,
                OutputTime = outputTime,
                InputSpan = inputSpan,
                OutputSpan = outputSpan
            };
            // FormularType carries the row style: 0 on time, 1 unplanned zone, 2 deviation or
            // leaving the route, 4 missed, 5 break, 6 shift. Any type without a case here adds no
            // row.
            switch (formular.ZoneType)
            {
                case ZoneFormularType.PlanZone:
                    // Lateness is judged by the absolute output span against MaxDeltaTime minutes.
                    // With a limit of 5 minutes, leaving 6 minutes off plan gives type 2, while
                    // exactly 5 minutes gives type 0 because the test is strict.
                    var absSpan = new TimeSpan(Math.Abs(formular.OutputSpan.Ticks));
                    var absInSpan = new TimeSpan(Math.Abs(formular.InputSpan.Ticks));
                    var maxSpan = new TimeSpan(0, options.MaxDeltaTime, 0);

                    // IsOnlyWrongs filters only planned stops: stops within tolerance are dropped
                    // and deviations are kept. Rows of all other types are added regardless of the
                    // option.
                    if (isOnlyWrong)
                    {
                        if( absSpan <= maxSpan)        
                            return;

                        reportFormular.FormularType = 2; //Выделять строку желтым
                        dayReport.ReportFormulars.Add(reportFormular);
                        return;
                    }

                    if (absSpan > maxSpan)
                    {
                        reportFormular.FormularType = 2; //Выделять строку желтым
                        dayReport.ReportFormulars.Add(reportFormular);
                    }
                    else
                    {
                        reportFormular.FormularType = 0;
                        dayReport.ReportFormulars.Add(reportFormular);
                    }
                    break;
                case ZoneFormularType.NonPlanZone: //Выделять строку голубым
                    // Without a zone, the name stays empty.
                    if (formular.Zone != null)
                        reportFormular.ZoneName = "Зона не по плану - " + formular.Zone.ZoneName;

                    reportFormular.FormularType = 1;
                    dayReport.ReportFormulars.Add(reportFormular);
                    break;
                case ZoneFormularType.Fatal: //Выделять строку желтым
                    // The zone name is replaced by the resource text only when a zone is attached;
                    // otherwise it stays empty.
                    if (formular.Zone != null)
                        reportFormular.ZoneName = Resources.RouteControlReportBuilder_AddReportFormular_DescentWithRoute;

                    reportFormular.FormularType = 2;
                    dayReport.ReportFormulars.Add(reportFormular);
                    break;
                case ZoneFormularType.Middle: //Выделять строку розовым
                    if (formular.Zone != null)
                        reportFormular.ZoneName = formular.Zone.ZoneName;

                    // A missed stop shows only its planned time of day; all four actual-time
                    // fields are replaced with placeholders.
                    reportFormular.PlanTime = formular.PlanDateTime.TimeOfDay.ToString();
                    
                    reportFormular.InputTime = "--:--:--";
                    reportFormular.OutputTime = "--:--:--";
                    reportFormular.InputSpan = "--:--:--";
                    reportFormular.OutputSpan = "--:--:--";
                    reportFormular.FormularType = 4;

                    dayReport.ReportFormulars.Add(reportFormular);
                    break;
                case ZoneFormularType.Break:
                    // A break produces a header row with its start and end, followed by one row
                    // per actual visit that InsertBreaks attached to it. Any last visit that
                    // CheckLastBreakFormular moved out of the break is not listed here.
                    reportFormular.ZoneName = string.Format("{0}: с {1} - по {2}",
                                              Resources.RouteControlReportBuilder_AddReportFormular_Lunch,
                                              formular.InputDateTime.ToString("HH:mm"),
                                              formular.OutputDateTime.ToString("HH:mm"));

                    reportFormular.PlanTime = string.Empty;
                    reportFormular.InputTime = string.Empty;
                    reportFormular.OutputTime = string.Empty;
                    reportFormular.InputSpan = string.Empty;
                    reportFormular.OutputSpan = string.Empty;
                    reportFormular.FormularType = 5;//Выделять голубым
                    
                    dayReport.ReportFormulars.Add(reportFormular);

                    // Attached visits appear in the order InsertBreaks added them, which is the
                    // order of the actual formulars.
                    foreach (ZoneFormular breakFormular in formular.BreakFormulars)
                    {
                        reportFormular = new ReportFormular
                                         {
                                             ZoneName = breakFormular.Zone.ZoneName,
                                             PlanTime = "--:--:--",
                                             InputTime = breakFormular.InputDateTime.TimeOfDay.ToString(),
                                             OutputTime = breakFormular.OutputDateTime.TimeOfDay.ToString(),
                                             InputSpan = "--:--:--",
                                             OutputSpan = "--:--:--",
                                             FormularType = 5
                                         };

                        dayReport.ReportFormulars.Add(reportFormular);
                    }
                    break;
                case ZoneFormularType.Shift:
                    // Description holds the "Смена №n" text set by InsertShifts, so the header
                    // reads as the shift number with its start and end.
                    reportFormular.ZoneName = string.Format("{0}: с {1} - по {2}",
                                    formular.Description,
                                    formular.InputDateTime.ToString("HH:mm"),
                                    formular.OutputDateTime.ToString("HH:mm"));

                    reportFormular.PlanTime = string.Empty;
                    reportFormular.InputTime = string.Empty;
                    reportFormular.OutputTime = string.Empty;
                    reportFormular.InputSpan = string.Empty;
                    reportFormular.OutputSpan = string.Empty;
                    reportFormular.FormularType = 6; //Выделять малиновым 

                    dayReport.ReportFormulars.Add(reportFormular);
                    break;
            }
        }

        /// <summary>
        /// For each zone, counts the formulars whose zone name matches and returns the largest
        /// count. Zones A and B with formulars A, B, A give counts 2 and 1, so the result is 2.
        /// With no zones, Max over the empty list throws InvalidOperationException.
        /// </summary>
        private int CalcTripCount(IEnumerable<ZoneFormular> formulars, MapZoneCollection zones)
        {
            List<int> counters = new List<int>();
            foreach (MapZone zone in zones)
            {
                int counter = 0;
                foreach (ZoneFormular formular in formulars)
                {
                    if (formular.Zone == null || formular.Zone.ZoneName != zone.Name)
                        continue;

                    ++counter;
                }

                counters.Add(counter);
            }

            return counters.Max();
        }

        /// <summary>
        /// Follows the same load, match and count sequence as MakeDayReport, but takes no report
        /// object. Here actual formulars come straight from the filtered points, and filter options
        /// are read through the terminal's vehicle.
        /// </summary>
        private void BuildReport(Terminal terminal, DateTime beginDt, DateTime endDt, RouteTrack controlTrack,
                                 DataTable issueTable, Vehicle vehicle, RouteControlReportParams options)
        {
            var currentIssues = options.IssueGroup == 0 ? controlTrack.Issues : controlTrack.IceIssues;

            //3. Получить треки
            var points = LoadDataTrack(terminal, beginDt, endDt);
            points = RouteDataProcessor.GetValidPoints(points, vehicle.Params.FilterOptions.ValidSatelliteCount,
                                                       vehicle.Params.FilterOptions.IsFilterFixPoint);
            // This overload builds actual formulars from the point list and the zones directly,
            // with no route periods and no visit delta.
            var reportFormulars = RouteDataProcessor.FillZonesFormular(points, controlTrack.Zones);
            var issue = currentIssues[issueTable.TableName];
            string issueInfo = issue.Comment;
            // The text starts as registration number and issue table name, then takes the comment
            // and non-working-day suffix the same way MakeDayReport builds its label.
            string formularsStatus = string.Format("{0} - {1}", vehicle.RegNumber, issueTable.TableName);
            if (issueInfo != null)
                if (issueInfo.Trim() != string.Empty)
                    formularsStatus = formularsStatus + "(" + issueInfo + ")";

            if (issue.NonWorkDay)
                formularsStatus += " - Выпуск выходного дня";
            
            //Расчетные формуляры
            var planFormulars = RouteControlHelper.FillPlanFormulars(controlTrack.Zones, issueTable, beginDt.Date);
            if (options.IsShowZoneFormulars)
            {
                var status = string.Format("Формуляры зон. Рег. № {0}, {1}, {2}",
                                                    vehicle.RegNumber, controlTrack.Name, issue.Name);
            }

            // Merging and row handling follow exactly the same rules as in MakeDayReport.
            var processedFormulars = ProcessFormulars(planFormulars, reportFormulars, issue, options.Differense);

            foreach (ZoneFormular formular in processedFormulars)
            {
                AddReportRow(formular, options, beginDt, endDt);
            }

            int shiftPlanCounter = 0;
            int shiftRealCounter = 0;
            CalcTripCount(processedFormulars, out shiftPlanCounter, out shiftRealCounter);

            //Расчет пробегов
            var route = new Route(terminal, beginDt, endDt, points);
            var filterOptions = terminal.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterOptions);

            //Расчет пробегов и поездок по сменам
            if (issue.Shifts.Count > 1)
            {
                for (int i = 0; i < issue.Shifts.Count; i++)
                {
                    Issue.IssueShift shift = issue.Shifts[i];
                    double shiftDistance = route.CalcDistanceInInterval(beginDt.Date.Add(shift.Begin), beginDt.Date.Add(shift.End));

                    int shiftPlanCounter1 = 0;
                    int shiftRealCounter1 = 0;
                    CalcTripCount(processedFormulars,
                        out shiftPlanCounter1, out shiftRealCounter1,
                        shift.Begin, shift.End);
                }
            } else if (issue.Shifts.Count == 1)
            {
                var shift = issue.Shifts[0];
                double shiftDistance = route.CalcDistanceInInterval(beginDt.Date.Add(shift.Begin), beginDt.Date.Add(shift.End));
            }
        }

        /// <summary>
        /// Counts trips for one shift. Formulars planned before the shift start are skipped, then
        /// the rest are grouped by voyage. A voyage still running past the shift end is left out.
        /// Example shift 06:00–14:00: voyage 1 at 06:10 and 07:00, voyage 2 at 13:30 and 14:20. At
        /// 14:20 voyage 2 is still running, so only voyage 1 counts. If 14:20 belonged to voyage 3,
        /// voyage 2 would count too.
        /// </summary>
        private static void CalcTripCount(IList<ZoneFormular> reportFormulars, out int shiftPlanCounter,
                                         out int shiftRealCounter, TimeSpan begin, TimeSpan end)
        {
            List<ZoneFormular> clearFormulars = new List<ZoneFormular>();
            List<ZoneFormular> shiftFormulars = new List<ZoneFormular>();
            // The current group belongs to lastID; -1 means no voyage has started yet.
            int lastID = -1;
            bool lastInShift = true;
            foreach (ZoneFormular formular in reportFormulars)
            {
                //Формуляры до начала смены - пропускаем
                if (formular.PlanDateTime.TimeOfDay < begin)
                    continue;

                //После конца смены - выходим из цикла
                if (formular.PlanDateTime.TimeOfDay > end)
                {
                    //Если за концом смены начинается новый рейс - последний рейс завершен в смене,
                    //выходим из цикла
                    if (formular.VoyageNumber != lastID)
                        break;

                    //В противном случае - фиксируем, что последний рейс не завершился в смене
                    lastInShift = false;
                    // Leaving at the first formular past the end means later formulars are never
                    // looked at, so the list must be in planned-time order.
                    break;
                }

                // Only planned or missed stops can open a new voyage group; break and shift
                // markers join whichever group is open.
                if ((formular.ZoneType == ZoneFormularType.PlanZone) || (formular.ZoneType == ZoneFormularType.Middle))
                {
                    if (lastID != formular.VoyageNumber)
                    {
                        lastID = formular.VoyageNumber;
                        // Each time a new voyage opens, the finished group moves to
                        // clearFormulars, so only the last group can still be rejected.
                        clearFormulars.AddRange(shiftFormulars);
                        shiftFormulars.Clear();
                    }
                }

                shiftFormulars.Add(formular);
            }

            //Если работали в смене и вышли - добавляем все
            if (lastInShift)
                clearFormulars.AddRange(shiftFormulars);

            int planCounter = 0;
            int realCounter = 0;

            // The filtered list is counted by the whole-day overload.
            CalcTripCount(clearFormulars, out planCounter, out realCounter);
            shiftPlanCounter = planCounter;
            shiftRealCounter = realCounter;
        }

        /// <summary>
        /// Plan is the number of runs of equal voyage numbers; real is the number of those runs
        /// without any missed stop. Voyages 1, 1, 2 (missed), 2, 3 give plan 3 and real 2. Null or
        /// empty input gives 0 and 0.
        /// </summary>
        private static void CalcTripCount(IList<ZoneFormular> reportFormulars, out int planCounter, out int realCounter)
        {
            planCounter = 0;
            realCounter = 0;

            if (reportFormulars == null)
                return;
            if (reportFormulars.Count == 0)
                return;

            // The first voyage number is taken from the first element even if that element is a
            // break or shift marker.
            int id = reportFormulars.FirstOrDefault().VoyageNumber;
            int counter = 0;
            int successCounter = 0;

            bool hasDownTime = false;

            foreach (ZoneFormular formular in reportFormulars)
            {
                if (formular.ZoneType == ZoneFormularType.Break)
                    continue;

                if (formular.ZoneType == ZoneFormularType.Shift)
                    continue;

                // Runs are counted as contiguous blocks, so a voyage number that comes back after
                // another voyage is counted twice.
                if (id != formular.VoyageNumber)
                {
                    ++counter;
                    if (!hasDownTime)
                        ++successCounter;

                    hasDownTime = false;

                    id = formular.VoyageNumber;
                }


                // The missed flag is reset on each voyage change, before the current formular is
                // checked, so a missed stop counts against the voyage it opens.
                if (!hasDownTime)
                    if (formular.ZoneType == ZoneFormularType.Middle)
                        hasDownTime = true;
            }
            // The open run is closed after the loop, so a non-empty list always yields at least
            // one planned trip, even if it holds only break or shift markers.
            ++counter;

            if (!hasDownTime)
                ++successCounter;


            planCounter = counter;
            realCounter = successCounter;
        }

        /// <summary>
        /// Uses the same interval filter and text formatting as AddReportFormular, branching on the
        /// same formular types.
        /// </summary>
        private void AddReportRow(ZoneFormular formular,
                                  RouteControlReportParams options, DateTime beginDt, DateTime endDt)
        {
            if (formular.ZoneType != ZoneFormularType.Break && formular.ZoneType != ZoneFormularType.Shift)
                if (formular.PlanDateTime < beginDt || formular.PlanDateTime > endDt)
                    return;

            if (formular.ZoneType == ZoneFormularType.Break && formular.ZoneType != ZoneFormularType.Shift)
                if (formular.InputDateTime > endDt || formular.OutputDateTime < beginDt)
                    return;

            bool isOnlyWrong = options.IsOnlyWrongs;

            string planTime = formular.PlanDateTime.ToString("HH:mm:ss");

            string inputTime = "---";
            if (formular.InputDateTime != DateTime.MinValue)
                inputTime = formular.InputDateTime.ToString("HH:mm:ss");

            string outputTime = "---";
            if (formular.OutputDateTime != DateTime.MinValue)
                outputTime = formular.OutputDateTime.ToString("HH:mm:ss");

            string inputSpan = "---";
            if (formular.InputSpan < new TimeSpan(6, 0, 0))
                inputSpan = formular.InputSpan.ToString();

            string outputSpan = "---";
            if (formular.OutputSpan < new TimeSpan(6, 0, 0))
                outputSpan = formular.OutputSpan.ToString();

            string zoneName = "";
            if (formular.Zone != null)
                zoneName = formular.Zone.ZoneName;

            // Absent, NonPlanZone and Fatal share one case here, and Middle keeps its zone name
            // only when a zone is attached.
            switch (formular.ZoneType)
            {
                case ZoneFormularType.PlanZone:
                    var absSpan = new TimeSpan(Math.Abs(formular.OutputSpan.Ticks));
                    var absInSpan = new TimeSpan(Math.Abs(formular.InputSpan.Ticks));
                    var maxSpan = new TimeSpan(0, options.MaxDeltaTime, 0);

                    if (isOnlyWrong)
                    {
                        if (absSpan <= maxSpan)
                            return;
                        return;
                    }

                    if (absSpan > maxSpan)
                        break;
                    break;
                case ZoneFormularType.Absent:
                case ZoneFormularType.NonPlanZone:
                case ZoneFormularType.Fatal:
                    break;
                case ZoneFormularType.Break: //Перерыв

                    string status3 = string.Format("{0}: с {1} - по {2}",
                                              Resources.RouteControlReportBuilder_AddReportFormular_Lunch,
                                              formular.InputDateTime.ToString("HH:mm"),
                                              formular.OutputDateTime.ToString("HH:mm"));

                    foreach (ZoneFormular breakFormular in formular.BreakFormulars)
                    {
                        var breakZoneName = breakFormular.Zone.ZoneName;
                        var breakInputTimePass = breakFormular.InputDateTime;
                        var breakInputTimePassSpan = breakInputTimePass.TimeOfDay;
                        var breakInputTimePassSpanString = breakInputTimePassSpan.ToString();
                        var breakOutputTimeDt = breakFormular.OutputDateTime;
                        var breakOutputTime = breakOutputTimeDt.TimeOfDay.ToString();
                    }
                    break;
                case ZoneFormularType.Shift:

                    string status4 = string.Format("{0}: с {1} - по {2}",
                                            formular.Description,
                                            formular.InputDateTime.ToString("HH:mm"),
                                            formular.OutputDateTime.ToString("HH:mm"));
                    break;
                case ZoneFormularType.Middle:
                    if (formular.Zone != null)
                    {
                        string zoneName1 = formular.Zone.ZoneName;
                        var planTimeDt = formular.PlanDateTime;
                        var planTimeObj = planTimeDt.TimeOfDay;
                        string status2 = planTimeObj.ToString();
                    }
                    break;
            }
        }

        /// <summary>
        /// Метод построения отчета по одному объекту
        /// </summary>
        /// <param name="planFormulars"> плановые формуляры</param>
        /// <param name="factFormulars"> фактические формуляры</param>
        /// <param name="issue"> Выезд</param>
        /// <param name="delta">Допустимое расхождение по времени</param>
        private static List<ZoneFormular> ProcessFormulars(IList<ZoneFormular> planFormulars,
                                                           IList<ZoneFormular>
                                                               factFormulars, Issue issue, TimeSpan delta)
        {
            // Merges planned and actual formulars into one report list. Actual planned-stop visits
            // wholly inside a break are set aside, then the remainder is matched to the plan in
            // order. Unmatched planned stops become Middle (missed), break and shift markers are
            // inserted, and visits at break edges are reconciled. SetNext must run first because
            // FindNearestFormular follows the NextFormular links.
            SetNext(planFormulars);
            // The links are built on the unfiltered actual list, so the nearest-visit search also
            // sees visits that were set aside as falling in a break.
            SetNext(factFormulars);

            // 1. Получить список перерывов.
            List<Issue.IssueBreak> breaks = issue.Breaks;


            //2. Среди фактических формуляров (points) - удаляем формуляры 
            // - Простые формуляры попавшие в перерывы
            // - Проезды заехавшие в перерывы

            List<ZoneFormular> factFormulsWithoutOutputBreaks = new List<ZoneFormular>();
            // Only actual formulars of type PlanZone take part in matching; actuals of any other
            // type are left out of the result entirely.
            List<ZoneFormular> breakFormulars = new List<ZoneFormular>();
            //Цикл формируем factFormulsWithoutBreaks из factFormaulars
            // - простые которые не попали в перерыв
            //Цикл формируем breakFormular - простые формуляры которые попали в перерыв

            for (int i = 0; i < factFormulars.Count; i++)
                if (factFormulars[i].ZoneType == ZoneFormularType.PlanZone)
                    if (!CheckFormularInBreak(factFormulars[i], breaks))
                        factFormulsWithoutOutputBreaks.Add(factFormulars[i]);
                    else
                        breakFormulars.Add(factFormulars[i]);


            //3. Попробовать найти совпадение по времени в пределах дельты для всех оставшихся формуляров

            var reportFormulars = new List<ZoneFormular>();
            int reportPrevCounter = 0;
            int factPrevCounter = 0;

            // This is a two-pointer walk: every step advances at least one index, so the loop
            // ends. Plan A at 08:00 and B at 08:20, actual A at 08:01 and B at 08:45, delta 5
            // minutes: A is combined, then B has its nearest visit 25 minutes off and becomes
            // missed.
            while ((reportPrevCounter < planFormulars.Count) && (factPrevCounter < factFormulsWithoutOutputBreaks.Count))
            {
                ZoneFormular factFormular = factFormulsWithoutOutputBreaks[factPrevCounter];
                ZoneFormular planFormular = planFormulars[reportPrevCounter];

                // Если формуляр - потеря сигнала, то переходим к следующему
                if (factFormular.ZoneType == ZoneFormularType.Absent)
                {
                    ++factPrevCounter;
                    continue;
                }

                // A positive result means the same zone with an entry or exit strictly within
                // delta of the planned time.
                int result = CompareFormulars(planFormular, factFormular, delta);

                // Плановый примерно равен фактическому - формируеться комбинированный.
                //фактические значения берем из фактического формуляра, остальные из планового
                if (result > 0)
                {
                    // The combined formular keeps the actual visit times and takes the planned
                    // time and voyage number from the plan.
                    ZoneFormular reportFormular = CreateReportFormular(factFormular, planFormular);
                    reportFormulars.Add(reportFormular);
                    // Переходим к следующим обоим
                    ++reportPrevCounter;
                    ++factPrevCounter;

                    continue;
                }

                // Плановый значительно отличается от фактического.
                //Ищим фактический формуляр ближе всего к плановому идущий потом. 

                ZoneFormular nearestFormulat = FindNearestFormular(planFormular, factFormular);

                // Если его не найден, то формируем формуляр простоя
                if (nearestFormulat == null)
                {
                    // If Clone does not return a ZoneFormular, nothing is added, but the plan
                    // index still advances.
                    var pf = planFormular.Clone() as ZoneFormular;
                    if (pf != null)
                    {
                        pf.ZoneType = ZoneFormularType.Middle;
                        reportFormulars.Add(pf);
                    }

                    ++reportPrevCounter;
                    continue;
                }

                // Если расстояние ближайшего формуляра и планового удовлетворительное, то
                // то просто пропускаем текущий фактический формуляр и идем дальше.
                if (CompareFormulars(planFormular, nearestFormulat, delta) > 0)
                {
                    // A later visit to the same zone fits the plan better, so the current actual
                    // visit is treated as an extra and skipped, and the plan stays in place.
                    ++factPrevCounter;
                    continue;
                }

                // Если расстояние ближайшего формуляра и планового неудовлетворительное, то
                // формируем формуляр простоя (опоздания)
                var pfd = planFormular.Clone() as ZoneFormular;
                if (pfd != null)
                {
                    pfd.ZoneType = ZoneFormularType.Middle;
                    reportFormulars.Add(pfd);
                }

                ++reportPrevCounter;
            }

            //4. Если циклы закончились не сразу -- добиваем остаток плановых формуляров, сделав из них 
            //простои.

            if ((reportPrevCounter < planFormulars.Count) && (factPrevCounter >= factFormulsWithoutOutputBreaks.Count))
            {
                // When actual visits run out, every remaining planned stop is missed. When planned
                // stops run out first, the remaining actual visits are not reported.
                for (; reportPrevCounter < planFormulars.Count; reportPrevCounter++)
                {
                    var pf = planFormulars[reportPrevCounter].Clone() as ZoneFormular;
                    if (pf != null)
                    {
                        pf.ZoneType = ZoneFormularType.Middle;
                        reportFormulars.Add(pf);
                    }
                }
            }

            //5. добавим перерывы
            InsertBreaks(breaks, planFormulars, reportFormulars, breakFormulars);
            // This pass needs the break markers already in place, and it must run before shift
            // markers are added, since it only looks at the entry directly after a break.
            CheckLastBreakFormular(reportFormulars, delta);

            // Shift markers go in last. Each one lands directly before the first planned or missed
            // stop at or after the shift start, which is after any break marker placed in front of
            // that stop.
            InsertShifts(issue.Shifts, planFormulars, reportFormulars);

            return reportFormulars;
        }

        /// <summary>
        /// Links each formular to the one after it. The last element keeps whatever NextFormular it
        /// already had, and a one-element list is left untouched.
        /// </summary>
        private static void SetNext(IList<ZoneFormular> formulars)
        {
            if (formulars.Count > 1)
            {
                for (int i = 0; i < formulars.Count - 1; i++)
                {
                    formulars[i].NextFormular = formulars[i + 1];
                }
            }
        }

        /// <summary>
        /// Fewer than two shifts adds no markers. Otherwise the first planned formular supplies the
        /// date, so the plan must not be empty. A shift starting after every planned stop gets no
        /// marker.
        /// </summary>
        private static void InsertShifts(IList<Issue.IssueShift> shifts, IList<ZoneFormular> planFormulars,
            IList<ZoneFormular> reportFormulars)
        {
            if (shifts.Count < 2)
                return;

            for (int i = 0; i < shifts.Count; i++)
            {
                Issue.IssueShift shift = shifts[i];

                var date = planFormulars[0].PlanDateTime.Date;
                var shiftFormular = new ZoneFormular
                {
                    ZoneType = ZoneFormularType.Shift,
                    InputDateTime = date.Add(shift.Begin),
                    OutputDateTime = date.Add(shift.End),
                    Description = "Смена №" + (i + 1)
                };

                //Ищем формуляр, с которого начинается смена
                int atIndex = -1;
                // The search restarts for each shift, so indexes moved by an earlier insertion do
                // no harm.
                for (int j = 0; j < reportFormulars.Count; j++)
                {
                    if ((reportFormulars[j].ZoneType != ZoneFormularType.PlanZone) &&
                        (reportFormulars[j].ZoneType != ZoneFormularType.Middle))
                        continue;

                    if (reportFormulars[j].PlanDateTime < shiftFormular.InputDateTime)
                        continue;

                    atIndex = j;
                    break;
                }

                if (atIndex < 0)
                    continue;

                reportFormulars.Insert(atIndex, shiftFormular);
            }
        }

        /// <summary>
        /// A visit recorded just at the end of a break may really be the planned stop that follows
        /// it. When a break marker is directly followed by a missed stop, and the break's last
        /// visit matches that stop within delta, the missed stop is replaced by a combined formular
        /// and the visit is removed from the break.
        /// </summary>
        private static void CheckLastBreakFormular(IList<ZoneFormular> reportFormulars, TimeSpan delta)
        {
            int count = reportFormulars.Count;
            // Entries are only replaced, never inserted or removed, so the count captured before
            // the loop stays valid.
            for (int i = 0; i < count; i++)
            {
                ZoneFormular reportFormular = reportFormulars[i];
                if (reportFormular.ZoneType != ZoneFormularType.Break)
                    continue;

                if (reportFormular.BreakFormulars.Count <= 0)
                    continue;

                ZoneFormular lastBreakFormular = reportFormular.BreakFormulars[reportFormular.BreakFormulars.Count - 1];

                if (i + 1 >= count)
                    continue;

                ZoneFormular nextReportFormular = reportFormulars[i + 1];
                if (nextReportFormular.ZoneType != ZoneFormularType.Middle)
                    continue;

                // The missed entry is a clone of the planned stop, so its PlanDateTime is the
                // planned time being checked.
                int compareResult = CompareFormulars(nextReportFormular, lastBreakFormular, delta);
                if (compareResult <= 0)
                    continue;

                // The replacement is built from the break visit's clone, so it gets that visit's
                // times and spans measured against the planned time, with type PlanZone.
                nextReportFormular = CreateReportFormular(lastBreakFormular, nextReportFormular);

                nextReportFormular.InputDateTime = lastBreakFormular.InputDateTime;
                nextReportFormular.OutputDateTime = lastBreakFormular.OutputDateTime;

                reportFormulars[i + 1] = nextReportFormular;
                reportFormular.BreakFormulars.Remove(lastBreakFormular);
            }
        }

        /// <summary>
        /// Each break becomes a marker dated on the first planned formular's date, holding the
        /// set-aside visits that lie wholly inside it. The marker is inserted before the first
        /// planned or missed stop at or after the break end. A break ending after every stop is not
        /// inserted, and its visits are not shown.
        /// </summary>
        private static void InsertBreaks(IEnumerable<Issue.IssueBreak> breaks, IList<ZoneFormular> planFormulars,
                                        IList<ZoneFormular> reportFormulars,
                                        IEnumerable<ZoneFormular> breakFormulars)
        {
            // Report entries come only from planned formulars, so an empty plan means an empty
            // report list, and the planFormulars[0] read below is never reached.
            if((planFormulars.Count == 0)&&(reportFormulars.Count == 0))
                return;

            foreach (Issue.IssueBreak _break in breaks)
            {
                var obj = planFormulars[0];
                var date = obj.PlanDateTime.Date;

                // Формируем формуляр перерыва
                var breakFormular = new ZoneFormular
                {
                    ZoneType = ZoneFormularType.Break,
                    InputDateTime = date.Add(_break.Begin),
                    OutputDateTime = date.Add(_break.End)
                };

                // Добавляем к нему формуляры объектов которые были в перерыве и попали в
                // список простоев
                foreach (ZoneFormular formular in breakFormulars)
                {
                    if (!CheckFormularInBreak(formular, _break))
                        continue;

                    breakFormular.BreakFormulars.Add(formular);
                }

                // Ищим формуляр после которого есть смысл ставить перерыв
                int atIndex = -1;
                for (int i = 0; i < reportFormulars.Count; i++)
                {
                    if ((reportFormulars[i].ZoneType != ZoneFormularType.PlanZone) &&
                        (reportFormulars[i].ZoneType != ZoneFormularType.Middle))
                        continue;

                    if (reportFormulars[i].PlanDateTime < breakFormular.OutputDateTime)
                        continue;

                    atIndex = i;
                    break;
                }

                // Ставим формуляр перерыва.
                if (atIndex >= 0)
                    reportFormulars.Insert(atIndex, breakFormular);
            }
        }

        /// <summary>
        /// True when both the entry and exit time of day fall inside some break, with both ends
        /// included. With a break from 12:00 to 12:45, a visit from 12:10 to 12:20 is inside, but
        /// one from 11:55 to 12:05 is not. No breaks gives false.
        /// </summary>
        private static bool CheckFormularInBreak(ZoneFormular zoneFormular, IList<Issue.IssueBreak> breaks)
        {
            for (int i = 0; i < breaks.Count; i++)
            {
                TimeSpan inputTime = zoneFormular.InputDateTime.TimeOfDay;
                TimeSpan outputTime = zoneFormular.OutputDateTime.TimeOfDay;

                if ((inputTime >= breaks[i].Begin) && (inputTime <= breaks[i].End) &&
                    (outputTime >= breaks[i].Begin) && (outputTime <= breaks[i].End))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// This is the single-break form of the same inclusive containment test.
        /// </summary>
        private static bool CheckFormularInBreak(ZoneFormular zoneFormular, Issue.IssueBreak breaks)
        {
            TimeSpan inputTime = zoneFormular.InputDateTime.TimeOfDay;
            TimeSpan outputTime = zoneFormular.OutputDateTime.TimeOfDay;

            if ((inputTime >= breaks.Begin) && (inputTime <= breaks.End) &&
                (outputTime >= breaks.Begin) && (outputTime <= breaks.End))
                return true;

            return false;
        }

        /// <summary>
        /// The spans are planned time minus actual time, so an early visit gives a positive span
        /// and a late one a negative span. Planned 08:00 and entered 08:03 gives -00:03:00. Returns
        /// null if Clone does not return a ZoneFormular.
        /// </summary>
        private static ZoneFormular CreateReportFormular(ZoneFormular realFormular, ZoneFormular planFormular)
        {
            var resultFormular = realFormular.Clone() as ZoneFormular;
            if (resultFormular != null)
            {
                resultFormular.PlanDateTime = planFormular.PlanDateTime;
                resultFormular.InputSpan = planFormular.PlanDateTime - resultFormular.InputDateTime;
                resultFormular.OutputSpan = planFormular.PlanDateTime - resultFormular.OutputDateTime;
                resultFormular.Points = realFormular.Points;
                resultFormular.ZoneType = ZoneFormularType.PlanZone;
                resultFormular.VoyageNumber = planFormular.VoyageNumber;
            }

            return resultFormular;
        }

        /// <summary>
        /// Returns 1 or 0, never negative. Example with delta 5 minutes and plan 08:00 in the same
        /// zone: entry 07:52 and exit 07:56 give 1 through the 4-minute exit difference.
        /// </summary>
        private static int CompareFormulars(ZoneFormular planFormular, ZoneFormular realFormular, TimeSpan delta)
        {
            int result = 0;
            //Если названия зон равны
            if (planFormular.Zone.ZoneName == realFormular.Zone.ZoneName)
            {
                //Если время находится в пределах дельты, то сочетаем.
                DateTime realInDt = realFormular.InputDateTime;
                DateTime realOutDt = realFormular.OutputDateTime;

                TimeSpan inDelta = CalcAbsDeltaSpan(realInDt, planFormular.PlanDateTime);
                TimeSpan outDelta = CalcAbsDeltaSpan(realOutDt, planFormular.PlanDateTime);

                if ((inDelta < delta) || (outDelta < delta))
                    result = 1;
            }

            return result;
        }

        /// <summary>
        /// Starts at the given formular itself and follows NextFormular to the end of the chain.
        /// Among PlanZone visits to the planned zone, it keeps the one whose entry or exit is
        /// closest to the planned time; on ties the earlier visit stays, because the test is
        /// strict.
        /// </summary>
        private static ZoneFormular FindNearestFormular(ZoneFormular planFormular, ZoneFormular formularFromFind)
        {
            ZoneFormular resultFormular = null;
            ZoneFormular formular = formularFromFind;
            TimeSpan deltaSpan = TimeSpan.MaxValue;
            do
            {
                if ((formular.ZoneType == ZoneFormularType.PlanZone) && (formular.Zone.ZoneName == planFormular.Zone.ZoneName))
                {
                    DateTime realInDt = formular.InputDateTime;
                    DateTime realOutDt = formular.OutputDateTime;

                    TimeSpan inDelta = CalcAbsDeltaSpan(realInDt, planFormular.PlanDateTime);
                    TimeSpan outDelta = CalcAbsDeltaSpan(realOutDt, planFormular.PlanDateTime);

                    if (inDelta < deltaSpan)
                    {
                        deltaSpan = inDelta;
                        resultFormular = formular;
                    }

                    if (outDelta < deltaSpan)
                    {
                        deltaSpan = outDelta;
                        resultFormular = formular;
                    }
                }

                formular = formular.NextFormular;
            } while (formular != null);

            // A best match more than one hour away counts as no match; exactly one hour is still
            // accepted.
            if ((resultFormular != null) && (deltaSpan > new TimeSpan(1, 0, 0)))
                resultFormular = null;

            return resultFormular;
        }

        /// <summary>
        /// Returns the absolute difference, so the result is never negative whatever the argument
        /// order.
        /// </summary>
        private static TimeSpan CalcAbsDeltaSpan(DateTime dt1, DateTime dt2)
        {
            if (dt1 > dt2)
                return dt1 - dt2;
            return dt2 - dt1;
        }

        #endregion Private Methods
        #endregion Methods

        private delegate void ShowFormularFormDelegate(object form);
    }
}
