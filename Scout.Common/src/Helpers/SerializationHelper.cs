using System;
using System.IO;
using System.Xml.Serialization;

namespace Scout.Common.Helpers
{
    /// <summary>
    /// Saves, loads and clones objects through XML serialization of their public members.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Null when the file does not exist or holds no readable T.
        /// </summary>
        public static T LoadFromFile<T>(string fileName) where T : class
        {
            if (!File.Exists(fileName)) return null;
            try
            {
                using (var stream = File.OpenRead(fileName))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public static void SaveToFile<T>(string fileName, T obj)
        {
            using (var stream = File.Create(fileName))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
            }
        }

        /// <summary>
        /// A new T with the serialized members of obj.
        /// </summary>
        public static T CreateClone<T>(T obj)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
