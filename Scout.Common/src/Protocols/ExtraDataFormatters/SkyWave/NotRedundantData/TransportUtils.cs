/*
 * Maps Transport values to nullable short codes and back.
 */
using System;

namespace Scout.Common.Protocols.ExtraDataFormatters.SkyWave.NotRedundantData
{
    public static class TransportUtils
    {
        public static int ToInt( Transport value )
        {
            // None and VersaAny have no code, so they become 0 here.
            return ToShort( value ) ?? 0;
        }

        public static short? ToShort( Transport value )
        {
            switch( value )
            {
                case Transport.LocalGprs:
                case Transport.ConecteGprs:
                    return -1;
                case Transport.None:
                    return null;
                case Transport.VersaAny:
                    return null;
                case Transport.VersaSat:
                    return 1;
                case Transport.VersaGprs:
                    return 2;
                default:
                    // Any Transport value outside the listed cases throws.
                    throw new ArgumentOutOfRangeException( "value" );
            }
        }

        public static Transport TransportDbToScout( short? value )
        {
            // This is not an exact inverse of ToShort: -1 always gives LocalGprs, so ConecteGprs
            // comes back as LocalGprs. Null or any code other than -1, 1 and 2 gives VersaAny, so
            // None comes back as VersaAny.
            Transport result = Transport.VersaAny;

            if( value == -1 )
            {
                result = Transport.LocalGprs;
            }
            else if( value == 1 )
            {
                result = Transport.VersaSat;
            }
            else if( value == 2 )
            {
                result = Transport.VersaGprs;
            }
            return result;
        }
    }
}
