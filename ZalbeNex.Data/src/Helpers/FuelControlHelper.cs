/*
 * Turns raw route points into points ready for fuel work. It validates the track with a sensors
 * validator, drops duplicates using the vehicle's minimum stop speed, and computes analog values
 * from the terminal profile. It then sets each point's engine flag as the fuel sensor options
 * choose: from a digital input, from the power state, or set on for every point.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;

namespace ZalbeNex.Data.Helpers
{
    public class FuelControlHelper
    {
        /// <summary>
        /// Vehicle, its Terminal, the Terminal's Vehicle.Params and its Profile are dereferenced
        /// without null checks. The minimum stop speed is read through Terminal.Vehicle, not from
        /// the vehicle argument directly.
        /// </summary>
        public static List<RoutePoint> PreparePoints(List<RoutePoint> points, Vehicles.Vehicle vehicle)
        {
            IRouteValidator validator = ValidatorFactory.CreateSensorsValidator();

            //Провалидировать точки
            List<RoutePoint> validPoints = validator.ValidateTrack(points);

            //Отфильтровать все дубликаты, улучшив точность данных подробного отчета					
            validPoints = RouteDataProcessor.FilterDuplicate(validPoints, vehicle.Terminal.Vehicle.Params.FilterOptions.MinStopSpeed);

            //Расчитать аналоговые входа
            RoutePointHelper.CalculateAnalogValues(validPoints, vehicle.Terminal.Profile.AnalogSensors);

            //Рассчитать состояние зажигания для текущих точек
            DeviceProfiles.Sensors.FuelSensor fuelSensor = vehicle.Terminal.Profile.Sensors.GetSensor<DeviceProfiles.Sensors.FuelSensor>();
            // With no fuel sensor in the profile, the engine flags are left as the earlier steps
            // set them.
            if (fuelSensor != null)
            {
                ReportFuelSensorOptions options = fuelSensor.Options;
                // If neither the power-state signal nor the fuel digital sensor is enabled, this
                // method sets no engine flags.
                if (options.UsePowerStateSignal || options.UseFuelDigitalSensor)
                {
                    // The digital input is used only when both UseDigitalSensors and
                    // UseFuelDigitalSensor are true. If UseFuelDigitalSensor is true but
                    // UseDigitalSensors is false, the power-state branch runs instead, or the
                    // all-on loop when power state is also off.
                    if (options.UseDigitalSensors && options.UseFuelDigitalSensor)
                    {
                        RoutePointHelper.CalcEngineFlag(validPoints, options.FuelDigitalSensorIndex, options.FuelDigitalSensorInverse);
                        // Truncation runs after the digital flags exist, so the power state can
                        // only act on flags that are already set.
                        if (options.UsePowerStateSignal)
                        {
                            //Отключить по состоянию аккумулятора
                            RoutePointHelper.TruncateEngineFlagByPowerState(validPoints);
                        }
                    }
                    else if (options.UsePowerStateSignal)
                    {
                        //Рассчитать состояние зажигания по состоянию аккумулятора                            
                        RoutePointHelper.CalcEngineFlagByPowerState(validPoints);
                    }
                    else
                    {
                        // Reached only when UseFuelDigitalSensor is true, UseDigitalSensors is
                        // false and UsePowerStateSignal is false.
                        foreach (RoutePoint point in validPoints)
                        {
                            point.EngineFlag = true;
                        }
                    }
                }
            }
            return validPoints;
        }
    }
}
