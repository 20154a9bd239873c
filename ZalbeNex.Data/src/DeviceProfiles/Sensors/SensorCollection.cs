/*
 * Typed list of sensor objects with lookup by runtime type name, by generic type or by display
 * name, plus a lazily built shared default set holding one instance of each of the eighteen sensor
 * classes listed below. The copy constructor stores each source sensor's Clone() result, while Add
 * and both indexer setters store the given object itself.
 */
#region

using System.Collections.Generic;
using System.Linq;

#endregion

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class SensorCollection : System.Collections.CollectionBase, IEnumerable<SensorBase>
    {
        private static SensorCollection _default;

        public SensorCollection()
        {
        }

        public SensorCollection(IEnumerable<SensorBase> collection)
        {
            foreach (SensorBase sensorBase in collection)
            {
                // Stores what Clone() returns, not the source item.
                List.Add(sensorBase.Clone());
            }
        }

        public static SensorCollection Default
        {
            get
            {
                // Built on the first read and kept in the static field, so every later read
                // returns the same collection and the same sensor objects.
                if (_default == null)
                {
                    _default = new SensorCollection
                                   {
                                       new RevolutionSensor(),
                                       new OpenCoverSensor(),
                                       new MotorSensor(),
                                       new FuelSensor(),
                                       new FuelCalculationSesnor(),
                                       new AdditionalFuelSensor(),
                                       new TruckSensor(),
                                       new PassengerSensor(),
                                       new TemperatureSensor(),
                                       new TachometerSensor(),
                                       new CleaningEquipmentSensor(),
                                       new AgricultureSensor(),
                                       new AlertButtonSensor(),
                                       new FuelCountingSensor(),
                                       new WorkDeviceSensor(),
                                       new StatusSensor(),
                                       new ErrorFlagsSensor(),
                                       new TankFuelSensor()
                                   };
                }
                return _default;
            }
        }

        public void Add(SensorBase item)
        {
            List.Add(item);
        }

        public SensorBase this[int index]
        {
            get { return (SensorBase) List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Looks up by the sensor's class name, for example "TruckSensor", not by its Name
        /// property.
        /// </summary>
        public SensorBase this[string name]
        {
            get { return GetSensorByTypeName(name); }
            set
            {
                SensorBase key = GetSensorByTypeName(name);
                // An unknown type name or a null value leaves the list unchanged without error;
                // otherwise the first sensor of that type is replaced in place.
                if (key != null && value != null)
                {
                    List[List.IndexOf(key)] = value;
                }
            }
        }

        public void Remove(SensorBase sensorBase)
        {
            List.Remove(sensorBase);
        }

        private SensorBase GetSensorByTypeName(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                string sensorName = this[i].GetType().Name;
                // Ordinal, case-sensitive comparison; the first match in list order wins, and null
                // is returned when none matches.
                if (sensorName == name)
                    return this[i];
            }
            return null;
        }

        public List<MotorSensor> GetMotorSensors()
        {
            List<MotorSensor> motorSensorses = new List<MotorSensor>();
            foreach (SensorBase sensorBase in List)
            {
                if (sensorBase is MotorSensor)
                {
                    motorSensorses.Add((MotorSensor) sensorBase);
                }
            }
            return motorSensorses;
        }

        /// <summary>
        /// OfType also returns sensors of classes derived from T and skips null entries;
        /// GetMotorSensors gives the same result for MotorSensor.
        /// </summary>
        public List<T> GetSensors<T>()
        {
            return List.OfType<T>().ToList();
        }

        public T GetSensor<T>()
        {
            // Returns default(T), null for a class type, when no item is of type T.
            return List.OfType<T>().FirstOrDefault();
        }

        public bool Exist(SensorBase sensor)
        {
            bool retVal = false;
            foreach (SensorBase value in this)
            {
                // Matches on the Name property, so a different object or sensor class with the
                // same name counts as existing.
                if (value.Name == sensor.Name)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        #region IEnumerable<SensorBase> Members

        /// <summary>
        /// This typed enumerator is what foreach over the collection uses, including in Exist.
        /// </summary>
        public IEnumerator<SensorBase> GetEnumerator()
        {
            foreach (SensorBase sensor in List)
                yield return sensor;
        }

        #endregion
    }
}
