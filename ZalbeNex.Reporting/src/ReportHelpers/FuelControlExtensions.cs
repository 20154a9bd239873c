/*
 * Computes a fuel report for one interval from a FuelControl: the start and end levels, each
 * filling or draining event inside the interval, the min and max levels, and the fuel spent.
 * FuelResults first looks for an event around Begin and one around End through GetBeforeIndex,
 * GetIfFirstAvozk and GetAfterIndex. Such an event may replace the first or last averaged sample
 * as the boundary level, and may drop the first or last flagged event from the loop. The loop then
 * walks the flagged events in order and adds the level drops between them to the spent total.
 * CheckStopTimeLimit and ChecktAvozkIsValid filter events by their stop intervals and the report
 * options.
 */
using System;
using System.Linq;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public static class FuelControlExtensions
    {
        /// <summary>
        /// Same as the two-argument overload with no report manager, so every event's Place stays
        /// empty.
        /// </summary>
        public static FuelReportResults FuelResults(this FuelControl fc)
        {
            return FuelResults(fc, null);
        }

        public static FuelReportResults FuelResults(this FuelControl fc, IReportManager reportManager)
        {
            var results = new FuelReportResults();
            // With no events or no averaged samples, nothing is set on the result before it is
            // returned.
            if (fc.Avozk == null || fc.AvgFuelZag1.Count == 0)
                return results;

            //есть данные для анализа.

            var fillingTotalSum = 0.0;
            var drainTotalSum = 0.0;
            var fuelBillVolume = 0.0;
            var fuelParams = fc.ReportFuelParams;

            // minVolume tracks the level after the last counted event. It starts at the first
            // averaged sample, which is also the start level unless an event near Begin overrides
            // it.
            var minVolume = fc.AvgFuelZag1[0].Value;
            var beginVolume = fc.AvgFuelZag1[0].Value;
            var endVolume = fc.AvgFuelZag1.Last().Value;

            bool canBeginPass = true;
            bool canEndPass = true;

            // Indexes where FlagR is above zero select which Avozk entries the loop visits, in the
            // order they are returned.
            var formplarIndexes = fc.FlagR.FindIndexesAboveZero();
            int formularsCount = formplarIndexes.Length; 

            int beforeIndex = GetBeforeIndex(fc);

            if (beforeIndex != -1 && ChecktAvozkIsValid(beforeIndex, fc, formularsCount, fuelParams))
            {
                // An event that started before Begin and ends after it sets the start level to its
                // Vtopliva, the level before the event.
                if (fc.Avozk[beforeIndex].BeginDateTime < fc.Begin && fc.Avozk[beforeIndex].Dt > fc.Begin)
                    beginVolume = minVolume = fc.Avozk[beforeIndex].Vtopliva;
                else if (fc.Avozk[beforeIndex].EnumType != AvozkType.Draining &&
                         fc.Avozk[beforeIndex].BeginDateTime < fc.Begin &&
                         fc.Avozk[beforeIndex].Dt < fc.Begin)
                {
                    // A non-draining event that ended before Begin sets the start level to the
                    // level after it, and canBeginPass makes the loop skip the first flagged
                    // index.
                    beginVolume = minVolume = fc.Avozk[beforeIndex].Vtopliva + fc.Avozk[beforeIndex].Max;
                    canBeginPass = false;
                }
            }
            else
            {
                // Without a valid event before Begin, an event starting shortly after Begin may
                // still supply the start level.
                var avozk = GetIfFirstAvozk(fc);

                if (avozk != null)
                {

                    // These are the readings between Begin and the event's end. If there are none,
                    // or the smallest of them by its own ordering has a ControlValue above the
                    // event's Vtopliva, the event's Vtopliva becomes the start level; otherwise
                    // the first averaged sample stays.
                    var hasLesserFills = fc.FuelValues.Where(p => p.Date < avozk.Dt && p.Date > fc.Begin);
                    if (!hasLesserFills.Any())
                    {
                        beginVolume = minVolume = avozk.Vtopliva;
                    }
                    else if (!(hasLesserFills.Min().ControlValue <= avozk.Vtopliva))
                    {
                        beginVolume = minVolume = avozk.Vtopliva;
                    }
                }
            }


            // -1 means no event was found, and the last averaged sample stays the end level.
            int afterIndex = GetAfterIndex(fc);

            if (afterIndex != -1 && ChecktAvozkIsValid(afterIndex, fc, formularsCount, fuelParams))
            {
                // An event straddling End sets the end level to the level before it, and the last
                // flagged index is dropped from the loop so that event is not also counted.
                if (fc.Avozk[afterIndex].BeginDateTime < fc.End && fc.Avozk[afterIndex].Dt > fc.End)
                {
                    endVolume = fc.Avozk[afterIndex].Vtopliva;
                    canEndPass = false;
                }
                else if (fc.Avozk[afterIndex].BeginDateTime < fc.End)
                {
                    // An event that started before End and finishes after the last averaged sample
                    // sets the end level to the level after it.
                    if (fc.Avozk[afterIndex].Dt > fc.AvgFuelZag1.Last().Date)
                    {
                        endVolume = fc.Avozk[afterIndex].Vtopliva + fc.Avozk[afterIndex].Max;
                    }
                }
            }


            // The end level is kept aside because minVolume is overwritten inside the loop.
            var currVolume = endVolume;

            var passNumber = 0;
            if (!canBeginPass) passNumber++;
            if (!canEndPass) formularsCount--;

            //Заправки:

            for (var i = passNumber; i < formularsCount; i++)
            {
                var formularIndex = (int)formplarIndexes[i];
                var ff = fc.Avozk[formularIndex];

                // Events outside the interval, types other than filling and draining, and events
                // that CheckStopTimeLimit rejects are all skipped and leave minVolume unchanged.
                if (!ff.IsInInterval)
                {
                    continue;
                }
                else
                {
                    var volume = ff.Max;
                    var type = ff.EnumType;
                    if (type != AvozkType.Filling && type != AvozkType.Draining)
                        continue;

                    if (CheckStopTimeLimit(fc, formularIndex, fuelParams, type))
                    {
                        continue;
                    }
                    //Если счетчик топлива замерял...

                    var before = ff.Vtopliva;
                    // The drop from the previous level to this event's starting level counts as
                    // spent fuel; it is not added while minVolume is zero. Example: a previous
                    // level of 100 and an event starting at 80 add 20.
                    if (minVolume != 0)
                    {
                        double bufDouble = 0.0;

                        bufDouble += minVolume - before;

                        fuelBillVolume += bufDouble;
                    }
                    //Важные переменные:
                    var after = before + ff.Max;
                    minVolume = after;
                    // The sign of Max, not the event type, decides which total receives it, so
                    // drainTotalSum accumulates negative values.
                    if (volume >= 0)
                        fillingTotalSum = fillingTotalSum + volume;
                    else
                        drainTotalSum = drainTotalSum + volume;

                    var dt = ff.Dt;

                    //locating trackpoint
                    var trackPoint = fc.Points.GetNearestPointByTime(dt);
                    var address = String.Empty;
                    // An address is looked up only when a track point exists near the event time
                    // and a report manager was passed; otherwise Place stays empty.
                    if (trackPoint != null && reportManager != null)
                    {
                        address = reportManager.GetPointAddress(trackPoint.Lat, trackPoint.Lon);
                    }
                    var formular = new FuelFillingFormular()
                    {
                        IsInInterval = ff.IsInInterval,
                        BeginDateTime = ff.BeginDateTime,
                        Dt = dt,
                        FillingType = ff.Name,
                        Volume = volume,
                        Before = before,
                        After = after,
                        TrackPoint = trackPoint,
                        Place = address,
                        IsFilling = ff.EnumType == AvozkType.Filling
                    };
                    results.FuelFillings.Add(formular);
                }
            }

            // This adds the drop from the level after the last counted event to the end level, or
            // from the start level to the end level when no event counted. Example: start 100, one
            // filling from 80 to 130, end 110 gives (100-80)+(130-110) = 40.
            fuelBillVolume += minVolume - currVolume;

            //формируем отчет -->
            if (fc.AvgFuelZag1.Count > 1)
            {
                // Reached only with at least two averaged samples; with a single sample, only
                // FuelSpent and FuelFillings are set.
                results.Begin = fc.Begin;
                results.End = fc.End;
                results.BeginVolume = beginVolume;
                results.EndVolume = endVolume;
                //Минимум-Максимум:

                var mi = fc.AvgFuelZag1.Min();

                // Min and max are taken by the samples' own ordering and then widened to include
                // the begin and end levels, which may come from events. Example: samples bottom
                // out at 50 but the start level is 45, so MinVolume is 45.
                double minV = mi.Value;
                minV = minV > beginVolume ? beginVolume : minV;
                minV = minV > endVolume ? endVolume : minV;

                results.MinVolume = minV;

                var maxV = fc.AvgFuelZag1.Max().Value;
                maxV = maxV < beginVolume ? beginVolume : maxV;
                maxV = maxV < endVolume ? endVolume : maxV;

                results.MaxVolume = maxV;

                results.FillingsUpVolume = fillingTotalSum;
                results.FillingsDownVolume = drainTotalSum;
            }

            results.FuelSpent = fuelBillVolume;
            return results;
        }

        /// <summary>
        /// Returns the first event in list order whose start lies strictly inside the interval, if
        /// it starts less than FillingRefineIntervalBegin times AppertureFilter seconds after
        /// Begin; values 3 and 60 give a 180-second window. Only that first event is tested, so a
        /// later one is never returned.
        /// </summary>
        private static Avozk GetIfFirstAvozk(FuelControl fc)
        {
            Avozk result = null;
            var avozk = fc.Avozk.FirstOrDefault(a => fc.Begin < a.BeginDateTime && fc.End > a.BeginDateTime);
            if (avozk != null)
            {
                var delta = avozk.BeginDateTime.Subtract(fc.Begin);
                var seconds = (fc.ReportFuelParams.FillingRefineIntervalBegin *
                    fc.ReportFuelParams.AppertureFilter);
                if (delta.TotalSeconds < seconds)
                {
                    result = avozk;
                }
            }

            return result;
        }

        /// <summary>
        /// Prefers an event straddling End. Failing that, it takes one starting before End and
        /// ending after the last averaged sample, and last the earliest event ending after End.
        /// </summary>
        private static int GetAfterIndex(FuelControl fc)
        {
            var result = -1;
            result = GetIndexIfAvozkIsOnTheEnd(fc);
            if (result == -1)
                result = GetIndexIfAvozkIsMoreThenLastAvgFuelValueDate(fc);
            if (result == -1)
                result = GetFirstIndexAfterEnd(fc);

            return result;
        }

        private static int GetFirstIndexAfterEnd(FuelControl fc)
        {
            var result = -1;
            var filtered = fc.Avozk
                .Where(a => a.Dt > fc.End).ToList();
            if (filtered.Any())
            {
                // The earliest end time after End is turned back into an index.
                var eventDate = filtered.Min(a => a.Dt);
                result = GetIndexByDate(fc, eventDate);
            }

            return result;
        }

        private static int GetIndexIfAvozkIsMoreThenLastAvgFuelValueDate(FuelControl fc)
        {
            var result = -1;
            var filtered = fc.Avozk
                .Where(a => a.BeginDateTime < fc.End && a.Dt > fc.AvgFuelZag1.Last().Date)
                .ToList();
            if (filtered.Any())
            {
                var eventDate = filtered.First().Dt;
                result = GetIndexByDate(fc, eventDate);
            }

            return result;
        }


        private static int GetIndexIfAvozkIsOnTheEnd(FuelControl fc)
        {
            var result = -1;
            var filtered = fc.Avozk
                .Where(a => a.BeginDateTime < fc.End && a.Dt > fc.End)
                .ToList();
            if (filtered.Any())
            {
                var eventDate = filtered.First().Dt;
                result = GetIndexByDate(fc, eventDate);
            }

            return result;
        }

        /// <summary>
        /// Prefers the first event straddling Begin; if there is none, takes the latest event that
        /// ended before Begin. Both are located by end time through GetIndexByDate.
        /// </summary>
        private static int GetBeforeIndex(FuelControl fc)
        {
            var result = -1;
            var eventDate = new DateTime();

            var filtered = fc.Avozk
                .Where(a => a.BeginDateTime < fc.Begin && a.Dt > fc.Begin)
                .ToList();
            if (filtered.Any())
            {
                eventDate = filtered.First().Dt;
                result = GetIndexByDate(fc, eventDate);
            }
            else
            {
                filtered = fc.Avozk.Where(a => a.Dt < fc.Begin).ToList();
                if (filtered.Any())
                {
                    eventDate = filtered.Max(a => a.Dt);
                    result = GetIndexByDate(fc, eventDate);
                }
            }
            return result;
        }

        /// <summary>
        /// Linear scan that returns the first index whose Dt equals the date, so events sharing an
        /// end time resolve to the earliest one; returns -1 when none match.
        /// </summary>
        private static int GetIndexByDate(FuelControl fc, DateTime dt)
        {
            var result = -1;
            for (var i = 0; i < fc.Avozk.Count; i++)
            {
                if (fc.Avozk[i].Dt == dt)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// An event qualifies as a boundary event only when some index is flagged at all, its own
        /// FlagR value is exactly 1.0, CheckStopTimeLimit does not reject it, and its
        /// IsValidByStopTimeLimit is set.
        /// </summary>
        private static bool ChecktAvozkIsValid(int formularIndex, FuelControl fc, int indexesLength, ReportFuelSensorOptions fuelParams)
        {
            return indexesLength > 0
                && fc.FlagR[formularIndex].Equals(1.0)
                && !CheckStopTimeLimit(fc, formularIndex, fuelParams, fc.Avozk[formularIndex].EnumType)
                && fc.Avozk[formularIndex].IsValidByStopTimeLimit;
        }

        /// <summary>
        /// Returns true, meaning the event is ignored, only when its intervals contain no stop of
        /// at least StopTimeLimit seconds and the matching IgnoreFillingsAtMove or
        /// IgnoreDrainingsAtMove option is on. Other event types are never rejected.
        /// </summary>
        private static bool CheckStopTimeLimit(FuelControl fc, int formularIndex, ReportFuelSensorOptions fuelParams, AvozkType fuelType)
        {
            var result = false;

            var stoppedIntervals = fc.ViasFormulars[formularIndex].ViasIntervals
                .Where(o => o.TimeSpan >= TimeSpan.FromSeconds(fuelParams.StopTimeLimit)
                    && o.IsStopInterval);
            if (!stoppedIntervals.Any())
            {
                if ((fuelType == AvozkType.Filling && fuelParams.IgnoreFillingsAtMove) || (fuelType == AvozkType.Draining && fuelParams.IgnoreDrainingsAtMove))
                    result = true;
            }

            return result;
        }
    }
}
