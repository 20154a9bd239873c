/*
 * Maps a channel number to a byte port index for this device variant, overriding the MT600
 * formatter; channels outside class 8, or not matched by group and sub-channel, yield 16.
 */
namespace Scout.Common.Protocols.ExtraDataFormatters.ScoutMt700_285
{
    public class ExtraDataFormatter : ScoutMt600.ExtraDataFormatter
    {
        public override byte PortMapping(ushort channelNumber)
        {
            byte clas = (byte)((channelNumber >> 12) & 0x000F);
            // Bits are split as in the MT700 mapping: clas is the top nibble, grp is bits 4 to 11
            // and orig is the low nibble.
            byte grp = (byte)(channelNumber >> 4);
            byte orig = (byte)(channelNumber & 0x000F);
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
                    // Groups 8, 9 and 10 each expand to two ports by orig 0 or 1, giving ports 8
                    // to 13; 0x80A1 has grp 10 and orig 1, so it maps to 13.
                    case 8:
                                switch (orig)
                                {
                                    case 0:
                                        return 8;
                                    case 1:
                                        return 9;
                                    default:
                                        return 16;
                                }
                    case 9:
                                switch (orig)
                                {
                                    case 0:
                                        return 10;
                                    case 1:
                                        return 11;
                                    default:
                                        return 16;
                                }
                    case 10:
                                switch (orig)
                                {
                                    case 0:
                                        return 12;
                                    case 1:
                                        return 13;
                                    default:
                                        return 16;
                                }
                    // Ports 13, 14 and 15 can each be reached two ways: group 16 and 0x80A1 both
                    // give 13, group 13 and 0x80F0 both give 14, and group 14 and 0x80F1 both give
                    // 15.
                    case 13:
                                 return 14;
                    case 14:
                        return 15;
                    case 16:
                        return 13;
                    case 15:
                        switch (orig)
                                {
                                    case 0:
                                        return 14;
                                    case 1:
                                        return 15;
                                }
                        // Group 15 with orig above 1 breaks out of the switch and reaches the
                        // final return of 16.
                        break;
                    case 17:
                                 return 17;
                    default:
                        return 16;
                }
            }
            return 16;
        }
    }
}
