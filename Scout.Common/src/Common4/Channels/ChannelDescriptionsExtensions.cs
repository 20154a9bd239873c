/*
 * Packs an array of channel descriptors into 4 bytes each: the port low byte, port high byte, type
 * low byte and type high byte. For example, port 0x0102 with type 5 gives 02 01 05 00.
 */
namespace Scout.Common.Common4.Channels
{
    public static class ChannelDescriptionsExtensions
    {
        public static byte[] ToBytes(this ChannelDescriptor[] descriptors)
        {
            var array = new byte[4*descriptors.Length];
            for(int i=0;i<descriptors.Length;i++)
            {
                var position = i * 4;
                array[position] = (byte)(descriptors[i].Port & 0xff);
                array[position+1] = (byte)((descriptors[i].Port >> 8) & 0xff);
                array[position+2] = (byte)((ushort)descriptors[i].Type & 0xff);
                array[position+3] = (byte)(((ushort)descriptors[i].Type >> 8) & 0xff);
            }
            return array;
        }
    }
}
