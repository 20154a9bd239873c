/*
 * Models the SkyWave extra-data packet and converts it between a hex string and a flat list of
 * items. ParseToExtraDatapack reads a leading version number and then the fields that version
 * carries. Format writes the version 4 layout, which the same parser reads back. Parse runs the
 * parser, works out engine, neutral and movement state from the control word, and emits analog
 * values followed by digital flags at fixed positions. The descriptor dictionary feeds both
 * GetName lookups and one digital flag per known descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Scout.Common.Converting.HexStrings;
using Scout.Common.Libraries.Converting.HexStrings;
using Scout.Common.Libraries.Utils;

namespace Scout.Common.Protocols.ExtraDataFormatters.SkyWave
{
    public class SkyWaveExtraDatapack
    {
        /// <summary>
        /// Значение тахосигнала 0-255
        /// </summary>
        public int TachoSignal { get; set; }

        /// <summary>
        /// Счетные импульсы с ДРД
        /// до 20000000 (0-21кк)
        /// </summary>
        public int ClocksAtMoving { get; set; }

        /// <summary>
        /// Счетные импульсы ЭКНСиК при стоянке
        /// до 30000000 (0-31кк)
        /// </summary>
        public int ClocksAtStanding { get; set; }

        /// <summary>
        /// Время с последнего обнаруженного движения. ЭКНСиК при стоянке
        /// секунды
        /// до 30000000 (0-31кк)
        /// </summary>
        public int StandingTime { get; set; }

        /// <summary>
        /// Идентификатор сообщения
        /// </summary>
        public int MessageDescriptor { get; set; }

        /// <summary>
        /// Контрольное слово
        /// </summary>
        public int ControlWord { get; set; }

        /// <summary>
        /// Скретч-падд 21 
        /// </summary>
        public bool ScratchPad21
        {
            // Each ScratchPad property reads one of the low four bits of ControlWord: 0x0D sets
            // bits 0, 2 and 3, so ScratchPad21, 23 and 24 are true and ScratchPad22 is false.
            get { return !((ControlWord & 0x01) == 0); }
        }

        /// <summary>
        /// Скретч-падд 22 
        /// </summary>
        public bool ScratchPad22
        {
            get { return !((ControlWord & 0x02) == 0); }
        }

        /// <summary>
        /// Скретч-падд 23
        /// </summary>
        public bool ScratchPad23
        {
            get { return !((ControlWord & 0x04) == 0); }
        }

        /// <summary>
        /// Скретч-падд 24
        /// </summary>
        public bool ScratchPad24
        {
            get { return !((ControlWord & 0x08) == 0); }
        }

        /// <summary>
        /// Оповещение о доставке исходящего сообщения
        /// </summary>
        public int MessageDelivery { get; set; }

        /// <summary>
        /// 3-й транспорт
        /// </summary>
        public NotRedundantData.Transport Transport { get; set; }

        /// <summary>
        /// Возвращенные
        /// </summary>
        public bool IsReturn { get; set; }

        /// <summary>
        /// Продублированная информация
        /// </summary>
        public NotRedundantData.NotRedundantDatapack NotRedundantDatapack { get; set; }

        /// <summary>
        /// Empty input and versions 1 to 3 build packs through this constructor, so their
        /// NotRedundantDatapack is created for DateTime.MinValue.
        /// </summary>
        public SkyWaveExtraDatapack()
        {
            NotRedundantDatapack = new NotRedundantData.NotRedundantDatapack(DateTime.MinValue);
        }

        public SkyWaveExtraDatapack(DateTime dateTime)
        {
            NotRedundantDatapack = new NotRedundantData.NotRedundantDatapack(dateTime);
        }

        public override string ToString()
        {
            return string.Format("{0} : {1} {2} {3} {4}", MessageDescriptor, TachoSignal, ClocksAtMoving, ClocksAtStanding, StandingTime);
        }

        /// <summary>
        /// Equality and the hash use only the six counter, descriptor and control fields; packs
        /// that differ only in MessageDelivery, Transport, IsReturn or NotRedundantDatapack compare
        /// equal.
        /// </summary>
        public bool Equals(SkyWaveExtraDatapack other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.TachoSignal.Equals(TachoSignal) && other.ClocksAtMoving == ClocksAtMoving && other.ClocksAtStanding == ClocksAtStanding && other.StandingTime == StandingTime && other.MessageDescriptor == MessageDescriptor && other.ControlWord == ControlWord;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because of the exact type test, an instance of a derived type never equals a
            // SkyWaveExtraDatapack.
            if (obj.GetType() != typeof(SkyWaveExtraDatapack)) return false;
            return Equals((SkyWaveExtraDatapack) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The unchecked block lets the multiply-by-397 and XOR mixing wrap on overflow
                // instead of throwing in a checked build.
                int result = TachoSignal.GetHashCode();
                result = (result*397) ^ ClocksAtMoving;
                result = (result*397) ^ ClocksAtStanding;
                result = (result*397) ^ StandingTime;
                result = (result*397) ^ MessageDescriptor;
                result = (result*397) ^ ControlWord;
                return result;
            }
        }

        public static bool operator ==(SkyWaveExtraDatapack left, SkyWaveExtraDatapack right)
        {
            // The static object.Equals handles nulls first, so two null operands are equal and a
            // single null is unequal; otherwise it calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(SkyWaveExtraDatapack left, SkyWaveExtraDatapack right)
        {
            return !Equals(left, right);
        }
    }

    public class ExtraDataFormatter : IExtraDataFormatter
    {
        /// <summary>
        /// Only an ArgumentException from the parser, such as the one an unsupported version
        /// raises, is turned into an empty list; other exceptions propagate to the caller.
        /// </summary>
        public List<ExtraDataItem> Parse(string str)
        {
            SkyWaveExtraDatapack extra = null;
            try
            {
                extra = ParseToExtraDatapack(str);
            }
            catch (ArgumentException)
            {
                return new List<ExtraDataItem>();
            }
            var controlWord = extra.ControlWord;
            var engineInternalState = false;
            var neutralInternalState = false;
            // These starting values are the result for any control word not listed below,
            // including 0x09, 0x0A, 0x0B and 0x0E.
            TsState internalState = TsState.Parking;

            // Six control words set the flags; for example 0x0D gives engine and neutral true with
            // state Stopping, and 0x07 gives neutral only with Moving.
            switch (controlWord)
            {
                case 0x00:
                    engineInternalState = false;
                    neutralInternalState = false;
                    internalState = TsState.Parking;
                    break;
                case 0x07:
                    engineInternalState = false;
                    neutralInternalState = true;
                    internalState = TsState.Moving;
                    break;
                case 0x08:
                    engineInternalState = true;
                    neutralInternalState = false;
                    internalState = TsState.Parking;
                    break;
                case 0x0C:
                    engineInternalState = true;
                    neutralInternalState = true;
                    internalState = TsState.Parking;
                    break;
                case 0x0D:
                    engineInternalState = true;
                    neutralInternalState = true;
                    internalState = TsState.Stopping;
                    break;
                case 0x0F:
                    engineInternalState = true;
                    neutralInternalState = true;
                    internalState = TsState.Moving;
                    break;
                case 0x09:
                case 0x0a:
                case 0x0b:
                case 0x0e:
                    break;
            }

            // Positions in this list are fixed: the eight analog items come first, and the TsState
            // number is the seventh.
            var list = new List<ExtraDataItem>
            {
                new ExtraDataItem{ Value =  extra.MessageDescriptor, Type = ExtraDataItemType.AnalogData },
                new ExtraDataItem{ Value =  NotRedundantData.TransportUtils.ToInt(extra.Transport), Type = ExtraDataItemType.AnalogData },
                new ExtraDataItem{ Value =  extra.TachoSignal, Type = ExtraDataItemType.AnalogData },
                new ExtraDataItem{ Value =  extra.ClocksAtMoving, Type = ExtraDataItemType.AnalogData },
                new ExtraDataItem{ Value =  extra.ClocksAtStanding, Type = ExtraDataItemType.AnalogData },
                new ExtraDataItem{ Value =  extra.StandingTime, Type = ExtraDataItemType.AnalogData },
                new ExtraDataItem{ Value =  (int)internalState, Type = ExtraDataItemType.AnalogData },
                new ExtraDataItem{ Value =  extra.MessageDelivery, Type = ExtraDataItemType.AnalogData }
            };

            // Adds one digital flag per dictionary key, in the dictionary's enumeration order, set
            // to 1 only where the key equals MessageDescriptor. A descriptor of 0x26 sets its own
            // flag and clears the other eleven, and an unknown descriptor leaves all twelve at 0.
            // Keys 0x21 and 0x25 share a name but get separate flags.
            foreach (var key in Dic.Keys)
            {
                list.Add(new ExtraDataItem{ Value =  extra.MessageDescriptor == key? 1 : 0, Type = ExtraDataItemType.DigitData });
            }

            // The last three digital flags are engine, neutral and IsReturn, which makes 23 items
            // in all.
            list.Add(new ExtraDataItem{ Value =  engineInternalState ? 1 : 0, Type = ExtraDataItemType.DigitData });
            list.Add(new ExtraDataItem{ Value =  neutralInternalState ? 1 : 0, Type = ExtraDataItemType.DigitData });
            list.Add(new ExtraDataItem{ Value =  extra.IsReturn ? 1 : 0, Type = ExtraDataItemType.DigitData });

            // Последнее значение - признак возвращения устройства, фоматирующая программа сама определить не сможет перехватить исключение или ловить какой то код возвращения.
            return list;
        }


        public string FormattedString
        {
            // Always returns an empty string; the text form comes from the static Format method.
            get { return string.Empty; }
        }

        /// <summary>
        /// A descriptor that isn't in the dictionary makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static string GetName(int messageDescriptor)
        {
            return Dic[messageDescriptor];
        }
        
        public static string Format(SkyWaveExtraDatapack extraDatapack)
        {
            // The limit here is 255, as the property comment gives 0-255.
            ScoutContract.Requires<ArgumentException>(extraDatapack.TachoSignal <= 255, "Слишком большое значение тахосигнала.");
            
            var sb = new StringBuilder();
            // The fixed "04" version tag and the field widths that follow match the version 4
            // branch of ParseToExtraDatapack, so output from this method parses back; the fields
            // before IsReturn take 35 characters.
            sb.Append("04");
            sb.Append(HexStringConverter.ToHexString(extraDatapack.TachoSignal, 2));
            sb.Append(HexStringConverter.ToHexString(extraDatapack.ClocksAtMoving, 8));
            sb.Append(HexStringConverter.ToHexString(extraDatapack.ClocksAtStanding, 8));
            sb.Append(HexStringConverter.ToHexString(extraDatapack.StandingTime, 8));
            sb.Append(HexStringConverter.ToHexString(extraDatapack.ControlWord, 2));
            sb.Append(HexStringConverter.ToHexString(extraDatapack.MessageDescriptor, 2));
            sb.Append(HexStringConverter.ToHexString(extraDatapack.MessageDelivery, 2));
            // Transport takes one character and IsReturn takes the width the boolean overload
            // chooses; the parser reads them back with ReadInt32(1) and ReadBoolean in the same
            // order.
            sb.Append(HexStringConverter.ToHexString((int)extraDatapack.Transport, 1));
            sb.Append(HexStringConverter.ToHexString(extraDatapack.IsReturn));
            // The rest of the text belongs to NotRedundantDatapack, and the parser hands it to
            // NotRedundantDatapack.Parse through ReadToEnd.
            sb.Append(extraDatapack.NotRedundantDatapack.Format());

            return sb.ToString();
        }

        /// <summary>
        /// Null or empty input returns an all-zero pack rather than throwing; otherwise the first
        /// two characters give the version, and any version other than 1 to 4 throws
        /// ArgumentException.
        /// </summary>
        public static SkyWaveExtraDatapack ParseToExtraDatapack(string str)
        {
            if (string.IsNullOrEmpty(str))
                return new SkyWaveExtraDatapack();

            var reader = new Converting.HexStrings.HexStringDataReader(str);
            int version = reader.ReadInt32(2);
            switch (version)
            {
                // Version 1 reads the three counters five characters wide and has no delivery,
                // transport, return or navigation fields.
                case 0x01:
                        int tachoSignal = reader.ReadInt32(2);
                        int clocksAtMoving = reader.ReadInt32(5);
                        int clocksAtStanding = reader.ReadInt32(5);
                        int standingTime = reader.ReadInt32(5);
                        int controlWord = reader.ReadInt32(2);
                        int messageDescriptor = reader.ReadInt32(2);
                        return new SkyWaveExtraDatapack
                               {
                                   TachoSignal = tachoSignal,
                                   ClocksAtMoving = clocksAtMoving,
                                   ClocksAtStanding = clocksAtStanding,
                                   StandingTime = standingTime,
                                   MessageDescriptor = messageDescriptor,
                                   ControlWord = controlWord
                               };
                // Versions 2 and 3 share the 8-character layout; only version 3 adds
                // MessageDelivery after the descriptor.
                case 2:
                case 3:
                {
                    int tachoSignal2 = reader.ReadInt32(2);
                    int clocksAtMoving2 = reader.ReadInt32(8);
                    int clocksAtStanding2 = reader.ReadInt32(8);
                    int standingTime2 = reader.ReadInt32(8);
                    int controlWord2 = reader.ReadInt32(2);
                    int messageDescriptor2 = reader.ReadInt32(2);

                    var dp = new SkyWaveExtraDatapack
                    {
                        TachoSignal = tachoSignal2,
                        ClocksAtMoving = clocksAtMoving2,
                        ClocksAtStanding = clocksAtStanding2,
                        StandingTime = standingTime2,
                        MessageDescriptor = messageDescriptor2,
                        ControlWord = controlWord2
                    };

                    if (version == 3)
                    {
                        //Для 3-м версии
                        dp.MessageDelivery = reader.ReadInt32(2);
                    }

                    return dp;
                }
                case 4:
                    //Чтение для 4-й версии посылки
                    int tachoSignal4 = reader.ReadInt32(2);
                    int clocksAtMoving4 = reader.ReadInt32(8);
                    int clocksAtStanding4 = reader.ReadInt32(8);
                    int standingTime4 = reader.ReadInt32(8);
                    int controlWord4 = reader.ReadInt32(2);
                    int messageDescriptor4 = reader.ReadInt32(2);
                    int messageDelivery4 = reader.ReadInt32(2);

                    // Version 4 also reads delivery, a one-character transport cast straight to
                    // the Transport enum and the return flag, then passes everything left to
                    // NotRedundantDatapack.Parse; a string starting "04FF" is version 4 with
                    // TachoSignal 255.
                    int tp = reader.ReadInt32(1);
                    bool isReturn4 = reader.ReadBoolean();

                    var nd =
                        NotRedundantData.NotRedundantDatapack.Parse(reader.ReadToEnd());
                    var dp2 =  new SkyWaveExtraDatapack
                                   {
                                       TachoSignal = tachoSignal4,
                                       ClocksAtMoving = clocksAtMoving4,
                                       ClocksAtStanding = clocksAtStanding4,
                                       StandingTime = standingTime4,
                                       MessageDescriptor = messageDescriptor4,
                                       MessageDelivery = messageDelivery4,
                                       ControlWord = controlWord4,
                                       Transport = (NotRedundantData.Transport) tp,
                                       IsReturn = isReturn4,
                                       NotRedundantDatapack = nd
                                   };

                    return dp2;
                default:
                    throw new ArgumentException(string.Format("Неподдерживаемая версия формата данных для SkyWave ExtraData formatter. Переданная версия {0}.", version));

            }
        }

        /// <summary>
        /// Twelve descriptors, 0x20 to 0x29 and 0x30 to 0x31; GetName and the digital flags in
        /// Parse both depend on this set, so adding or removing a key changes the length of Parse's
        /// list.
        /// </summary>
        private static readonly Dictionary<int, string> Dic = new Dictionary<int, string>
        {
            {0x20, "Включение АТ"},
            {0x21, "Местоположение ТС"},
            {0x22, "Местоположение ТС запрос"},
            {0x23, "Тревога"},
            {0x24, "Вскрытие АТ"},
            {0x25, "Местоположение ТС"},
            {0x26, "Запуск мотора"},
            {0x27, "Остановка мотора"},
            {0x28, "Отказ ДРД"},
            {0x29, "Путь"},
            {0x30, "Счетчики"},
            {0x31, "Включение ДРД"}
        };

        /// <summary>
        /// These numbers are what Parse emits as its seventh analog item.
        /// </summary>
        private enum TsState
        {
            Parking = 0,
            Stopping = 1,
            Moving = 2
        }
    }
}
