/*
 * Chooses the extra-data formatter for a device protocol. GetFormatter maps each listed
 * ProtocolCode to a new formatter of one of several kinds. IsNecessaryApplyChanges marks Quectel
 * as the one protocol whose changes need applying.
 */
using Scout.Common.Protocols.Enums;
using Scout.Common.Protocols.ExtraDataFormatters.Galileo;
using Scout.Common.Protocols.ExtraDataFormatters.ScoutMt510;
using Scout.Common.Protocols.ExtraDataFormatters.ScoutMt600;
using Scout.Common.Protocols.ExtraDataFormatters.ScoutMt700;
using Scout.Common.Protocols.ExtraDataFormatters.ScoutMt700_285;
using Scout.Common.Protocols.ExtraDataFormatters.SkyWave;
using Scout.Common.Protocols.ExtraDataFormatters.Teltonika;
using Universal = Scout.Common.Protocols.ExtraDataFormatters.Universal;

namespace Scout.Common.Protocols.ExtraDataFormatters
{   
    public static class FormatterProvider
    {
        /// <summary>
        /// A new instance is built on each call, so two callers of this method never share one
        /// formatter's buffered state.
        /// </summary>
        public static IExtraDataFormatter GetFormatter(ProtocolCode protocolCode)
        {
            switch (protocolCode)
            {
                case ProtocolCode.SkyWave:
                    return new SkyWave.ExtraDataFormatter();
                // Twelve protocols fall through to this one shared return, so they all parse and
                // format extra data the same way.
                case ProtocolCode.Autograph:
                case ProtocolCode.ScoutMT510:
                case ProtocolCode.AutographWiFi:
                case ProtocolCode.Autograph2:
                case ProtocolCode.Hiton:
                case ProtocolCode.Granit7:
                case ProtocolCode.Granit4:
                case ProtocolCode.ScoutRxExtended:
                case ProtocolCode.Asc:
                case ProtocolCode.M2M:
                case ProtocolCode.Kasby:
                case ProtocolCode.TaxoRus:
                    return new ScoutMt510.ExtraDataFormatter();
                // Protocols in this group, Unknown among them, get NoneFormatter, which formats to
                // an empty string and parses to an empty list.
                case ProtocolCode.ScoutMT500:
                case ProtocolCode.ScoutMT501:
                case ProtocolCode.Voyager:
                case ProtocolCode.Unknown:
                case ProtocolCode.Omega:
                case ProtocolCode.ScoutRx:
                case ProtocolCode.Voyager2:
                case ProtocolCode.Tr102:
                case ProtocolCode.LineGuard:
                case ProtocolCode.Gelix:
                case ProtocolCode.IgevskTM4:
                case ProtocolCode.TeltonikaGH1201:
                case ProtocolCode.NaviTechUTP4:
                case ProtocolCode.Portman:
                case ProtocolCode.Fort300:
                case ProtocolCode.FalcomStepp2:
                case ProtocolCode.TitanT10:
                case ProtocolCode.ScoutMt600Test:
                case ProtocolCode.TeltonikaGh3000:
                case ProtocolCode.Azimut:
                case ProtocolCode.Aplicom:
                case ProtocolCode.ArkanMt5:
                case ProtocolCode.Tr203:
                case ProtocolCode.NovacomGns:
                case ProtocolCode.Meitrack:
                case ProtocolCode.Autoscan:
                    return new NoneFormatter(); 
                // Both navigator variants decode with the Mt600 rules, including its port
                // remapping.
                case ProtocolCode.ScoutMT600:
                case ProtocolCode.ScoutNavigator:
                case ProtocolCode.ScoutNavigatorLite:
                    return new ScoutMt600.ExtraDataFormatter();
                case ProtocolCode.ScoutMt700:
                    return new ScoutMt700.ExtraDataFormatter();
                case ProtocolCode.ScoutMt700_285:
                    return new ScoutMt700_285.ExtraDataFormatter();
                // This group, Egts included, shares the Teltonika formatter.
                case ProtocolCode.TeltonikaFM4XXX:
                case ProtocolCode.IgevskST270:
                case ProtocolCode.Ruptela:
                case ProtocolCode.Skipper:
                case ProtocolCode.ReportSystems:
                case ProtocolCode.STATT:
                case ProtocolCode.Genlock31E:
                case ProtocolCode.Asc6:
                case ProtocolCode.Mercury:
                case ProtocolCode.AvtofonM:
                case ProtocolCode.Egts:
                case ProtocolCode.SpaceteamStabliner:
                    return new Teltonika.ExtraDataFormatter();
                case ProtocolCode.Galileo:
                case ProtocolCode.OmnicomFas:
                    return new Galileo.ExtraDataFormatter();
                // Quectel is the only protocol using the Universal formatter and the only one for
                // which IsNecessaryApplyChanges returns true.
                case ProtocolCode.Quectel:
                    return new Universal.ExtraDataFormatter();
            }
            // Any ProtocolCode value not listed above, such as a number cast to the enum, throws
            // ArgumentOutOfRangeException naming protocolCode.
            throw new System.ArgumentOutOfRangeException("protocolCode");
        }

        /// <summary>
        /// Returns true only for Quectel; every other code, whether or not GetFormatter lists it,
        /// gives false without throwing.
        /// </summary>
        public static bool IsNecessaryApplyChanges(ProtocolCode protocolCode)
        {
            switch (protocolCode)
            {
                case ProtocolCode.Quectel:
                    return true;
            }
            return false;
        }
    }
}
