/*
 * Picks a vehicle's summer or winter fuel norms when constructed and turns a route period into
 * expected consumption: per distance while moving, per hour for active work or idling.
 */
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class FuelSpentNorms
    {  
        public FuelSpentNorms(Vehicle vehicle, IConfig config)
        {
            // Any season other than Summer takes the winter coefficients.
            if (config.Seasone == SeasoneTime.Summer)
            {
                MoveNorm = vehicle.Kfuel_summer;
                IdleNorm = vehicle.IdlingSummerKfuel;
                AddUsage = vehicle.AddingSummerKfuel;
                WorkNorm = vehicle.WorkingSummerKfuel;
            }
            else
            {
                MoveNorm = vehicle.Kfuel_winter;
                IdleNorm = vehicle.IdlingWinterKfuel;
                AddUsage = vehicle.AddingWinterKfuel;
                WorkNorm = vehicle.WorkingWinterKfuel;
            }
        }

        public double MoveNorm { get; set; }
        public double IdleNorm { get; set; }
        public double WorkNorm { get; set; }
        public double AddUsage { get; set; }

        /// <summary>
        /// Move multiplies MoveNorm by Distance. ActiveWork and StopIdle add AddUsage to their norm
        /// and multiply by hours; 90 minutes idling with IdleNorm 2 and AddUsage 0.5 gives 2.5 ×
        /// 1.5 = 3.75. Other types report zero spent, and Duration is always in hours.
        /// </summary>
        public FuelSpentBase CalcNormsData(SpecialRoutePeriod period)
        {
            var type = period.SpecialPeriodType;

            var duration = period.Duration.TotalHours;
            double consumption;
            switch (type)
            {
                case PeriodType.Move:
                    {
                        consumption = MoveNorm;
                        break;
                    }
                case PeriodType.ActiveWork:
                    {
                        consumption = WorkNorm + AddUsage;
                        break;
                    }
                case PeriodType.StopIdle:
                    {
                        consumption = IdleNorm + AddUsage;
                        break;
                    }
                default:
                    {
                        return new FuelSpentBase
                                   {
                                       Duration = duration,
                                       FactSpent = 0
                                   };
                    }
            }

            if (type == PeriodType.Move)
            {
                return new FuelSpentBase
                           {
                               Duration = duration,
                               FactSpent = consumption * period.Distance
                           };
            }

            return new FuelSpentBase
                       {
                           Duration = duration,
                           FactSpent = consumption * duration
                       };
        }
    }
}
