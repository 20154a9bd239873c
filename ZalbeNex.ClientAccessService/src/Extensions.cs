/*
 * Maps Scout service data contracts to local ZalbeNex entities and back. Device profiles are
 * rebuilt from XML text, which may first be GZip-decompressed. Notes are copied field by field,
 * with timestamps shifted between local time and UTC.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Scout.Common.Libraries.Converting;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.Extensions;
using ScoutServer.Core.Entities.Directory;
using ScoutServer.Core.Entities.Entity;
namespace ZalbeNex.ClientAccessService
{
    public static class Extensions
    {
        #region DeviceProfile

        /// <summary>
        /// Returns null both when there is no compressed payload and when decompression or XML
        /// parsing throws, since the empty catch swallows every exception.
        /// </summary>
        public static DeviceProfile ToDeviceProfile(this Scout.Common.Data.DeviceProfile dto)
        {
            try
            {
                if (dto.DeviceProfileCompressed != null)
                {
                    var profileStr = GZip.Decompress(dto.DeviceProfileCompressed);

                    var reader = new StringReader(profileStr);
                    var serializer = new XmlSerializer(typeof (DeviceProfile));
                    var deserializeDeviceProfile = (DeviceProfile) serializer.Deserialize(reader);

                    return deserializeDeviceProfile;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Unlike the DTO overload, invalid XML surfaces here as an exception from XmlSerializer.
        /// </summary>
        public static DeviceProfile ToDeviceProfile(this string profileString)
        {
            var reader = new StringReader(profileString);
            var serializer = new XmlSerializer(typeof(DeviceProfile));
            return (DeviceProfile) serializer.Deserialize(reader);
        }

        #endregion

        #region Note

        /// <summary>
        /// ToUniversalTime treats an Unspecified kind as local, so 14:00 on a UTC+2 machine becomes
        /// 12:00 UTC. The unit carries only the terminal id and serial.
        /// </summary>
        public static Note ToNote(this Scout.Common.Data.Note note)
        {
            return new Note
            {
                DateTimeUTC = note.DateTime.ToUniversalTime(),
                DispatcherName = note.DispatcherName,
                LongNote = note.LongNote,
                ShortNote = note.ShortNote,
                Unit = new Unit
                {
                    UnitId = note.TerminalId,
                    Terminal = new Terminal
                    {
                        SerialId = note.TerminalSerial
                    }
                }
            };
        }

        /// <summary>
        /// The serial comes from the argument, not the note's unit, and ToLocalTime reverses
        /// ToNote's shift in the same time zone.
        /// </summary>
        public static Scout.Common.Data.Note ToScout3ServiceDto(this Note note, string terminalSerial)
        {
            return new Scout.Common.Data.Note
            {
                DateTime = note.DateTimeUTC.ToLocalTime(),
                DispatcherName = note.DispatcherName,
                LongNote = note.LongNote,
                ShortNote = note.ShortNote,
                TerminalSerial = terminalSerial
            };
        }

        #endregion

        public static DeviceProfile ToDeviceProfile(this UnitProfile profile)
        {
            // The unit profile's id replaces any id parsed from the XML.
            var deviceProfile = profile.XmlString.ToDeviceProfile();
            deviceProfile.Id = profile.ProfileId;
            return deviceProfile;
        }
    }
}
