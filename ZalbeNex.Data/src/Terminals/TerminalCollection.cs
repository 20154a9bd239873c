using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Database.DAO;
using Scout.Common.Data;
using Scout.Common.Protocols;
using Scout.Common.Protocols.Enums;

namespace ZalbeNex.Data.Terminals
{
    /// <summary>
    /// Ordered list of terminals. Lookups by serial number and id are linear and return the first
    /// match.
    /// </summary>
    public class TerminalCollection : CollectionBase, IEnumerable<Terminal>
    {
        readonly ProfileSensorsInfo _profileInfo;

        public TerminalCollection()
        {
            _profileInfo = new ProfileSensorsInfo();
        }

        public bool IsReady { get; set; }
        public string DatabasePath { get; set; }

        /// <summary>
        /// Добавление в коллекцию охранного терминала
        /// </summary>
        /// <param name="terminal">Охранный терминал</param>
        public void Add(Terminal terminal)
        {
            base.List.Add(terminal);
        }

        /// <summary>
        /// Индексатор для доьтупа к терминалу по индексу
        /// </summary>
        public Terminal this[int index]
        {
            get
            {
                return (base.List[index] as Terminal);
            }
        }

        /// <summary>
        /// Used by merge loops to locate a terminal's position; returns -1 when absent.
        /// </summary>
        public int IndexOf(object value)
        {
            return base.List.IndexOf(value);
        }

