/*
 * Builds a RoutePoint from a DatabasePack. It copies position, speed, course, status words and the
 * first two ADC readings, then decodes the pack's Data string with a protocol-specific parser.
 * Signal packs replace analog and digital values wholesale and return early. For other protocols,
 * the formatter from FormatterProvider picks one branch. Options are universal sensor parsing,
 * port-addressed items (the same steps for the Galileo and base formatters), SkyWave items mapped
 * by position from slot zero, or any other formatter, whose items fill slots from index two and
 * the high byte of DIG_IO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Common.Data;
using Scout.Common.Enums;
using Scout.Common.Protocols.Enums;
using Scout.Common.Protocols.ExtraDataFormatters;
using Scout.Common.Protocols.ExtraDataFormatters.Base;
using Scout.Common.Protocols.ExtraDataFormatters.Galileo;
using Scout.Common.Protocols.ExtraDataFormatters.Signal;
using Scout.Common.Protocols.ExtraDataFormatters.SkyWave;
using Scout.Common.Protocols.ExtraDataFormatters.Universal;

namespace Scout.Common
{
    public class RoutePointHelper
    {
        /// <summary>
        /// readAltitude only matters in the final fallback branch.
        /// </summary>
        public static RoutePoint FromDatabasePack(DatabasePack pack, ProtocolCode protocolCode,
            bool readAltitude = false)
        {
            // Lat, Lon and Speed pass through float before landing in double fields, so they keep
            // about seven significant digits; near 55 degrees the float step is about 0.0000038
            // degrees.
            var p = new RoutePoint
            {
                DateTime = pack.DateTime,
                Lat = (float) pack.Lat,
                Lon = (float) pack.Lon,
                Speed = (float) pack.Speed,
                Course = pack.Course,
                DIG_IO = pack.DIO,
                STAT0 = pack.STAT0,
                STAT1 = pack.STAT1
            };

            // These fill the first two slots; the Signal, universal, port-addressed and SkyWave
            // branches may overwrite them.
            p.Ain[0] = pack.ADC0;
            p.Ain[1] = pack.ADC1;
            
            // Signal packs replace the whole Ain array and DIG_IO with the parsed values and
            // return before FormatterProvider is consulted.
            if (protocolCode == ProtocolCode.Signal)
            {
                var extraDataForamtter = new ExtraDataForamtter();
                var extra = extraDataForamtter.ExParse(pack.Data);

                p.Ain = extra.Ain;
                p.DIG_IO = extra.Dio;
                return p;
            }

            IExtraDataFormatter formatter = FormatterProvider.GetFormatter(protocolCode);

            if (formatter is Scout.Common.Protocols.ExtraDataFormatters.Universal.ExtraDataFormatter)
            {
                Sensors sensors =
                    Scout.Common.Protocols.ExtraDataFormatters.Universal.ExtraDataFormatter.ParseSensors(pack.Data);

                // Copies no more than both arrays hold; extra sensor values are dropped, and slots
                // the sensors don't reach keep ADC0, ADC1 or zero.
                Array.Copy(sensors.Ain, p.Ain, Math.Min(sensors.Ain.Length, p.Ain.Length));
                // Replaces the pack's DIO entirely rather than merging bits.
                p.DIG_IO = sensors.Din;
            }
            else if (formatter is Scout.Common.Protocols.ExtraDataFormatters.Galileo.ExtraDataFormatter)
            {
                // The Galileo formatter's items are parsed through the base formatter's ExParse.
                var f = formatter as Scout.Common.Protocols.ExtraDataFormatters.Base.ExtraDataFormatter;
                List<ExExtraDataItem> l = f.ExParse(pack.Data);

                // Only items addressed to ports 0 to 15 are mapped here; each item's port decides
                // the slot or bit it touches, and later items on the same port win.
                foreach (var dItem in l.Where(dItem => dItem.Port < p.Ain.Length))
                {
                    switch (dItem.Type)
                    {
                        case ExtraDataItemType.DigitData:
                            // Sets or clears the DIG_IO bit numbered by the port; port 3 with
                            // value 0 clears 0x0008, and with a non-zero value sets it.
                            if (dItem.Value == 0)
                            {
                                p.DIG_IO &= (ushort) ~(1 << dItem.Port);
                            }
                            else
                            {
                                p.DIG_IO |= (ushort) (1 << dItem.Port);
                            }

                            break;
                        // Stores the raw bytes under the port in ExtraData, replacing an earlier
                        // entry for that port, and also puts the item's value in the analog slot.
                        case ExtraDataItemType.BinaryData:
                            if (p.ExtraData.ContainsKey(dItem.Port))
                            {
                                p.ExtraData[(byte) dItem.Port] = dItem.Data;
                            }
                            else
                            {
                                p.ExtraData.Add(dItem.Port, dItem.Data);
                            }

                            if (dItem.Port < p.Ain.Length)
                            {
                                p.Ain[dItem.Port] = dItem.Value;
                            }

                            break;
                        // Every other item type writes its value into the analog slot named by its
                        // port.
                        default:
                            if (dItem.Port < p.Ain.Length)
                            {
                                p.Ain[dItem.Port] = dItem.Value;
                            }

                            break;
                    }
                }

                // Reads from the unfiltered list, so port 17 is reachable here; if several
                // altitude items match, the last one wins.
                foreach (
                    var dItem in l.Where(dItem => dItem.DataType == DataType.Altitude && dItem.Port == 17))
                {
                    p.Altitude = dItem.Value;
                }
            }
            else if (formatter is Scout.Common.Protocols.ExtraDataFormatters.Base.ExtraDataFormatter)
            {
                var f = formatter as Scout.Common.Protocols.ExtraDataFormatters.Base.ExtraDataFormatter;
                List<ExExtraDataItem> l = f.ExParse(pack.Data);

                // Same mapping as the Galileo branch: ports 0 to 15 only, bits for digital items,
                // raw bytes plus slot value for binary items.
                foreach (var dItem in l.Where(dItem => dItem.Port < p.Ain.Length))
                {
                    switch (dItem.Type)
                    {
                        case ExtraDataItemType.DigitData:
                            if (dItem.Value == 0)
                            {
                                p.DIG_IO &= (ushort) ~(1 << dItem.Port);
                            }
                            else
                            {
                                p.DIG_IO |= (ushort) (1 << dItem.Port);
                            }

                            break;
                        case ExtraDataItemType.BinaryData:
                            if (p.ExtraData.ContainsKey(dItem.Port))
                            {
                                p.ExtraData[(byte) dItem.Port] = dItem.Data;
                            }
                            else
                            {
                                p.ExtraData.Add(dItem.Port, dItem.Data);
                            }

                            if (dItem.Port < p.Ain.Length)
                            {
                                p.Ain[dItem.Port] = dItem.Value;
                            }

                            break;
                        default:
                            if (dItem.Port < p.Ain.Length)
                            {
                                p.Ain[dItem.Port] = dItem.Value;
                            }

                            break;
                    }
                }

                // Altitude again comes from port 17 items of type Altitude, the last match
                // winning.
                foreach (
                    var dItem in l.Where(dItem => dItem.DataType == DataType.Altitude && dItem.Port == 17)
                    )
                {
                    p.Altitude = dItem.Value;
                }
            }
            else if (formatter is Scout.Common.Protocols.ExtraDataFormatters.SkyWave.ExtraDataFormatter)
            {
                // SkyWave items carry no usable port here, so they are mapped by their order in
                // the list.
                List<ExtraDataItem> l = formatter.Parse(pack.Data);

                var analogData =
                    l.Where(item => item.Type == ExtraDataItemType.AnalogData || item.Type == ExtraDataItemType.CountData)
                        .ToList();
                int i;
                // Analog and count items fill slots from index zero, overwriting ADC0 and ADC1; at
                // most 16 are used.
                int len = Math.Min(analogData.Count, p.Ain.Length);

                for (i = 0; i < len; i++)
                {
                    p.Ain[i] = analogData[i].Value;
                }

                ExtraDataItem[] digitData = l.Where(item => item.Type == ExtraDataItemType.DigitData).ToArray();

                // The n-th digital item drives bit n of DIG_IO, up to 16 bits; bits with no
                // matching item keep the pack's DIO value.
                for (i = 0; (i < digitData.Length) && (i < 16); i++)
                {
                    if (digitData[i].Value == 0)
                    {
                        p.DIG_IO &= (ushort) ~(1 << i);
                    }
                    else
                    {
                        p.DIG_IO |= (ushort) (1 << i);
                    }
                }
            }
            else
            {
                List<ExtraDataItem> l = formatter.Parse(pack.Data);

                var analogData =
                    l.Where(o => o.Type == ExtraDataItemType.AnalogData || o.Type == ExtraDataItemType.CountData).ToList();
                int i;
                // Slots 0 and 1 keep ADC0 and ADC1, so values start at index 2 and at most 14 fit;
                // three analog values land in Ain[2] to Ain[4].
                int len = Math.Min(analogData.Count, p.Ain.Length - 2);

                for (i = 0; i < len; i++)
                {
                    p.Ain[i + 2] = analogData[i].Value;
                }

                // Takes the last analog or count value, even when it lay beyond the 14 slots and
                // was not stored in Ain.
                if (readAltitude && analogData.Count > 0)
                {
                    p.Altitude = analogData.Last().Value;
                }

                ExtraDataItem[] digitData = l.Where(item => item.Type == ExtraDataItemType.DigitData).ToArray();

                // The first eight digital items go to the high byte of DIG_IO, leaving the pack's
                // low byte intact. A second item with a non-zero value sets bit 9, which is
                // 0x0200.
                for (i = 0; (i < digitData.Length) && (i < 8); i++)
                {
                    if (digitData[i].Value == 0)
                    {
                        p.DIG_IO &= (ushort) ~(1 << (i + 8));
                    }
                    else
                    {
                        p.DIG_IO |= (ushort) (1 << (i + 8));
                    }
                }
            }

            return p;
        }
    }
}
