/*
 * Reads analog-channel settings from XML with LINQ to XML and returns them in a
 * ProfileCollectionJumper. The result has a MainAinCollection and an AdditionalAinCollection, and
 * each device entry in them is a list of AinChannelInfo built from AinChannelInfo elements. Two
 * public entry points load one profile, from a file path or from an XML string, and pass the
 * XDocument to the shared private parser. ParseVehicleXml reads per-vehicle main and additional
 * lists from a VehicleParamsList document, and ParseProfilesXml reads many DeviceProfile elements
 * from one document. Every call builds a new result object, so no state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Helpers.HelpObjects;
using ZalbeNex.Data.Reports;
using System.Xml.Linq;

namespace ZalbeNex.Data.Helpers.XmlParser
{
    /// <summary>
    /// Библиотека для анализа Xml-фалов.
    /// Анализ Xml-файлов выполняется не стандартным способом (через сериализацию),
    /// а напрямую с помощью LINQ.
    /// </summary>
    public class XmlParser
    {
        /// <summary>
        /// Извлекает из файла информацию о подключенных Ain-каналах. 
        /// Внимание: фильтрует данные только для Основных и Дополнительных Ain'ов.
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        /// <returns>Информация о подключенных Ain-каналах</returns>
        public static ProfileCollectionJumper ParseProfileXmlFromFile( string fileName )
        {
            // XDocument.Load reads the whole file into memory, so a missing file or malformed XML
            // raises an exception here, before any parsing starts.
            XDocument file = XDocument.Load( fileName );

            return ParseProfileXml( file );
        }

        public static ProfileCollectionJumper ParseProfileXmlFromString( string profileXml )
        {
            // This takes the same parsing path as the file variant, but the argument is the XML
            // text itself rather than a path.
            XDocument file = XDocument.Parse( profileXml );

            return ParseProfileXml( file );
        }

        /// <summary>
        /// Разбирает данные о датчиках из Xml-документа.
        /// Внимание: фильтрует данные только для Основных и Дополнительных Ain'ов.
        /// </summary>
        /// <param name="file">Информация о профиле</param>
        /// <returns>Информация о датчиках Основных и Дополнительных Ain'ов</returns>
        private static ProfileCollectionJumper ParseProfileXml( XDocument file )
        {
            // The result starts empty, and each sensor that passes the Options filter adds one
            // entry to either the main or the additional collection.
            ProfileCollectionJumper deviceTypes = new ProfileCollectionJumper();

            // The serial is read once and becomes the key for every sensor in this profile. The
            // root must have a TerminalSerial child: otherwise Element returns null and reading
            // Value throws.
            string terminalSerial = file.Root.Element( "TerminalSerial" ).Value;

            // Only SensorBase elements with a direct Options child are kept, so sensors without
            // options contribute nothing. Descendants finds SensorBase at any depth under Sensors.
            var q =
                from item in file.Root.Element( "Sensors" ).Descendants( "SensorBase" )
                where item.Element( "Options" ) != null
                select new
                    {
                        // Each kept sensor must also have Options/AinCollection and an
                        // IsAdditional child, because their values are read without null checks.
                        ainCollection = item.Element( "Options" ).Element( "AinCollection" ),
                        isAdditional = item.Element( "IsAdditional" ).Value
                    };

            foreach ( var item in q )
            {
                // Each AinChannelInfo must contain Ain and AinChannel children. The query is
                // deferred and runs only when the loop below enumerates it.
                var innerQuery =
                    from ainChannelInfo in item.ainCollection.Elements( "AinChannelInfo" )
                    select new
                            {
                                ain = ainChannelInfo.Element( "Ain" ).Value,
                                ainChannel = ainChannelInfo.Element( "AinChannel" ).Value
                            };

                List<AinChannelInfo> ainCollection = new List<AinChannelInfo>();
                // The key stays string.Empty when the collection holds no AinChannelInfo elements,
                // and an empty list is then added under an empty key.
                string deviceId = string.Empty;
                foreach ( var innerItem in innerQuery )
                {
                    deviceId = terminalSerial;
                    // Ain must parse as a boolean and AinChannel as an integer. For example,
                    // "true" and "3" give an enabled channel 3, while a non-numeric channel makes
                    // int.Parse throw.
                    ainCollection.Add( new AinChannelInfo
                                    {
                                        Ain = System.Convert.ToBoolean( innerItem.ain ),
                                        AinChannel = int.Parse( innerItem.ainChannel )
                                    } );
                }

                // Convert.ToBoolean accepts "true" and "false" in any letter case. IsAdditional
                // "False" sends the list to MainAinCollection and "True" sends it to
                // AdditionalAinCollection; any other text throws FormatException.
                if ( !System.Convert.ToBoolean( item.isAdditional ) )
                {
                    deviceTypes.MainAinCollection.Add( deviceId, ainCollection );
                }
                else
                {
                    deviceTypes.AdditionalAinCollection.Add( deviceId, ainCollection );
                }
            }
            return deviceTypes;
        }

        /// <summary>
        /// Here the key is each vehicle's VehicleID, and the main/additional split comes from two
        /// sibling elements, ReportFuelParams and ReportAdditionalFuelParams, rather than from an
        /// IsAdditional flag.
        /// </summary>
        public static ProfileCollectionJumper ParseVehicleXml( string fileName )
        {
            ProfileCollectionJumper deviceTypes = new ProfileCollectionJumper();
            XDocument doc = XDocument.Load( fileName );
            // The root must contain VehicleParamsList. Every VehicleParams must contain both
            // ReportFuelParams and ReportAdditionalFuelParams, each with an AinCollection child,
            // or a null is dereferenced.
            XElement vehicleParamsList = doc.Root.Element( "VehicleParamsList" );

            var q =
                from item in vehicleParamsList.Descendants( "VehicleParams" )
                select new 
                    {
                        Id = item.Element( "VehicleID" ).Value,
                        ReportFuelParamsAinCollection = item.Element( "ReportFuelParams" ).Element( "AinCollection" ),
                        ReportAdditionalFuelParamsAinCollection = item.Element( "ReportAdditionalFuelParams" ).Element( "AinCollection" )
                    };

            // Flattens all vehicles into one row per channel, each row tagged with its vehicle id.
            // Because q is deferred, it is evaluated again here and again in the additional query.
            var mainAinQuery =
                from item in q
                from ainChannelInfo in item.ReportFuelParamsAinCollection.Elements( "AinChannelInfo" )
                select new
                {
                    item.Id,
                    ain = ainChannelInfo.Element( "Ain" ).Value,
                    ainChannel = ainChannelInfo.Element( "AinChannel" ).Value
                };

            // The same flattening as the main query, fed from each vehicle's
            // ReportAdditionalFuelParams channels.
            var additionalAinQuery =
               from item in q
               from ainChannelInfo in item.ReportAdditionalFuelParamsAinCollection.Elements( "AinChannelInfo" )
               select new
               {
                   item.Id,
                   ain = ainChannelInfo.Element( "Ain" ).Value,
                   ainChannel = ainChannelInfo.Element( "AinChannel" ).Value
               };

            // Grouping by id rebuilds the per-vehicle lists. For example, vehicle "7" with
            // channels 0 and 2 becomes one group of two rows, giving MainAinCollection entry "7"
            // with two items. A vehicle with no channel elements yields no group and so gets no
            // entry.
            foreach ( var item in mainAinQuery.GroupBy(i => i.Id))
            {
                List<AinChannelInfo> ainChannelInfo = new List<AinChannelInfo>();
                // Every row in a group carries the same id, so the value left after the loop
                // equals the group key.
                string id = string.Empty;

                foreach ( var innerItem in item )
                {
                    id = innerItem.Id;
                    ainChannelInfo.Add( new AinChannelInfo
                    {
                        Ain = System.Convert.ToBoolean( innerItem.ain ),
                        AinChannel = int.Parse( innerItem.ainChannel )
                    } );
                }

                deviceTypes.MainAinCollection.Add( (id), ainChannelInfo );
            }

            // The same grouping as the main loop, producing the additional lists per vehicle.
            foreach ( var item in additionalAinQuery.GroupBy( i => i.Id ) )
            {
                List<AinChannelInfo> ainChannelInfo = new List<AinChannelInfo>();
                string id = string.Empty;

                foreach ( var innerItem in item )
                {
                    id = innerItem.Id;
                    ainChannelInfo.Add( new AinChannelInfo
                    {
                        Ain = System.Convert.ToBoolean( innerItem.ain ),
                        AinChannel = int.Parse( innerItem.ainChannel )
                    } );
                }
                deviceTypes.AdditionalAinCollection.Add( (id), ainChannelInfo );
            }

            return deviceTypes;
        }

        /// <summary>
        /// Разбирает данные о датчиках из Xml-файла
        /// с профилями терминалов.
        /// Внимание: фильтрует данные только для Основных и Дополнительных Ain'ов.
        /// </summary>
        /// <param name="fileName">Имя xml-файла с профилями</param>
        /// <returns>Информация о датчиках Основных и Дополнительных Ain'ов</returns>
        public static ProfileCollectionJumper ParseProfilesXml( string fileName )
        {
            // Handles a file holding many terminal profiles, keying each sensor by its own
            // profile's TerminalSerial rather than by one serial for the whole document.
            ProfileCollectionJumper deviceTypes = new ProfileCollectionJumper();

            XDocument doc = XDocument.Load( fileName );

            // Every DeviceProfile, found at any depth, must have TerminalSerial and Sensors
            // children.
            var q =
                from item in doc.Root.Descendants( "DeviceProfile" )
                    select new
                    {
                        TerminalSerial = item.Element( "TerminalSerial" ).Value,
                        Sensors = item.Element( "Sensors" )
                    };

            var innerQuery =
                from i in q
                from sensor in i.Sensors.Descendants( "SensorBase" )
                select new
                {
                    // Options and IsAdditional are optional here. A missing Options gives a null
                    // collection, which is filtered out below. A missing IsAdditional gives null,
                    // which Convert.ToBoolean turns into false, so that sensor counts as main.
                    Id = i.TerminalSerial,
                    AinCollection = sensor.Descendants( "Options" ).Any() ? 
                                                                        sensor.Element( "Options" ).Element( "AinCollection" ) 
                                                                        : null,

                    IsAdditional = sensor.Descendants( "IsAdditional" ).Any() ?
                                                                        sensor.Element( "IsAdditional" ).Value
                                                                        : null
                };

            // Grouping and then flattening keeps every sensor but makes sensors of the same
            // terminal consecutive, ordered by each terminal's first appearance. Sensors whose
            // AinCollection is null are dropped.
            var finalQuery =
                from item in innerQuery.GroupBy(i => i.Id)
                from i in item
                where i.AinCollection != null
                select new
                {
                    AinCollection = i.AinCollection,
                    isAdditional = i.IsAdditional,
                    DeviceId = i.Id
                };

            // Makes one Add per remaining sensor, keyed by its terminal serial, into the main or
            // the additional collection.
            foreach ( var item in finalQuery )
            {
                var innerQuery2 =
                    from ainChannelInfo in item.AinCollection.Elements( "AinChannelInfo" )
                    select new
                    {
                        ain = ainChannelInfo.Element( "Ain" ).Value,
                        ainChannel = ainChannelInfo.Element( "AinChannel" ).Value
                    };

                List<AinChannelInfo> ainCollection = new List<AinChannelInfo>();
                // As in the single-profile parser, the key stays string.Empty when the sensor's
                // AinCollection has no channel elements.
                string deviceId = string.Empty;
                foreach ( var innerItem in innerQuery2 )
                {
                    deviceId = item.DeviceId;
                    ainCollection.Add( new AinChannelInfo
                                        {
                                            Ain = System.Convert.ToBoolean( innerItem.ain ),
                                            AinChannel = int.Parse( innerItem.ainChannel )
                                        } );
                }

                if ( !System.Convert.ToBoolean( item.isAdditional ) )
                {
                    deviceTypes.MainAinCollection.Add(deviceId, ainCollection);
                }
                else
                {
                    deviceTypes.AdditionalAinCollection.Add(deviceId,ainCollection);
                }
            }

            return deviceTypes;
        }
    }


}