        /// <summary>
        /// Определить код терминала по серийному номеру
        /// </summary>
        /// <param name="aSerialNo">Серийный номер</param>
        /// <param name="id">Код терминала</param>
        /// <returns>Истина, если код найден, ложь в противном случае</returns>
        public bool FindIdBySerialNo(string aSerialNo, out int id)
        {
            // Stays -1 when the serial number is not found.
            id = -1;

            for (int i = 0; i < Count; i++)
            {
                if (aSerialNo == this[i].SerialNo)
                {
                    id = this[i].Id;
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Определить номер охранного терминала по серийному номеру
        /// </summary>
        /// <param name="serialNo">Серийный номер</param>
        /// <returns>Номер или -1, если он не найден</returns>
        public int FindBySerial(string serialNo)
        {
            int n = -1;

            for (int i = 0; i < Count; i++)
            {
                if (serialNo == this[i].SerialNo)
                {
                    n = i;
                    break;
                }
            }

            return n;
        }

        /// <summary>
        /// Определить код охранного терминала по заданному индексу
        /// </summary>
        /// <param name="aIndex">Индекс</param>
        /// <returns>Код или -1, если терминал не найден</returns>
        public int GetId(int aIndex)
        {
            // A negative index is not guarded and will throw from the indexer.
            if (aIndex < Count)
            {
                return (this[aIndex].Id);
            }
            return -1;
        }

        /// <summary>
        /// Определить серийный номер охранного терминала по заданному индексу
        /// </summary>
        /// <param name="aIndex">Индекс</param>
        /// <returns>Серийный номер или пустая строка, если терминал не найден</returns>
        public string GetSerialNo(int aIndex)
        {
            if (aIndex >= Count)
            {
                return "";
            }

            return this[aIndex].SerialNo;
        }

        /// <summary>
        /// Определить номер охранного терминала по заданному индексу
        /// </summary>
        /// <param name="aIndex">Индекс</param>
        /// <returns>Номер или пустая строка, если терминал не найден</returns>
        public string GetNomer(int aIndex)
        {
            if (aIndex < Count)
            {
                return ("");
            }
            return ("");
        }

        
        /// <summary>
        /// Метод загрузки данных о охранных терминалах
        /// </summary>
        /// <param name="databaseManager">Менеджер базы данных</param>
        /// <param name="isNewDb">Если истина, то коллекция загружается заново, иначе - объединяется с имеющейся</param>
        public void LoadTerminals(IDatabaseManager databaseManager, bool isNewDb)
        {
            // Loads every terminal the manager holds.
            LoadTerminals(databaseManager, databaseManager.Terminals.Count, isNewDb);
        }

        /// <summary>
        /// Метод загрузки данных о охранных терминалах
        /// </summary>
        /// <param name="databaseManager">Менеджер базы данных</param>
        /// <param name="max">Количество охранных терминалов, данные которых требуется загрузить</param>
        /// <param name="isNewDb">Если истина, то коллекция загружается заново, иначе - объединяется с имеющейся</param>
        public void LoadTerminals(IDatabaseManager databaseManager, int max, bool isNewDb)
        {
            if (isNewDb)
            {
                LoadTerminals(databaseManager, max);
            }
            else
            {
                MergeTerminals(databaseManager, max);
            }
        }

        /// <summary>
        /// Метод загрузки данных о охранных терминалах
        /// </summary>
        /// <param name="databaseManager">Менеджер базы данных</param>
        /// <param name="max">Количество охранных терминалов, данные которых требуется загрузить</param>
        public void LoadTerminals(IDatabaseManager databaseManager, int max)
        {
            // The collection is cleared before reading, so terminals that were held before, with
            // their last points and profiles, are dropped.
            Clear();

            // max above the number of stored terminals is clamped; zero or a negative value leaves
            // the collection empty.
            int count = System.Math.Min(max, databaseManager.Terminals.Count);

            for (int i = 0; i < count; i++)
            {
                ZalbeNex.Database.DAO.Entities.Terminal dbTerminal = databaseManager.Terminals[i];
                Terminal newTerminal = new Terminal
                                       {
                                           Id = dbTerminal.Id.HasValue ? dbTerminal.Id.Value : 0,
                                           SerialNo = dbTerminal.Serial,
                                           SimNumber = dbTerminal.SimNumber,
                                           LastDateTime = dbTerminal.LastDateTime,
                                           ProtocolCode = (ProtocolCode)dbTerminal.ProtocolCode
                                       };
                // Its last point, from its vehicle's last data that replication keeps
                var dbVehicle = databaseManager.Vehicles.FirstOrDefault(v => v.TerminalId == newTerminal.Id);
                var last = dbVehicle == null ? null : databaseManager.LastData.FirstOrDefault(p => p.VehicleId == dbVehicle.Id);
                if (last != null)
                {
                    newTerminal.LastPoint = RoutePointHelper.FromDatabasePack(new DatabasePack
                        {
                            DateTime = last.DateTime, Lat = last.Lat, Lon = last.Lon, Speed = last.Speed, Altitude = last.Altitude, Course = last.Course,
                            DIO = unchecked((ushort)last.DigIo), ADC0 = unchecked((ushort)last.Adc0), ADC1 = unchecked((ushort)last.Adc1),
                            STAT0 = unchecked((ushort)last.Stat0), STAT1 = unchecked((ushort)last.Stat1), Data = last.Data ?? string.Empty
                        }, newTerminal.ProtocolCode);
                }

                Add(newTerminal);
            }
        }

        /// <summary>
        /// Метод загрузки данных о охранных терминалах
        /// </summary>
        /// <param name="databaseManager">Менеджер базы данных</param>
        /// <param name="max">Количество охранных терминалов, данные которых требуется загрузить</param>
        public void MergeTerminals(IDatabaseManager databaseManager, int max)
        {
            int count = System.Math.Min(max, databaseManager.Terminals.Count);
            TerminalCollection newTerminals = new TerminalCollection();

            for (int i = 0; i < count; i++)
            {
                ZalbeNex.Database.DAO.Entities.Terminal dbTerminal = databaseManager.Terminals[i];
                Terminal newTerminal = new Terminal
                                       {
                                           Id = dbTerminal.Id.HasValue ? dbTerminal.Id.Value : 0,
                                           SerialNo = dbTerminal.Serial,
                                           SimNumber = dbTerminal.SimNumber,
                                           LastDateTime = dbTerminal.LastDateTime,
                                           ProtocolCode = (ProtocolCode)dbTerminal.ProtocolCode
                                       };

                newTerminals.Add(newTerminal);
            }


            // Terminals are matched by serial number, and the first match wins when serials
            // repeat.
            for (int i = 0; i < Count; i++)
            {
                Terminal newTerminal = newTerminals.GetBySerialNumber(this[i].SerialNo);
                if (newTerminal != null)
                {
                    this[i].Id = newTerminal.Id;
                    this[i].SerialNo = newTerminal.SerialNo;
                    this[i].SimNumber = newTerminal.SimNumber;
                    this[i].LastDateTime = newTerminal.LastDateTime;
                    this[i].ProtocolCode = newTerminal.ProtocolCode;
                }
                else
                {
                    RemoveAt(i);
                    // Step back so the element that moved into the removed slot is not skipped.
                    i--;
                }
            }
            // New terminals are only looked for when the stored list is longer than the held one;
            // if a terminal was replaced and the counts stay equal, the new one is not added.
            if (newTerminals.Count > Count)
                for (int i = 0; i < newTerminals.Count; i++)
                {
                    Terminal newTerminal = GetBySerialNumber(newTerminals[i].SerialNo);
                    if (newTerminal == null)
                    {
                        Add(newTerminals[i]);
                    }
                }
        }

        /// <summary>
        /// Загрузка и утсановка информации о профиле устройства
        /// </summary>
        /// <param name="profiles">Профили</param>
        public void SetSensors(DeviceProfileCollection profiles)
        {
            if (profiles == null)
            {
                profiles = new DeviceProfileCollection();
            }
            for (int i = 0; i < Count; i++)
            {
                this[i].SetSensors(profiles, _profileInfo);
            }
        }

        public Terminal GetBySerialNumber(int serial)
        {
            // The number is compared as its decimal text, so a serial stored with leading zeros
            // will not match.
            return GetBySerialNumber(serial.ToString());
        }
        public Terminal GetBySerialNumber(string serial)
        {
            for (int i = 0; i < Count; i++)
            {
                var terminal = this[i];
                if (terminal.SerialNo == serial)
                {
                    return terminal;
                }
            }
            return null;
        }

        public Terminal GetById(int id)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Id == id)
                {
                    return this[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<Terminal> GetEnumerator()
        {
            foreach (Terminal terminal in List)
            {
                yield return terminal;
            }
        }

        public string SensorName;
        public string EventName;
    }
}
