/*
 * Serializes a DeviceProfile to XML text by writing it into a memory stream and decoding the bytes
 * with Encoding.Default, the same encoding the writer used, so the bytes and decoding agree.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles;

namespace ZalbeNex.Data.Extensions
{
    public static class DeviceProfileExtensions
    {
        public static string ToXmlString(this DeviceProfile profile)
        {
            var mem = new MemoryStream();
            var ser = new XmlSerializer(typeof(DeviceProfile));
            var xtw = new XmlTextWriter(mem, Encoding.Default);
            ser.Serialize(xtw, profile);
            return Encoding.Default.GetString(mem.ToArray());
        }
    }
}
