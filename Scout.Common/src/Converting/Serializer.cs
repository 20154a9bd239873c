/*
 * Converts objects to and from XML text with XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;
using Scout.Common.Libraries.Utils;

namespace Scout.Common.Converting
{
    public static class Serializer
    {
        public static string XmlSerialize(object obj)
        {
            ScoutContract.RequiresNotNull(obj);
            // The serializer is built for the runtime type, so a derived instance is written with
            // its own members, and Deserialize must then be given that same type.
            var serializer = new XmlSerializer(obj.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                // Rewinds the stream so the reader starts at the beginning of what was just
                // written; StreamReader also skips a leading byte order mark if one is present.
                stream.Position = 0;

                using (var reader = new StreamReader(stream))
                {
                    return (reader.ReadToEnd());
                }
            }
        }

        public static T Deserialize<T>(string str)
        {
            ScoutContract.RequiresNotNull(str);
            using (TextReader reader = new StringReader(str))
            {
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
