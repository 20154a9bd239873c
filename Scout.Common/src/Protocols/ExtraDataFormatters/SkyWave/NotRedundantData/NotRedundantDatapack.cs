/*
 * Holds a time-stamped set of SkyWave field values keyed by DataType, turns it into hex text and
 * back, and merges it into packets loaded from the database. Format writes the seconds since
 * 1980-01-01, then a 16-bit mask of the keys present, then each value in ascending key order.
 * Parse reads that same layout back. UpdateSkywaveDatapack unpacks a DatabasePack's extra data and
 * rebuilds its three 20-bit counters from the stored values. It then copies the other stored
 * fields into the packet, may move the packet's time back one millisecond, and writes the extra
 * data back with a copy of this instance attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Scout.Common.Converting.Bits;
using Scout.Common.Converting.HexStrings;
using Scout.Common.Data;
using Scout.Common.Libraries.Converting.HexStrings;

namespace Scout.Common.Protocols.ExtraDataFormatters.SkyWave.NotRedundantData
{
    /// <summary>
    /// An instance whose DateTime equals DateTime.MinValue stands for empty or unreadable input:
    /// Parse returns one, and UpdateSkywaveDatapack leaves the packet untouched for it.
    /// </summary>
    public class NotRedundantDatapack
    {
        /// <summary>
        /// Format keeps only the whole seconds since _beginTime, so any fraction of a second is
        /// lost in a Format and Parse round trip.
        /// </summary>
        public readonly DateTime DateTime;

        /// <summary>
        /// Values are boxed and read back with direct casts, so each key must hold the type Parse
        /// stores for it: int for the descriptor, speeds, counters and control word, short for
        /// course, bool for status flags, and NavigationData or Transport for their own keys; any
        /// other type makes a cast throw.
        /// </summary>
        public readonly Dictionary<DataType, object> Data = new Dictionary<DataType, object>();

        private static readonly DateTime _beginTime = new DateTime(1980, 1, 1);

        public NotRedundantDatapack( DateTime dateTime )
        {
            DateTime = dateTime;
        }

        /// <summary>
        /// Обновить Скайвейвский пакет. Это может быть уменьшение дата-время если случилась опасность перезаписи или если текущая миллисекунда занята.
        /// </summary>
        /// <param name="pack">Пакет, загруженный из базы данных.</param>
        /// <returns>Сделал ли метод OnBadDateTime для текущего пакета. Это случается, когда маска не отображает одно из накопительных полей, при этом такое поле имеет будущее значение.</returns>
        public bool UpdateSkywaveDatapack( DatabasePack pack )
        {
            if( DateTime == DateTime.MinValue )
            {
                return false;
            }

            // The packet is changed in place; the return value only reports whether its time was
            // moved back.
            bool onBadDateTime = false;
            SkyWaveExtraDatapack skywavedatapack = ExtraDataFormatter.ParseToExtraDatapack( pack.Data );
            // containsBadDateTime is raised when a rebuilt counter comes out below the packet's
            // own value; isOverflow is raised when any counter is judged to have wrapped past a
            // multiple of 2^20.
            bool containsBadDateTime = false;
            bool isOverflow = false;

            // The first pass only inspects the counters. The stored value gives the low 20 bits
            // and the packet value gives the multiple of 1,048,576, so without a wrap counter <
            // cur means the stored low part is below the packet's low part. For example, packet
            // 3,500,000 (3 × 1,048,576 + 354,272) with stored 300,000 gives 3,445,728, which
            // raises the flag.
            if( Data.ContainsKey( DataType.ClocksAtMoving ) )
            {
                int cur = skywavedatapack.ClocksAtMoving;
                int prev = (int)Data[ DataType.ClocksAtMoving ];
                int counter = GetCounter20Bits( prev, cur );
                containsBadDateTime |= counter < cur;
                isOverflow |= Is20BitsOverflow( prev, cur );
            }

            if( Data.ContainsKey( DataType.ClocksAtStanding ) )
            {
                int cur = skywavedatapack.ClocksAtStanding;
                int prev = (int)Data[ DataType.ClocksAtStanding ];
                int counter = GetCounter20Bits( prev, cur );
                containsBadDateTime |= counter < cur;
                isOverflow |= Is20BitsOverflow( prev, cur );
            }

            if( Data.ContainsKey( DataType.StandingTime ) )
            {
                int cur = skywavedatapack.StandingTime;
                int prev = (int)Data[ DataType.StandingTime ];
                int counter = GetCounter20Bits( prev, cur );
                containsBadDateTime |= counter < cur;
                isOverflow |= Is20BitsOverflow( prev, cur );
            }

            // The second pass writes the rebuilt values into the extra data, computed exactly as
            // in the first pass; both flags are final before any counter changes.
            if( Data.ContainsKey( DataType.ClocksAtMoving ) )
            {
                int cur = (int)Data[ DataType.ClocksAtMoving ];
                skywavedatapack.ClocksAtMoving = GetCounter20Bits( cur, skywavedatapack.ClocksAtMoving );
            }

            if( Data.ContainsKey( DataType.ClocksAtStanding ) )
            {
                int cur = (int)Data[ DataType.ClocksAtStanding ];
                skywavedatapack.ClocksAtStanding = GetCounter20Bits( cur, skywavedatapack.ClocksAtStanding );
            }

            if( Data.ContainsKey( DataType.StandingTime ) )
            {
                int cur = (int)Data[ DataType.StandingTime ];
                skywavedatapack.StandingTime = GetCounter20Bits( cur, skywavedatapack.StandingTime );
            }

            // From here on, each key that is present overwrites the packet's parsed value; a
            // missing key leaves that value as parsed, except for MessageDelivery.
            if( Data.ContainsKey( DataType.TachoSignal ) )
            {
                skywavedatapack.TachoSignal = (int)Data[ DataType.TachoSignal ];
            }

            if( Data.ContainsKey( DataType.MessageDelivery ) )
            {
                skywavedatapack.MessageDelivery = Convert.ToInt32( Data[ DataType.MessageDelivery ] );
            }
            else
            {
                // When no MessageDelivery is stored, the flag is cleared to 0 instead of keeping
                // the parsed value.
                skywavedatapack.MessageDelivery = 0;
            }

            if( Data.ContainsKey( DataType.MessageDescriptor ) )
            {
                skywavedatapack.MessageDescriptor = (int)Data[ DataType.MessageDescriptor ];
            }

            if( Data.ContainsKey( DataType.ControlWord ) )
            {
                skywavedatapack.ControlWord = (int)Data[ DataType.ControlWord ];
            }

            if( Data.ContainsKey( DataType.GpsCourse ) )
            {
                // Course and speed go into the DatabasePack's own fields, not into its extra data.
                pack.Course = (short)Data[ DataType.GpsCourse ];
            }

            if( Data.ContainsKey( DataType.GpsSpeed ) )
            {
                pack.Speed = (int)Data[ DataType.GpsSpeed ];
            }

            if( Data.ContainsKey( DataType.GpsStatus ) )
            {
                pack.STAT1 = (ushort)MakeStat1( (bool)Data[ DataType.GpsStatus ] );

            }

            if( Data.ContainsKey( DataType.Navigation ) )
            {
                NavigationData navigationData = (NavigationData)Data[ DataType.Navigation ];
                // Coordinate signs move into STAT0 and the coordinates are stored as magnitudes: a
                // latitude of -55.7 becomes 55.7 with the latitude sign bit set; zero counts as
                // non-negative, since Math.Sign gives 0.
                pack.STAT0 = (ushort)MakeStat0( Math.Sign( navigationData.Latitude ) < 0, Math.Sign( navigationData.Longtitude ) < 0 );
                pack.Lat = Math.Abs( navigationData.Latitude );
                pack.Lon = Math.Abs( navigationData.Longtitude );
            }

            if( Data.ContainsKey( DataType.Transport ) )
            {
                skywavedatapack.Transport = (Transport)Data[ DataType.Transport ];
            }
            if( Data.ContainsKey( DataType.IsReturn ) )
            {
                skywavedatapack.IsReturn = (bool)Data[ DataType.IsReturn ];
            }

            // Any detected wrap stops the shift, and so does a packet time that already differs
            // from this instance's DateTime.
            if( containsBadDateTime && !isOverflow && DateTime == pack.DateTime )
            {
                /*
                 * Если для последней записи нет часового ключа, 
                 * и при этом дата-время имеет вид 2012-05-18T12:16+?????_000 , 
                 * то мы не сможем добавить этот пакет, так как он имеет дата-время, 
                 * занятое в базе пакетом 2012-05-18T12:16.000Z. 
                 * В таком случае мы уменьшим дата-время текущего пакета на одну миллисекунду
                 * (сделается дата-время 2012-05-18T12:15:59+?????_999), 
                 * и запишем пакет в базу, после чего приступим к следующему пакету.
                 **/
                pack.DateTime = DateTime.AddMilliseconds( -1d );
                onBadDateTime = true;
            }

            // Attaching a clone keeps the SkyWave datapack from sharing this instance's dictionary
            // and NavigationData object.
            skywavedatapack.NotRedundantDatapack = Clone();

            // Extra-data changes reach the packet only through this re-serialization; Course,
            // Speed, STAT0, STAT1, Lat and Lon were already set on pack directly.
            pack.Data = ExtraDataFormatter.Format( skywavedatapack );
            return onBadDateTime;
        }

        private NotRedundantDatapack Clone()
        {
            // The clone keeps the same DateTime and copies each pair; NavigationData is rebuilt
            // from its latitude and longitude, and every other value is added as the same boxed
            // object.
            NotRedundantDatapack clone = new NotRedundantDatapack( DateTime );

            foreach( KeyValuePair<DataType, object> pair in Data )
            {
                if( pair.Key == DataType.Navigation )
                {
                    var navi = (NavigationData)pair.Value;
                    clone.Data.Add( pair.Key, new NavigationData( navi.Latitude, navi.Longtitude ) );
                }
                else
                {
                    clone.Data.Add( pair.Key, pair.Value );
                }
            }

            return clone;
        }

        public static short MakeCourse( int course )
        {
            // Subtracts 360 at most once: 370 gives 10, 360 gives 0 and 725 gives 365; values
            // below 360, negatives included, pass through before the cast to short.
            return (short)( course >= 360 ? course - 360 : course );
        }

        /// <summary>
        /// Бит 0 – 1, 
        /// Бит 1 – 1, 
        /// Бит 2 – 1, 
        /// Бит 3 – первоначальное состояние знака градусов широты, 
        /// Бит 4 –первоначальное состояние знака градусов долготы
        /// </summary>
        public static short MakeStat0( bool latSign, bool lonSign )
        {
            // Starts with eight false bits, so bits 5 to 7 stay clear and only bits 0 to 4 are set
            // below.
            BitArray bitArray = new BitArray( 8, false );
            bitArray[ 0 ] = true;
            bitArray[ 1 ] = true;
            bitArray[ 2 ] = true;
            bitArray[ 3 ] = latSign;
            bitArray[ 4 ] = lonSign;
            return BitsConverter.ToInt16( bitArray );
        }

        /// <summary>
        /// Установка битов 1 и 3 – 1, а также битов 6 и 7 – состояния GPS
        /// </summary>
        public static short MakeStat1( bool gpsStatus )
        {
            // 202 is binary 11001010 (bits 1, 3, 6 and 7) and 10 is 1010 (bits 1 and 3), so a true
            // GPS status only adds bits 6 and 7.
            return gpsStatus ? (short)202 : (short)10;
        }

        private static int GetCounter20Bits( int cur, int prev )
        {
            return GetCounter( cur, prev, 20 );
        }

        private static int GetCounter( int cur, int prev, int bitsCount )
        {
            // Adds cur to the multiple of 2^bitsCount at or below prev, or to the next multiple up
            // when IsOverflow reports a wrap. With 20 bits, prev 4,095,728 (3 × 1,048,576 +
            // 950,000) and cur 50,000 count as a wrap and give 4 × 1,048,576 + 50,000 = 4,244,304.
            // With cur 500,000 there is no wrap, giving 3,145,728 + 500,000 = 3,645,728.
            int counter;

            if( IsOverflow( cur, prev, bitsCount ) )
            {
                counter = (int)Math.Ceiling( (double)prev / ( 1 << bitsCount ) ) * ( 1 << bitsCount );
            }
            else
            {
                counter = ( (int)Math.Floor( (double)prev / ( 1 << bitsCount ) ) * ( 1 << bitsCount ) );
            }

            return counter + cur;
        }

        private static bool Is20BitsOverflow( int cur, int prev )
        {
            return IsOverflow( cur, prev, 20 );
        }

        private static bool IsOverflow( int cur, int prev, int bitsCount )
        {
            // A wrap means cur is near the bottom (at most 100,000), prev's low bitsCount bits are
            // near the top (at least 900,000), and cur is below prev; both thresholds are fixed
            // and do not scale with bitsCount.
            int last = prev % ( 1 << bitsCount );
            return cur <= 100000 && last >= 900000 && cur < prev;
        }

        #region Parsing/formatting

        public string Format()
        {
            // Every width written here must match what Parse reads for the same key, because the
            // text carries no separators or lengths.
            StringBuilder formattedString = new StringBuilder();
            formattedString.Append( HexStringConverter.ToHexString( (uint)( DateTime - _beginTime ).TotalSeconds ) );

            // Ordering by key value lines the values up with Parse, which walks the mask from bit
            // 0 upward.
            var query = from item in Data
                        orderby (int)item.Key 
                        select item;

            // Each key sets bit (key − 25), so keys 25 and 27 give 0b101 = 5. Parse looks at only
            // 16 bits, so only keys 25 through 40 come back.
            int mask = 
                        query.Select( item => (int)item.Key ).Aggregate( 0, ( current, item ) => current | ( 1 << ( item - 25 ) ));

            formattedString.Append( HexStringConverter.ToHexString( mask, 4 ) );

            foreach( var kv in query )
            {
                switch( kv.Key )
                {
                    case DataType.MessageDescriptor:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 2 ) );
                        break;
                    case DataType.Navigation:
                        formattedString.Append( ( (NavigationData)kv.Value ).Format() );
                        break;
                    case DataType.GpsCourse:
                        formattedString.Append( HexStringConverter.ToHexString( (short)kv.Value ) );
                        break;
                    case DataType.GpsSpeed:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 2 ) );
                        break;
                    case DataType.GpsStatus:
                        formattedString.Append( HexStringConverter.ToHexString( (bool)kv.Value ) );
                        break;
                    case DataType.TachoSignal:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 2 ) );
                        break;
                    case DataType.ClocksAtMoving:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 8 ) );
                        break;
                    case DataType.ClocksAtStanding:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 8 ) );
                        break;
                    case DataType.StandingTime:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 8 ) );
                        break;
                    case DataType.MessageDelivery:
                        formattedString.Append( HexStringConverter.ToHexString( (bool)kv.Value ) );
                        break;
                    case DataType.ControlWord:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 1 ) );
                        break;
                    case DataType.Transport:
                        formattedString.Append( HexStringConverter.ToHexString( (int)kv.Value, 1 ) );
                        break;
                        case DataType.IsReturn:
                        formattedString.Append( HexStringConverter.ToHexString( (bool)kv.Value ) );
                        break;
                        default:
                        // A key without a case here makes Format throw instead of returning a mask
                        // bit with no value behind it.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return formattedString.ToString();
        }

        public static NotRedundantDatapack Parse( string str )
        {
            // Null or empty text yields the MinValue instance, which UpdateSkywaveDatapack
            // ignores.
            if( string.IsNullOrEmpty( str ) )
            {
                return new NotRedundantDatapack( DateTime.MinValue );
            }

            try
            {
                HexStringDataReader reader = new HexStringDataReader( str );

                DateTime dateTime = _beginTime.AddSeconds( reader.ReadUInt32() );

                NotRedundantDatapack notRedundantDatapack = new NotRedundantDatapack( dateTime );

                ushort mask = reader.ReadUInt16();

                List<DataType> keys = new List<DataType>();


                // Bit i stands for key i + 25; collecting keys from bit 0 upward gives the same
                // ascending order Format wrote.
                for( int index = 0; index < 16; index++ )
                {
                    if( ( mask & ( 1 << index ) ) != 0 )
                    {
                        keys.Add( (DataType)( index + 25 ) );
                    }
                }

                foreach( DataType key in keys )
                {
                    switch( key )
                    {
                        case DataType.MessageDescriptor:
                            {
                                int messageDescriptor = reader.ReadInt32( 2 );
                                notRedundantDatapack.Data.Add( key, messageDescriptor );
                            }
                            break;
                        case DataType.Navigation:
                            {
                                NavigationData navigation = NavigationData.Parse( reader.ReadString( NavigationData.FormattedLength ) );
                                notRedundantDatapack.Data.Add( key, navigation );
                            }
                            break;
                        case DataType.GpsCourse:
                            {
                                short course = reader.ReadInt16();
                                notRedundantDatapack.Data.Add( key, course );
                            }
                            break;
                        case DataType.GpsSpeed:
                            {
                                int speed = reader.ReadInt32( 2 );
                                notRedundantDatapack.Data.Add( key, speed );
                            }
                            break;
                        case DataType.GpsStatus:
                            {
                                bool status = reader.ReadBoolean();
                                notRedundantDatapack.Data.Add( key, status );
                            }
                            break;
                        case DataType.TachoSignal:
                            {
                                int speed = reader.ReadInt32( 2 );
                                notRedundantDatapack.Data.Add( key, speed );
                            }
                            break;
                        case DataType.ClocksAtMoving:
                            {
                                int count = reader.ReadInt32( 8 );
                                notRedundantDatapack.Data.Add( key, count );
                            }
                            break;
                        case DataType.ClocksAtStanding:
                            {
                                int count = reader.ReadInt32( 8 );
                                notRedundantDatapack.Data.Add( key, count );
                            }
                            break;
                        case DataType.StandingTime:
                            {
                                int count = reader.ReadInt32( 8 );
                                notRedundantDatapack.Data.Add( key, count );
                            }
                            break;
                        case DataType.MessageDelivery:
                            {
                                bool sended = reader.ReadBoolean();
                                notRedundantDatapack.Data.Add( key, sended );
                            }
                            break;
                        case DataType.ControlWord:
                            {
                                int count = reader.ReadInt32( 1 );
                                notRedundantDatapack.Data.Add( key, count );
                            }
                            break;
                        case DataType.Transport:
                            {
                                Transport transport = (Transport)reader.ReadInt32( 1 );
                                notRedundantDatapack.Data.Add( key, transport );
                            }
                            break;
                        case DataType.IsReturn:
                            {
                                bool isReturn = reader.ReadBoolean();
                                notRedundantDatapack.Data.Add( key, isReturn );
                            }
                            break;
                    }
                }

                return notRedundantDatapack;
            }
            catch( Exception )
            {
                // Any failure while reading, even one halfway through, throws away everything read
                // so far and returns the MinValue instance.
                return new NotRedundantDatapack( DateTime.MinValue );
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format( "DateTime = {0}; Data.Count = {1}", DateTime, Data.Count );
        }
    }
}
