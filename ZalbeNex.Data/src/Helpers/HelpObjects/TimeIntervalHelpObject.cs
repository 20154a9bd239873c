/*
 * Holds a beginning and an ending DateTime for sensor work.
 */
using System;

namespace ZalbeNex.Data.Helpers.HelpObjects
{
    public class TimeIntervalHelpObject
    {
        public DateTime SensorWorkBeginning { get; set; }
        public DateTime SensorWorkEnding { get; set; }
    }
}
