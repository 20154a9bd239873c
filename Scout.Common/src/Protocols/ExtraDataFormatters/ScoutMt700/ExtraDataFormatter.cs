/*
 * Maps an MT700 channel number to a byte port index, overriding the MT600 formatter; only channels
 * whose top four bits equal 8 can map to a port, and every unmatched channel yields 16.
 */
namespace Scout.Common.Protocols.ExtraDataFormatters.ScoutMt700
{
    public class ExtraDataFormatter : ScoutMt600.ExtraDataFormatter
    {
        public override byte PortMapping(ushort channelNumber)
        {
            var clas = (byte)( (channelNumber >> 12) & 0x000F);
            // After the byte cast grp keeps bits 4 to 11, and orig is the low four bits; 0x8081
            // gives clas 8, grp 8 and orig 1, so port 9, while 0x8050 gives grp 5 and port 5.
            var grp = (byte)(channelNumber >> 4);
            var orig = (byte)(channelNumber & 0x000F);
            if (clas == 8)
            {
                switch (grp)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        return grp;
                    case 8:
                        switch (orig)
                        {
                            case 0:
                                return 8;
                            case 1:
                                return 9;
                            case 2:
                                return 10;
                            default:
                                return 16;
                        }
                    // Groups 11 and 13 share port 14.
                    case 14:
                        return 13;
                    case 11:
                    case 13:
                        return 14;
                    case 12:
                        return 15;
                    case 17:
                        return 17;
                    default:
                        return 16;
                }
            }
            else
            {
                return 16;
            }
        }
    }
}
