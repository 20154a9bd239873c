/*
 * Refines filling and draining events in place using reference fuel readings. Process walks the
 * events in order. For each event whose FlagR entry is nonzero, it builds a time window around the
 * event and trims it against the nearest flagged neighbours so that adjacent windows meet rather
 * than overlap. This can move the event's Dt and BeginDateTime to those meeting points. The
 * readings inside the window then go to CorrectIfFilling or CorrectIfDraining, which may replace
 * Max and Vtopliva. The four static margins are shared by every call, and because events are
 * handled in order, each event sees its predecessor's already-updated Dt.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalbeNex.Reports.Fuel
{
    internal static class FillingVolumeRefiner
    {
        /// <summary>
        /// Default margins in seconds are 20 minutes before an event starts and 10 minutes after it
        /// ends. These are static values shared process-wide and changed through the properties
        /// below.
        /// </summary>
        private static double _secondsBeforeFilling = 20 * 60;
        private static double _secondsAfterFilling = 10 * 60;
        private static double _secondsBeforeDraining = 20 * 60;
        private static double _secondsAfterDraining = 10 * 60;

        /// <summary>
        /// Количество секунд, отматываемых назад перед заправкой.
        /// </summary>
        public static double SecondsBeforeFilling
        {
            get { return _secondsBeforeFilling; }
            set { _secondsBeforeFilling = value; }
        }

        /// <summary>
        /// Количество секунд, прибавляемых после окончания заправки.
        /// </summary>
        public static double SecondsAfterFilling
        {
            get { return _secondsAfterFilling; }
            set { _secondsAfterFilling = value; }
        }

        /// <summary>
        /// Количество секунд, отматываемых назад перед сливом.
        /// </summary>
        public static double SecondsBeforeDraining
        {
            get { return _secondsBeforeDraining; }
            set { _secondsBeforeDraining = value; }
        }

        /// <summary>
        /// Количество секунд, прибавляемых после окончания слива.
        /// </summary>
        public static double SecondsAfterDraining
        {
            get { return _secondsAfterDraining; }
            set { _secondsAfterDraining = value; }
        }


        /// <summary>
        /// FlagR is indexed in step with fuelFillings and must be at least as long. Events with a
        /// zero flag are left untouched. The same list instance is returned, with flagged events
        /// modified in place.
        /// </summary>
        public static List<Avozk> Process(List<Avozk> fuelFillings, FuelValueDate[] refValues, double[] FlagR, DateTime beginReport, DateTime endReport)
        {
            DateTime begin = new DateTime();
            DateTime end = new DateTime();
            var curValues = new List<FuelValueDate>();
            int count = fuelFillings.Count;
            DateTime[] endTimeCollection = new DateTime[fuelFillings.Count];
            for (int i = 0, len = fuelFillings.Count; i < len; i++)
            {
                if (FlagR[i] != 0) 
                {   //Если массовый расходомер работал

                    var previousValidIndex = FindPreviousValidIndex(FlagR, i);
                    var nextValidIndex = FindNextValidIndex(FlagR, i);


                    // Draining events use the draining margins; every other type, not only
                    // Filling, uses the filling margins.
                    double secondsBefore = fuelFillings[i].EnumType == AvozkType.Draining ? SecondsBeforeDraining : SecondsBeforeFilling;
                    double secondsAfter = fuelFillings[i].EnumType == AvozkType.Draining ? SecondsAfterDraining : SecondsAfterFilling;

                    begin = fuelFillings[i].BeginDateTime - TimeSpan.FromSeconds(secondsBefore);
                    end = fuelFillings[i].Dt + TimeSpan.FromSeconds(secondsAfter);
                    // If the next flagged event starts before this one's Dt, the window ends
                    // exactly at Dt. Otherwise, if the next event's widened start (computed with
                    // this event's secondsBefore) falls inside this window, both are cut at one
                    // shared point and this event's Dt moves there.
                    if (nextValidIndex != -1)
                    {
                        DateTime nextBegin = fuelFillings[nextValidIndex].BeginDateTime;
                        DateTime nextBeginMinusSecondsBefore = nextBegin - TimeSpan.FromSeconds(secondsBefore);

                        if (nextBegin < fuelFillings[i].Dt)
                        {
                            end = fuelFillings[i].Dt;
                        }
                        else if (nextBeginMinusSecondsBefore < end)
                        {
                            // With 20/10 minute margins, take Dt 10:00, so end is 10:10. If the
                            // next begin is 10:15, its widened start 09:55 is before Dt, so delta
                            // is half of 15 minutes and the cut lands at 10:07:30. If the next
                            // begin is 10:25, the widened start 10:05 is after Dt, so delta is
                            // half of 5 minutes and the cut is 10:22:30.
                            long delta = 0;
                            if (nextBeginMinusSecondsBefore < fuelFillings[i].Dt)
                            {
                                delta = (nextBegin - fuelFillings[i].Dt).Ticks / 2;
                            }
                            else
                            {
                                delta = (end - nextBeginMinusSecondsBefore).Ticks / 2;
                            }
                            fuelFillings[i].Dt = nextBegin - TimeSpan.FromTicks(delta);
                            end = nextBegin - TimeSpan.FromTicks(delta);
                        }
                    }
                    // The previous flagged event's Dt may already have been moved during that
                    // event's own pass. If it overlaps this event's start, or this window's start
                    // lies within secondsAfter of it, the start is snapped to it. The Correct
                    // methods detect that equality and then chain off the previous event's values.
                    if (previousValidIndex != -1)
                    {
                        DateTime previousEnd = fuelFillings[previousValidIndex].Dt;
                        var previousEndPlusSecondsAfter = previousEnd.AddSeconds(secondsAfter);
                        // Both cases take the end of the previous flagged event.
                        if (previousEnd > fuelFillings[i].BeginDateTime)
                        {
                            fuelFillings[i].BeginDateTime = begin = previousEnd;
                        }
                        else if (begin < previousEndPlusSecondsAfter)
                        {
                            fuelFillings[i].BeginDateTime = begin = previousEnd;
                        }
                    }
                    // The window may already be trimmed. It is half-open, so a reading exactly at
                    // end is left for the following window.
                    curValues = GetCurValues(refValues, begin, end).ToList();
                    //Если рефовских данных на этого меня нет, то пусть остается первоначальный результат
                    if (curValues.Count() != 0)
                    {
                        // Event types other than Filling and Draining get no volume correction.
                        if (fuelFillings[i].EnumType == AvozkType.Filling)
                        {
                            CorrectIfFilling(fuelFillings, curValues, previousValidIndex, begin, i, endTimeCollection);
                        }
                        else if (fuelFillings[i].EnumType == AvozkType.Draining)
                        {
                            CorrectIfDraining(fuelFillings, curValues, previousValidIndex, begin, i, endTimeCollection);
                        }
                    }
                }
            }
            return fuelFillings;
        }

        /// <summary>
        /// Mirrors CorrectIfFilling. The lowest reading is taken as the level after the event. The
        /// level before is the highest reading at or before it, unless begin was snapped to the
        /// previous event, in which case that event's Max plus Vtopliva is used. Taken from
        /// readings alone, usedFuel is zero or negative. It replaces Max only if twice its value is
        /// at most the current Max.
        /// </summary>
        private static void CorrectIfDraining(List<Avozk> fuelFillings, IEnumerable<FuelValueDate> curValues, int previousValidIndex, DateTime begin, int i, DateTime[] endTimeCollection)
        {
            var fuelAfterPair = curValues.Min();
            double fuelBeforePairValue = 0;
            if (previousValidIndex != -1 && begin == fuelFillings[previousValidIndex].Dt)
            {
                fuelBeforePairValue = fuelFillings[previousValidIndex].Max + fuelFillings[previousValidIndex].Vtopliva;
            }
            else
            {
                fuelBeforePairValue = curValues.Where(cv => cv.Date <= fuelAfterPair.Date).Max().ControlValue;
            }
            double fuelAfterPairValue = fuelAfterPair.ControlValue;
            var usedFuel = fuelAfterPairValue - fuelBeforePairValue;
            if (usedFuel * 2 <= fuelFillings[i].Max)
            {
                fuelFillings[i].Max = usedFuel;
                fuelFillings[i].Vtopliva = fuelBeforePairValue;
            }
        }

        /// <summary>
        /// The highest reading is the level after the event. The level before is the previous
        /// event's Max plus Vtopliva when begin equals that event's Dt. Otherwise it is the lowest
        /// reading at or before the highest one; the filter always keeps the highest reading
        /// itself, so Min never sees an empty set. The result is kept only if it is at least half
        /// the current Max: with Max 100, a refined 60 passes (120 &gt;= 100) and 40 is rejected.
        /// </summary>
        private static void CorrectIfFilling(List<Avozk> fuelFillings, IEnumerable<FuelValueDate> curValues, int previousValidIndex, DateTime begin, int i, DateTime[] endTimeCollection)
        {
            var fuelAfterPair = curValues.Max();
            double fuelBeforePairValue = 0;
            if (previousValidIndex != -1 && begin == fuelFillings[previousValidIndex].Dt)
            {
                fuelBeforePairValue = fuelFillings[previousValidIndex].Max + fuelFillings[previousValidIndex].Vtopliva;
            }
            else
            {
                fuelBeforePairValue = curValues.Where(cv => cv.Date <= fuelAfterPair.Date).Min().ControlValue;
            }
            double fuelAfterPairValue = fuelAfterPair.ControlValue;
            var usedFuel = fuelAfterPairValue - fuelBeforePairValue;
            if (usedFuel * 2 >= fuelFillings[i].Max)
            {
                fuelFillings[i].Max = usedFuel;
                fuelFillings[i].Vtopliva = fuelBeforePairValue;
            }
        }

        /// <summary>
        /// ToArray materializes the filter so it runs once; the caller counts and scans the result
        /// several times.
        /// </summary>
        private static IEnumerable<FuelValueDate> GetCurValues(IEnumerable<FuelValueDate> refValues, DateTime begin, DateTime end)
        {
            return refValues.Where(o => o.Date >= begin && o.Date < end).ToArray();
        }

        /// <summary>
        /// Returns the first later index with a nonzero flag, or -1 if there is none. For flags [1,
        /// 0, 0, 2], index 0 gives 3 and index 3 gives -1.
        /// </summary>
        private static int FindNextValidIndex(double[] flagR, int currentIndex)
        {
            int nextValidIndex = -1;
            if (currentIndex == flagR.Length - 1 && flagR[currentIndex] == 1)
            {
                return nextValidIndex;
            }
            while (++currentIndex < flagR.Length)
            {
                if (flagR[currentIndex] != 0)
                {
                    nextValidIndex = currentIndex;
                    break;
                }
            }
            return nextValidIndex;
        }

        /// <summary>
        /// Same search run backwards: the nearest earlier nonzero flag, or -1 if there is none.
        /// </summary>
        private static int FindPreviousValidIndex(IList<double> flagR, int currentIndex)
        {
            int prevValidIndex = -1;
            if (currentIndex == 0 && flagR[currentIndex] == 1)
            {
                return prevValidIndex;
            }
            while (--currentIndex >= 0)
            {
                if (flagR[currentIndex] != 0)
                {
                    prevValidIndex = currentIndex;
                    break;
                }
            }
            return prevValidIndex;
        }
    }
}
