/*
 * Static helpers built on XmlSerializer for the given type: they write an object to an XML file,
 * render it to a string, and read it back from a file.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class Serializer
    {
        /// <summary>
        /// Метод для сериализации в XML
        /// </summary>
        public static void Serialize<T>(string filename, T data)
        {
            TextWriter textWriter = null;
            try
            {
                // Creates or overwrites the file. The finally block closes it even when
                // serialization throws, and the exception still propagates.
                textWriter = new StreamWriter(filename);
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(textWriter, data);
            }
            finally
            {
                if (textWriter != null)
                    textWriter.Close();
            }
        }

        public static string SerializeToString<T>(T data)
        {
            using (var ms = new MemoryStream())
            {
                var textWriter = new StreamWriter(ms);
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(textWriter, data);

                var encoding = Encoding.UTF8;
                // The memory stream's bytes are decoded as UTF-8 to form the returned string.
                return encoding.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// Метод для десереализации из XML
        /// </summary>
        public static T Deserialize<T>(string filename)
        {
            TextReader textReader = null;
            T data = default(T);
            try
            {
                // Any error opening or parsing the file propagates after the reader is closed, so
                // the default value is not returned in that case.
                textReader = new StreamReader(filename);
                var deserializer = new XmlSerializer(typeof(T));
                data = (T)deserializer.Deserialize(textReader);
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }
            return data;
        }
    }
}
