/*
 * Sorts ProtocolCode values into two groups using fixed case lists; any code not listed gives
 * false.
 */
using Scout.Common.Protocols.Enums;

namespace Scout.Common.Protocols
{
    public static class Mt600ProtocolChecker
    {
        public static bool CheckProtocolIsScoutDataProtocol( ProtocolCode protocol )
        {
            switch( protocol )
            {
                case ProtocolCode.ScoutMT600:
                case ProtocolCode.ScoutNavigator:
                case ProtocolCode.ScoutNavigatorLite:
                case ProtocolCode.ScoutMt700:
                case ProtocolCode.ScoutMt700_285:
                    return true;;
            }

            // Any other code, including enum members added later, falls through to false.
            return false;
        }

        public static bool IsScoutProtocol( ProtocolCode protocol )
        {
            switch( protocol )
            {
                // The same five codes plus ScoutMT500, ScoutMT501 and ScoutMT510, so a true from
                // CheckProtocolIsScoutDataProtocol always means a true here too.
                case ProtocolCode.ScoutMT500:
                case ProtocolCode.ScoutMT501:
                case ProtocolCode.ScoutMT600:
                case ProtocolCode.ScoutMT510:
                case ProtocolCode.ScoutNavigator:
                case ProtocolCode.ScoutNavigatorLite:
                case ProtocolCode.ScoutMt700:
                case ProtocolCode.ScoutMt700_285:
                    return true;
                    
            }
            return false;
        }

        
    }
}
