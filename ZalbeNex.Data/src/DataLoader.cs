/*
 * Loads a terminal's track as RoutePoint lists from the terminal's own database object, from a
 * Firebird TERMINALS_DATA table queried directly, or from an XML file. Records from the terminal
 * database arrive as DatabasePack objects and are rebuilt according to the terminal's protocol
 * before RoutePointHelper.FromDatabasePack turns each into a RoutePoint. SkyWave records get
 * default extra data and are sorted by time, while protocols flagged by FormatterProvider store
 * sensor changes as deltas that are folded forward into full records. All members are static, and
 * the logger is the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using NLog;
using Scout.Common.Data;
using Scout.Common.Protocols.ExtraDataFormatters;
using Scout.Common.Protocols.ExtraDataFormatters.SkyWave;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using SkyWaveExtraDataFormatter = Scout.Common.Protocols.ExtraDataFormatters.SkyWave.ExtraDataFormatter;
using UniversalExtraDataFormatter = Scout.Common.Protocols.ExtraDataFormatters.Universal.ExtraDataFormatter;

namespace ZalbeNex.Data
{
    public static class DataLoader
    {
        private static readonly Logger Logger = LogManager.GetLogger("DataLoader");

        /// <summary>
        /// Returns null when the database has no last record.
        /// </summary>
        public static RoutePoint LoadLastPoint(Terminal terminal)
        {
            RoutePoint returnPoint = null;

            var terminalData = terminal.Database.LoadLastPoint();
            if (terminalData != null)
            {
                returnPoint = RoutePointHelper.FromDatabasePack(terminalData, terminal.ProtocolCode, false);
            }

            return returnPoint;
        }

        /// <summary>
        /// Same as the overload above, limited to the given window; how the bounds are treated is
        /// left to the database's LoadLastPoint.
        /// </summary>
        public static RoutePoint LoadLastPoint(Terminal terminal, DateTime beginDateTime, DateTime endDateTime)
        {
            RoutePoint returnPoint = null;

            var terminalData = terminal.Database.LoadLastPoint(beginDateTime, endDateTime);
            if (terminalData != null)
            {
                returnPoint = RoutePointHelper.FromDatabasePack(terminalData, terminal.ProtocolCode, false);
            }

            return returnPoint;
        }

        /// <summary>
        /// A terminal without a database object yields an empty list; otherwise each loaded record
        /// becomes one RoutePoint after the protocol-specific rebuilding below.
        /// </summary>
        public static List<RoutePoint> LoadDataTrack(Terminal terminal, DateTime beginDateTime, DateTime endDateTime)
        {
            if (terminal.Database == null)
            {
                return new List<RoutePoint>();
            }

            var list = terminal.Database.LoadData(beginDateTime, endDateTime);

            if (terminal.ProtocolCode == Scout.Common.Protocols.Enums.ProtocolCode.SkyWave)
            {
                if (list.Count > 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // A record with null or empty Data gets a default extra-data block built
                        // from its own timestamp, so the parse below has text to read.
                        if (string.IsNullOrEmpty(list[i].Data))
                        {
                            list[i].Data = SkyWaveExtraDataFormatter.Format(new SkyWaveExtraDatapack(list[i].DateTime));
                        }

                        // The first record is only filled in; each later one has its Data parsed
                        // and the non-redundant part applied back onto the same record. Sorting by
                        // time happens only after this loop.
                        if (i != 0)
                        {
                            var packet = SkyWaveExtraDataFormatter.ParseToExtraDatapack(list[i].Data).NotRedundantDatapack;
                            packet.UpdateSkywaveDatapack(list[i]);
                        }
                    }
                }

                list = list.OrderBy(d => d.DateTime).ToList();
            } else if (FormatterProvider.IsNecessaryApplyChanges(terminal.ProtocolCode))
            {
                list = terminal.Database.LoadData(beginDateTime, endDateTime);
                if (list.Count > 0)
                {
                    // Starts at 1 because each record is rebuilt on top of the one before it, and
                    // the first record stays as loaded as the base state. Since list[i - 1] has
                    // already been replaced by its rebuilt version, changes accumulate along the
                    // whole track.
                    for (int i = 1; i < list.Count; i++)
                    {
                        var currentPack = list [i];
                        var sensorsCurrent = UniversalExtraDataFormatter.ParseSensors(currentPack.Data);

                        // The clone, not list[i - 1], receives the assignments below and then
                        // replaces list[i], so the current record contributes only the values its
                        // change flags select.
                        var beforePack = (DatabasePack) list[i - 1].Clone();
                        var sensorsBefore = UniversalExtraDataFormatter.ParseSensors(beforePack.Data);

                        // Without the navigation flag, the previous position, speed, course,
                        // digital word and status words carry over.
                        if (sensorsCurrent.ChangedNavi)
                        {
                            beforePack.Lat = currentPack.Lat;
                            beforePack.Lon = currentPack.Lon;
                            beforePack.Speed = currentPack.Speed;
                            beforePack.Course = currentPack.Course;
                            beforePack.DIO = currentPack.DIO;
                            beforePack.STAT0 = currentPack.STAT0;
                            beforePack.STAT1 = currentPack.STAT1;
                        }
                        // Widens the previous analog array with zeros to the current length so
                        // index j below stays in range.
                        if (sensorsBefore.Ain.Length < sensorsCurrent.Ain.Length)
                        {
                            var ainTemp = new int[sensorsCurrent.Ain.Length];

                            Array.Copy(sensorsBefore.Ain, ainTemp, sensorsBefore.Ain.Length);
                            sensorsBefore.Ain = ainTemp;
                        }

                        // Bit j of ChangedAins selects analog input j; ChangedAins 0b101 copies
                        // inputs 0 and 2 and keeps input 1 from the previous record.
                        for (int j = 0; j < sensorsCurrent.Ain.Length; j++)
                        {
                            if ((sensorsCurrent.ChangedAins & (1 << j)) > 0)
                            {
                                sensorsBefore.Ain[j] = sensorsCurrent.Ain[j];
                            }
                        }

                        // Each of the 16 digital bits flagged in ChangedDins is cleared, then set
                        // from the current record. Example: previous Din 0b0101, current 0b0010
                        // and ChangedDins 0b0011 give 0b0100 after bit 0 and 0b0110 after bit 1.
                        for (int j = 0; j < 16; j++)
                        {
                            if ((sensorsCurrent.ChangedDins & (1 << j)) > 0)
                            {
                                sensorsBefore.Din = (ushort) (sensorsBefore.Din & ~(1 << j));
                                sensorsBefore.Din = (ushort) (sensorsBefore.Din | (sensorsCurrent.Din & (1 << j)));
                            }
                        }

                        beforePack.Data = UniversalExtraDataFormatter.Format(sensorsBefore);
                        beforePack.DateTime = currentPack.DateTime;
                        list[i] = beforePack;
                    }
                }
            }

            var result = new List<RoutePoint>();

            for (int i = 0, n = list.Count; i < n; i++)
            {
                var tp = list[i];

                var point = RoutePointHelper.FromDatabasePack(tp, terminal.ProtocolCode, false);

                result.Add(point);
            }

            return result;
        }

        /// <summary>
        /// Keeps one record per timestamp, in first-seen order. In a group of duplicates it keeps
        /// the first record whose Data is not the empty string, or the first record if all are
        /// empty; for example, records with Data empty, a, b at one time leave only a. The ref
        /// argument is replaced with the new list.
        /// </summary>
        private static void FiterDuplicate(ref List<DatabasePack> list)
        {
            var temp = new List<DatabasePack>();

            var groups = list.GroupBy(i => i.DateTime);

            foreach (var g in groups)
            {
                if (g.Count() > 1)
                {
                    temp.Add(g.Any(i => i.Data != string.Empty) ? g.Where(i => i.Data != string.Empty).First() : g.First());
                }
                else
                {
                    temp.AddRange(g);
                }
            }

            list = temp;
        }

        /// <summary>
        /// Queries the Firebird table with exclusive time bounds, sending the window as UTC and
        /// converting each row's time back to local. Columns are read by position from SELECT *, so
        /// the mapping follows the table's column order. Any failure is rethrown as a plain
        /// Exception carrying the original message.
        /// </summary>
        public static List<RoutePoint> LoadOldDataTrack(int terminalId, DateTime beginDateTime, DateTime endDateTime, string connectionString)
        {
            var result = new List<RoutePoint>();

            string sqlString =
                "SELECT * FROM TERMINALS_DATA " +
                "WHERE " +
                "DATETIME > @beginDateTime AND DATETIME < @endDateTime AND " +
                "SERIAL_ID = @terminalId";
            try
            {
                FbConnection.ClearAllPools();
                var fb = new FbConnection(connectionString);
                fb.Open();
                FbCommand fbComm = fb.CreateCommand();
                fbComm.CommandText = sqlString;
                fbComm.Parameters.AddWithValue("@beginDateTime", beginDateTime.ToUniversalTime());
                fbComm.Parameters.AddWithValue("@endDateTime", endDateTime.ToUniversalTime());
                fbComm.Parameters.AddWithValue("@terminalId", terminalId);
                FbDataReader reader = fbComm.ExecuteReader();

                while (reader.Read())
                {
                    var pt = new RoutePoint
                        {
                            DateTime = Convert.ToDateTime(reader[2]).ToLocalTime(),
                            Lat = Convert.ToSingle(reader[3]),
                            Lon = Convert.ToSingle(reader[4]),
                            Speed = Convert.ToSingle(reader[5]),
                            Course = Convert.ToInt16(reader[6]),
                            DIG_IO = Convert.ToUInt16(reader[7]),
                            STAT0 = Convert.ToUInt16(reader[10]),
                            STAT1 = Convert.ToUInt16(reader[11])
                        };
                    pt.Ain[0] = Convert.ToUInt16(reader[8]);
                    pt.Ain[1] = Convert.ToUInt16(reader[9]);

                    result.Add(pt);
                }
                reader.Close();
                fbComm.Dispose();
                fb.Close();
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Ошибка при загрузке данных: {0}", exc.Message));
            }

            return result;
        }

        /// <summary>
        /// Returns a clone whose longitude is negated when STAT0 has bit 0x10 set and whose
        /// latitude is negated when bit 0x08 is set. For example, STAT0 0x18 with Lat 55 and Lon 37
        /// gives -55 and -37.
        /// </summary>
        public static RoutePoint ConvertLatLon(RoutePoint point)
        {
            var newPoint = (RoutePoint)point.Clone();
            if ((newPoint.STAT0 & 0x10) > 0)
            {
                newPoint.Lon = -newPoint.Lon;
            }
            if ((newPoint.STAT0 & 0x08) > 0)
            {
                newPoint.Lat = -newPoint.Lat;
            }

            return newPoint;
        }

        /// <summary>
        /// Deserializes an XML list of RoutePoint with DTD processing prohibited and no resolver. A
        /// missing or unreadable file is logged and produces an empty list instead of an exception.
        /// </summary>
        public static List<RoutePoint> LoadTrack(string file)
        {
            var list = new List<RoutePoint>();

            try
            {
                using (var fs = new System.IO.FileStream(file, System.IO.FileMode.Open))
                using (var xmlReader = System.Xml.XmlReader.Create(fs, new System.Xml.XmlReaderSettings
                    {
                        DtdProcessing = System.Xml.DtdProcessing.Prohibit,
                        XmlResolver = null
                    }))
                {
                    var ser = new System.Xml.Serialization.XmlSerializer(typeof(List<RoutePoint>));
                    list = (List<RoutePoint>)ser.Deserialize(xmlReader);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Невозможно выполнить LoadTrack для файла {file}", e);
            }

            return list;
        }
    }
}
