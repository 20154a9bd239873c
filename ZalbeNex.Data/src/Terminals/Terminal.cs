/*
 * A tracking terminal as the program holds it: identity, SIM number, vehicle, device profile,
 * protocol, and its last reported point and address. The last point is copied into and out of
 * fixed DataRow columns and is refreshed from a newer point without touching its position. Data
 * packs and the last date are passed on to a terminal database only when one is attached.
 * SetSensors widens a device profile to the channel counts the protocol allows, keeps existing
 * sensors, and adds a new profile to a profile collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO;
using Scout.Common.Data;
using Scout.Common.Protocols;
using Scout.Common.Protocols.Enums;
using DeviceProfile = ZalbeNex.Data.DeviceProfiles.DeviceProfile;

namespace ZalbeNex.Data.Terminals
{
    [Serializable]
    [DataContract]
    public class Terminal
    {
        /// <summary>
        /// Kept until ReadLastDataFromDataRow or the setter replaces it. WriteLastDataToDataRow
        /// writes it to column 12.
        /// </summary>
        private string _address = "---";
        private RoutePoint _lastPoint;

        /// <summary>
        /// The profile and last point exist from the start, because the row reader, SetSensors and
        /// UpdateLastPointDateTimeAndPortValues write into them directly.
        /// </summary>
        public Terminal()
        {
            OldTimeStamp = DateTime.MinValue;
            Profile = new DeviceProfile();
            LastPoint = new RoutePoint();
        }

        [DataMember]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string SerialNo { get; set; }
        [DataMember]
        public DateTime LastDateTime { get; set; }
        [DataMember]
        public string SimNumber { get; set; }
        [DataMember]
        public Vehicle Vehicle { get; set; }
        [DataMember]
        public DeviceProfile Profile { get; set; }
        [DataMember]
        public double LatOld { get; set; }
        [DataMember]
        public double LonOld { get; set; }
        [DataMember]
        public DateTime OldTimeStamp { get; set; }

        [DataMember]
        public RoutePoint LastPoint
        {
            get { return _lastPoint; }
            set { _lastPoint = value; }
        }

        /// <summary>
        /// Not serialized to XML. SaveData and SetLastDateTime skip it when it is null.
        /// </summary>
        [XmlIgnore]
        public ITerminalDatabase Database { get; set; }

        /// <summary>
        /// Сохранение в строку данных последней точки 
        /// </summary>
        /// <param name="row"></param>
        public void WriteLastDataToDataRow(DataRow row)
        {
            // Writes columns 2 to 13 in order: date, lat, lon, speed, course, digital IO, two
            // analog inputs, two status words, address and fix flag. Columns 0 and 1 are left as
            // they are. Port values are cast to short, so 65535 is stored as -1.
            row[2] = LastPoint.DateTime;
            row[3] = LastPoint.Lat;
            row[4] = LastPoint.Lon;
            row[5] = LastPoint.Speed;
            row[6] = LastPoint.Course;
            row[7] = (short)LastPoint.DIG_IO;
            row[8] = (short)LastPoint.Ain[0];
            row[9] = (short)LastPoint.Ain[1];
            row[10] = (short)LastPoint.STAT0;
            row[11] = (short)LastPoint.STAT1;
            row[12] = _address;
            row[13] = LastPoint.IsDataFixed;
        }

        /// <summary>
        /// Загрузка данных из строки таблицы последней точки
        /// </summary>
        /// <param name="row"></param>
        public void ReadLastDataFromDataRow(DataRow row)
        {
            // Any failing cast, such as a null or differently typed cell, is swallowed. Fields
            // assigned before the failing column keep their new values.
            try
            {
                LastPoint.DateTime = (DateTime)row[2];
                LastPoint.Lat = (float)row[3];
                LastPoint.Lon = (float)row[4];
                LastPoint.Speed = (float)row[5];
                LastPoint.Course = (short)row[6];
                _address = (string)row[12];
                LastPoint.IsDataFixed = Convert.ToBoolean(row[13]);

                var bytes = row.ItemArray[7];
                // Convert.ToInt64 accepts the short written by WriteLastDataToDataRow or any
                // integer type. The unchecked cast keeps the low 16 bits, so -1 reads back as
                // 65535.
                LastPoint.DIG_IO = unchecked((ushort)Convert.ToInt64(bytes));

                LastPoint.Ain[0] = unchecked((ushort)Convert.ToInt64(row[8]));
                LastPoint.Ain[1] = unchecked((ushort)Convert.ToInt64(row[9]));
                LastPoint.STAT0 = unchecked((ushort)Convert.ToInt64(row[10]));
                LastPoint.STAT1 = unchecked((ushort)Convert.ToInt64(row[11]));

                LatOld = LastPoint.Lat;
                LonOld = LastPoint.Lon;
            }
            catch { }
        }

        public void SaveData(List<DatabasePack> data)
        {
            if (Database != null)
            {
                Database.SaveData(data);
            }
        }

        public void SetLastDateTime(DateTime lastDate)
        {
            LastDateTime = lastDate;
            // LastDateTime is updated in memory even when no database is attached.
            if (Database != null)
            {
                Database.SetLastDateTime(lastDate);
            }
        }

        public int MaxAnalogValue
        {
            get
            {
                // 32767 for protocols the checker accepts as the Scout data protocol, otherwise
                // 1023. This value is passed to new analog sensor collections.
                return Mt600ProtocolChecker.CheckProtocolIsScoutDataProtocol(ProtocolCode) ? 32767 : 1023;
            }
        }

        /// <summary>
        /// Channel counts come from profileInfo for this terminal's protocol. A null profile is
        /// replaced by a new one for SerialNo. An existing profile is rebuilt only when it has
        /// fewer analog or digital sensors than allowed, and is otherwise kept as is. Either way
        /// the result becomes Profile.
        /// </summary>
        public DeviceProfile SetSensors(DeviceProfile profile,
            ProfileSensorsInfo profileInfo)
        {
            byte a = profileInfo.GetAnalogCapacity(ProtocolCode);
            byte d = profileInfo.GetDigitalCapacity(ProtocolCode);
            int reduce = MaxAnalogValue;

            if (profile == null)
            {
                profile = new DeviceProfile(SerialNo, a, d, reduce);
            }
            else
            {
                // Создать новый профиль со всеми каналами
                if (profile.AnalogSensors.Count < a || profile.DigitalSensors.Count < d)
                {
                    DeviceProfiles.Sensors.Analog.AnalogSensorCollection oldAnalogSensors = profile.AnalogSensors;
                    DeviceProfiles.Sensors.Digital.DigitalSensorCollection oldDigitalSensors = profile.DigitalSensors;
                    // The new collections have the full size, and old sensors are copied into the
                    // first slots. For example, 4 old analog sensors with a capacity of 8 keep
                    // indexes 0 to 3.
                    profile.AnalogSensors = new DeviceProfiles.Sensors.Analog.AnalogSensorCollection(a, reduce);
                    profile.DigitalSensors = new DeviceProfiles.Sensors.Digital.DigitalSensorCollection(d);
                    for (int i = 0; i < oldAnalogSensors.Count; i++)
                    {
                        profile.AnalogSensors[i] = oldAnalogSensors[i];
                    }
                    for (int i = 0; i < oldDigitalSensors.Count; i++)
                    {
                        profile.DigitalSensors[i] = oldDigitalSensors[i];
                    }
                }
            }
            Profile = profile;
            return profile;
        }

        /// <summary>
        /// Looks the profile up by serial number and adds it to the collection only if it was not
        /// found there.
        /// </summary>
        public void SetSensors(DeviceProfileCollection profiles,
            ProfileSensorsInfo profileInfo)
        {
            DeviceProfile profile = profiles.FindProfile(SerialNo);

            bool exist = profile != null;
            profile = SetSensors(profile, profileInfo);
            
            if (!exist)
            {
                profiles.Add(profile);
            }
        }

        public ProtocolCode ProtocolCode { get; set; }

        /// <summary>
        /// The sensors of type TSensor among the profile's analog, digital and other sensors (TCollection names
        /// the kind of collection they are kept in).
        /// </summary>
        public List<TSensor> GetSensorProfileObjects<TCollection, TSensor>() where TCollection : IEnumerable
        {
            // Null collections are skipped, and OfType keeps only the items that are TSensor.
            var collections = new IEnumerable[] { Profile.AnalogSensors, Profile.DigitalSensors, Profile.Sensors };
            return collections.Where(collection => collection != null).SelectMany(collection => collection.Cast<object>()).OfType<TSensor>().ToList();
        }

        /// <summary>
        /// Copies the time, ports, analog values and data from a newer point, but not its position,
        /// speed or course. The point is marked as not fixed.
        /// </summary>
        public void UpdateLastPointDateTimeAndPortValues(RoutePoint lastPoint)
        {
            LastPoint.DateTime = lastPoint.DateTime;
            LastPoint.Ain = lastPoint.Ain;
            LastPoint.DIG_IO = lastPoint.DIG_IO;
            LastPoint.STAT0 = lastPoint.STAT0;
            LastPoint.STAT1 = lastPoint.STAT1;
            LastPoint.AnalogValues = lastPoint.AnalogValues;
            LastPoint.IsDataFixed = false;
            LastPoint.Data = lastPoint.Data;
            // The dictionary is emptied and refilled rather than replaced, so LastPoint keeps its
            // own dictionary. The byte arrays in it are shared with lastPoint.
            LastPoint.PortsExtraData.Clear();
            foreach (KeyValuePair<byte, byte[]> valuePair in lastPoint.PortsExtraData)
            {
                LastPoint.PortsExtraData.Add(valuePair.Key, valuePair.Value);
            }
        }
    }
}
