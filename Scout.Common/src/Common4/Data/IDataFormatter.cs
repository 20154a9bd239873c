/*
 * Declares the two operations a formatter offers: parsing raw bytes into requested channels, and
 * producing bytes.
 */
using Scout.Common.Common4.Channels;

namespace Scout.Common.Common4.Data
{
    public interface IDataFormatter
    {
        Channel[] Parse(ChannelDescriptor[] deviceConfig, ChannelDescriptor[] descriptions, byte[] data);
        byte[] Data();

    }
}
