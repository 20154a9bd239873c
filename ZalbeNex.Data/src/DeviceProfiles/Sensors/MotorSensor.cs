/*
 * Turns a route's points into one engine-running flag per point, taking the signal from a digital
 * input, a fuel flow sensor's pulse readings, a tachometer channel or vehicle speed. Two parallel
 * settings sets serve the MotorWorkType values: the engine uses WorkMode, DIN0, MinValue and
 * NumberDrt, and any other type uses WorkModeType, Din1, LimitationValue and NumberActiveDrt.
 * Assigning DIN0 any value other than -1 switches WorkMode to DigitalSensor. The two-argument
 * GetStateArray reads that input directly whenever DIN0 is non-negative. In fuel mode, pulse
 * counts become hourly rates, and GetBackPointMinInterval narrows long gaps to a recent window.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Properties;

#endregion

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    [Serializable]
    public class MotorSensor : SensorBase
    {
        public bool InverseRevolution;

        /// <summary>
        /// Resource text that the constructor uses as the default Name.
        /// </summary>
        private string SensorName = Resources.EngineWorkSensor;

        [XmlIgnore]
        private int _din0;

        /// <summary>
        /// WorkModeType starts as NoDetermine, while WorkMode keeps its default until DIN0 or a
        /// caller sets it.
        /// </summary>
        public MotorSensor()
        {
            Name = SensorName;
            WorkModeType = MotorSensorWorkMode.NoDetermine;
        }

        public VehicleEngineData EngineData { get; set; }

        /// <summary>
        /// Получает цифровой сенсор работы двигателя
        /// </summary>
        public int DIN0
        {
            get { return _din0; }
            // Any value except -1, including other negatives, forces WorkMode to DigitalSensor,
            // while -1 leaves WorkMode as it was, so the order in which DIN0 and WorkMode are
            // assigned decides the final mode.
            set
            {
                if (value != -1)
                {
                    WorkMode = MotorSensorWorkMode.DigitalSensor;
                }
                _din0 = value;
            }
        }

        /// <summary>
        /// Digital input read for the non-engine work type when WorkModeType is DigitalSensor.
        /// </summary>
        public int Din1 { get; set; }

        public SensorType TypeCode
        {
            get { return SensorType.MotorSensor; }
        }

        /// <summary>
        /// Варианты членения типов работы мотора
        /// </summary>
        public static string[] WorkTypeNames
        {
            get
            {
                // A new array is built on every read, so callers can change it without affecting
                // later reads.
                return new[]
                           {
                               Resources.MotorSensor_WorkTypeNames_NotDefine, Resources.MotorSensor_WorkTypeNames_Turnovers
                           };
            }
        }

        /// <summary>
        /// Варианты членения режимов работы мотора
        /// </summary>
        public static string[] WorkModeTypeNames
        {
            get
            {
                return new[]
                           {
                               Resources.MotorSensor_WorkTypeNames_NotDefine,
                               Resources.MotorSensor_WorkTypeNames_Turnovers,
                               Resources.MotorSensor_WorkModeTypeNames_Speed
                           };
            }
        }

        /// <summary>
        /// Тип работы мотора
        /// </summary>
        public MotorSensorWorkMode WorkMode { get; set; }

        /// <summary>
        /// Mode for the non-engine work type; the engine type uses WorkMode instead.
        /// </summary>
        public MotorSensorWorkMode WorkModeType { get; set; }

        /// <summary>
        /// Средний расход топлива в режиме простоя мотора
        /// </summary>
        [XmlIgnore]
        public float FuelConsumptionRateIdle { get; set; }

        /// <summary>
        /// Средний расход топлива в режиме работы мотора
        /// </summary>
        [XmlIgnore]
        public float FuelConsumptionRateWork { get; set; }

        /// <summary>
        /// Rate threshold for the non-engine type; MinValue plays the same role for the engine type
        /// in the fuel and tachometer modes.
        /// </summary>
        public double LimitationValue { get; set; }
        public double MinValue { get; set; }
        /// <summary>
        /// One-based position of the engine type's fuel sensor among the profile's fuel sensors,
        /// where 0 also selects the first; NumberActiveDrt does the same for the other type.
        /// </summary>
        public int NumberDrt { get; set; }
        public Guid DrtId { get; set; }

        public int NumberActiveDrt { get; set; }
        public Guid DrtActiveId { get; set; }

        /// <summary>
        /// Возвращает значение сенсора.
        /// Если вход не задан, возвращается -1.
        /// </summary>
        public int GetValue(int inputValue, DigitalSensorCollection sensors)
        {
            // Any negative DIN0 counts as unset, not only -1; otherwise the given collection
            // decodes the bit for DIN0 from the raw input value.
            if (DIN0 <= -1)
            {
                return -1;
            }
            return sensors.DecodeInputState(inputValue, DIN0);
        }

        public bool[] GetStateArray(List<RoutePoint> points, DeviceProfile profile)
        {
            // Without a digital input, the engine-type mode logic decides; with one, the input is
            // read directly whatever WorkMode holds.
            if (DIN0 <= -1)
            {
                return GetStateArray(points, profile, MotorWorkType.Engine);
            }
            return GetStateArray(points, profile, DIN0);
        }

        public bool[] GetStateArray(List<RoutePoint> points, DeviceProfile profile, MotorWorkType type)
        {
            // WorkMode is checked for both types, so NoDetermine here gives all-false flags even
            // if WorkModeType names a usable mode.
            if (WorkMode == MotorSensorWorkMode.NoDetermine)
            {
                return (new bool[points.Count]);
            }

            bool isEngine = type == MotorWorkType.Engine;

            // The engine type takes WorkMode and DIN0, and any other type takes WorkModeType and
            // Din1.
            MotorSensorWorkMode workMode = isEngine ? WorkMode : WorkModeType;
            int dIn = isEngine ? DIN0 : Din1;

            if (workMode == MotorSensorWorkMode.DigitalSensor)
            {
                return GetStateArray(points, profile, dIn);
            }

            if (workMode == MotorSensorWorkMode.FuelCalculationSensor)
            {
                // A null list gives all-false flags.
                List<FuelCalculationSesnor> profileFuelSensors = profile.Sensors.GetSensors<FuelCalculationSesnor>();
                if (profileFuelSensors == null)
                {
                    return new bool[points.Count];
                }

                FuelCalculationSesnor currentSensor;
                if (type == MotorWorkType.Engine)
                {
                    // Example: NumberDrt 2 picks the sensor at index 1, while NumberDrt 0 and 1
                    // both pick index 0.
                    currentSensor = NumberDrt != 0 ? profileFuelSensors[NumberDrt - 1] : profileFuelSensors[0];    
                }
                else
                {
                    currentSensor = NumberActiveDrt != 0 ? profileFuelSensors[NumberActiveDrt - 1] : profileFuelSensors[0];    
                }

                // Flags are appended in runs: each time a point carries pulses, one flag is added
                // for every point after indexPreviousState up to that point, and
                // indexPreviousState then moves there.
                List<bool> boolStateMotor = new List<bool>();
                double previousState = 0;
                double count = 0;
                int indexPreviousState = 0;
                // Five minutes, or 0.0833 hours; gaps at least this long are measured over a
                // shorter window, and the first point's reading is taken to cover this span.
                TimeSpan minIntervalTime = new TimeSpan(0, 0, 5, 0);
                // The engine type compares against MinValue and other types against
                // LimitationValue.
                double minimalEngineSpeed = isEngine ? MinValue : LimitationValue;
                // With per-input settings the first point is judged only by the first enabled
                // input; with no input enabled the list starts one flag short.
                if (currentSensor.AinCollection.Count > 0)
                {
                    foreach (DrtInput drtInput in currentSensor.AinCollection)
                    {
                        if (drtInput.Enable == false)continue;
                        // Example: a reading of 10 with K 2 gives 5 pulses, and 5 / 0.0833 = 60
                        // per hour, which is true when the threshold is below 60. Unlike later
                        // points, Invert is not applied here and the rate must strictly exceed the
                        // threshold.
                        previousState = points[0].Ain[drtInput.AIN];
                        double k = drtInput.K != 0 ? previousState/drtInput.K : 0;
                        k = k/minIntervalTime.TotalHours;
                        boolStateMotor.Add(k > minimalEngineSpeed);
                        break;
                    }

                    //обработка всего список точек
                    for (int i = 1; i < points.Count; i++)
                    {
                        // count sums reading / K over the enabled inputs, with an inverted input
                        // subtracting, so readings 4 and 4 with K 1, one of them inverted, cancel
                        // to 0 and the point counts as having no pulse. previousState ends holding
                        // the last enabled input's raw reading.
                        count = 0;
                        foreach (DrtInput drtInput in currentSensor.AinCollection)
                        {
                            if (drtInput.Enable)
                            {
                                previousState = points[i].Ain[drtInput.AIN];
                                double k = drtInput.K != 0 ? previousState / drtInput.K : 0;
                                if (drtInput.Invert)
                                {
                                    k = -k;
                                }
                                count += k;
                            }
                        }
                        // Example: a last pulse at index 3 and a pulse now at i 7 give
                        // diffStartEndPoint 4, so flags are added for points 4 to 7.
                        if (count != 0)//найден импульс,заполняем массив значений  состояний двигателя
                        {
                            double hours = (points[i].DateTime - points[indexPreviousState].DateTime).TotalHours;
                            int diffStartEndPoint = i - indexPreviousState;
                            double countOneHour = hours != 0 ? count/hours : 0;
                            // For a gap of five minutes or more, the rate is taken over the window
                            // GetBackPointMinInterval returns. Example: last pulse at index 2 at
                            // 10:00, points 3, 4 and 5 at 10:01, 10:12 and 10:14, and count 4 at i
                            // 5. The window starts at index 4, 2 minutes back, giving 120 per
                            // hour; if that passes, point 3 gets false and points 4 and 5 get
                            // true.
                            if (hours >= minIntervalTime.TotalHours)
                            {
                                int numberStartInterval = GetBackPointMinInterval(points, points[i], minIntervalTime, diffStartEndPoint);
                                double hourFromBeginInterval = (points[i].DateTime - points[numberStartInterval].DateTime).TotalHours;
                                countOneHour = hours != 0 ? count/hourFromBeginInterval : 0;
                                if (countOneHour >= minimalEngineSpeed)
                                {
                                    // With one point since the last pulse the interval starts at
                                    // indexPreviousState itself, so no stopped flag comes first.
                                    int diff = Math.Max(0, numberStartInterval - indexPreviousState - 1);
                                    for (int k = 0; k < diff; k++)
                                    {
                                        boolStateMotor.Add(false);
                                    }
                                    for (int k = 0; k <= diffStartEndPoint - diff-1; k++)
                                    {
                                        boolStateMotor.Add(true);
                                    }
                                }
                                else
                                {
                                    // Below the threshold, the whole gap is marked stopped.
                                    for (int k = 0; k < diffStartEndPoint; k++)
                                    {
                                        boolStateMotor.Add(false);
                                    }
                                }
                            }
                            else if (countOneHour >= minimalEngineSpeed)//заполняем сосотояние работы
                            {
                                // Short gaps divide count by the hours since the last pulse; for
                                // example, 2 pulses over 0.02 hours is 100 per hour.
                                for (int k = 0; k < diffStartEndPoint; k++)
                                {
                                    boolStateMotor.Add(true);
                                }
                            }
                            else//заполняем состояние остановки двигателя
                            {
                                for (int k = 0; k < diffStartEndPoint; k++)
                                {
                                    boolStateMotor.Add(false);
                                }
                            }
                            // Points up to i now have flags, so the next run starts after i.
                            indexPreviousState = i;
                        }
                        // On the last point, the points after the last pulse get false when the
                        // last enabled input reads 0; for example, a last pulse at 6 and a final i
                        // of 9 add 3 false flags.
                        if (i == points.Count - 1 && previousState == 0)//последняя точкаы
                        {
                            for (int k = 0; k < i - indexPreviousState; k++)
                            {
                                boolStateMotor.Add(false);
                            }
                        }
                    }
                }
                else
                {
                    // Without per-input settings, the sensor's own DIN0 serves as the analog
                    // channel index and its K as the divisor, and the first point is judged as
                    // above, assuming a five-minute span.
                    previousState = currentSensor.K != 0 ? points[0].Ain[currentSensor.DIN0] / currentSensor.K : 0;
                    previousState = previousState / minIntervalTime.TotalHours;
                    boolStateMotor.Add(previousState > minimalEngineSpeed);

                    for (int i = 1; i < points.Count; i++)
                    {
                        // Same run logic as the per-input branch, with count taken from the single
                        // channel.
                        count = currentSensor.K != 0 ? points[i].Ain[currentSensor.DIN0] / currentSensor.K : 0;
                        if (count != 0)//найден импульс,заполняем массив значений  состояний двигателя
                        {
                            double hours = (points[i].DateTime - points[indexPreviousState].DateTime).TotalHours;
                            int diffStartEndPoint = i - indexPreviousState;
                            double countOneHour = hours != 0 ? count/hours : 0;
                            if (hours >= minIntervalTime.TotalHours)
                            {
                                int numberStartInterval = GetBackPointMinInterval(points, points[i], minIntervalTime, diffStartEndPoint);
                                double hourFromBeginInterval = (points[i].DateTime - points[numberStartInterval].DateTime).TotalHours;
                                countOneHour = hours != 0 ? count / hourFromBeginInterval : 0;
                                if (countOneHour >= minimalEngineSpeed)
                                {
                                    int diff = Math.Max(0, numberStartInterval - indexPreviousState - 1);
                                    for (int k = 0; k < diff; k++)
                                    {
                                        boolStateMotor.Add(false);
                                    }
                                    for (int k = 0; k < diffStartEndPoint - diff; k++)
                                    {
                                        boolStateMotor.Add(true);
                                    }
                                }
                                else
                                {
                                    for (int k = 0; k < diffStartEndPoint; k++)
                                    {
                                        boolStateMotor.Add(false);
                                    }
                                }
                            }
                            // This check runs only when the gap is shorter than the long-gap
                            // threshold above.
                            else if (countOneHour >= minimalEngineSpeed)//заполняем сосотояние работы
                            {
                                for (int k = 0; k < diffStartEndPoint; k++)
                                {
                                    boolStateMotor.Add(true);
                                }
                            }
                            else//заполняем состояние остановки двигателя
                            {
                                for (int k = 0; k < diffStartEndPoint; k++)
                                {
                                    boolStateMotor.Add(false);
                                }
                            }
                            indexPreviousState = i;
                        }
                        // Here the tail fill tests count, the current point's own value.
                        if (i == points.Count - 1 && count == 0)//последняя точкаы
                        {
                            for (int k = 0; k < i - indexPreviousState; k++)
                            {
                                boolStateMotor.Add(false);
                            }
                        }
                    }
                }
                return boolStateMotor.ToArray();
            }

            if (workMode == MotorSensorWorkMode.TachometerSensor)
            {
                // Each point is judged by its raw reading on the tachometer's analog channel and
                // counts as running only when strictly above the threshold.
                var sensor = profile.Sensors.GetSensor<TachometerSensor>();
                double limitationEngineSpeed = isEngine ? MinValue : LimitationValue;
                List<bool> stateArray = new List<bool>();
                foreach (RoutePoint point in points)
                {
                    int value = point.Ain[sensor.AnalogChannel];
                    stateArray.Add(value > limitationEngineSpeed);
                }
                return stateArray.ToArray();
            }

            if (workMode == MotorSensorWorkMode.Speed)
            {
                // Any positive speed counts as running; no threshold applies.
                List<bool> stateArray = new List<bool>();
                foreach (RoutePoint point in points)
                {
                    stateArray.Add(point.Speed > 0);
                }
                return stateArray.ToArray();
            }


            // Modes without a branch above give all-false flags.
            return (new bool[points.Count]);
        }

        /// <summary>
        /// Finds where the rate window for a long gap starts. It locates currentPoint with IndexOf
        /// and walks back from the point before it, taking at most countPoints steps. It stops at
        /// the first point more than minInterval older, or at the last pulse point, and returns the
        /// index after it. With countPoints 1 it returns the previous point's index directly.
        /// </summary>
        private int GetBackPointMinInterval(List<RoutePoint> points, RoutePoint currentPoint, TimeSpan minInterval, int countPoints)
        {
            int pointIndex = -1;
            int currentPointIndex = points.IndexOf(currentPoint);
            currentPointIndex--;
            if (countPoints == 1)
            {
                pointIndex = currentPointIndex;
            }
            else
            {
                for (int i = currentPointIndex; i >= 0; i--)
                {
                    TimeSpan diff = currentPoint.DateTime - points[i].DateTime;
                    countPoints--;
                    // countPoints reaching 0 means the walk has arrived at the last pulse point;
                    // the increment below then moves the start to the point after it.
                    if (diff > minInterval || countPoints == 0)
                    {
                        pointIndex = i;
                        break;
                    }
                }
                pointIndex++;
            }
            return pointIndex;
        }

        public bool[] GetStateArray(List<RoutePoint> points, DeviceProfile profile, int din)
        {
            // The inversion flag is read once from the profile's digital sensor at index din, so
            // din must be a valid index there, and it is applied to every point's DIG_IO bit.
            bool inverted = profile.DigitalSensors[din].Inverted;
            int count = points.Count;
            var array = new bool[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = DigitalSensorCollection.DecodeInputState(points[i].DIG_IO, din, inverted);
            }
            return array;
        }
    }
}
