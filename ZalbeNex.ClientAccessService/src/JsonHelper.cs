/*
 * Converts objects to and from JSON text with DataContractJsonSerializer, using the runtime type
 * of the value rather than T as the contract type.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace ZalbeNex.ClientAccessService
{
    class JsonHelper
    {
        public static string Serialize<T>(T obj)
        {
            var ser = new DataContractJsonSerializer(obj.GetType());
            var stream = new MemoryStream();
            ser.WriteObject(stream, obj);
            var bytes = stream.ToArray();
            string jsonString = Encoding.UTF8.GetString(bytes);

            return jsonString;
        }

        /// <summary>
        /// Null or empty input yields default(T) without touching the serializer. Otherwise T needs
        /// a public parameterless constructor, because a throwaway instance supplies the contract
        /// type.
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            if (String.IsNullOrEmpty(json))
                return default(T);

            var obj = Activator.CreateInstance<T>();
            var ms = new MemoryStream(Encoding.Unicode.GetBytes(json));
            var serializer = new DataContractJsonSerializer(obj.GetType());
            obj = (T) serializer.ReadObject(ms);
            ms.Close();
            return obj;
        }
    }
}
