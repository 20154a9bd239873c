/*
 * Galileo data reuses the Teltonika formatter's encoding and channel mapping unchanged.
 */
using Scout.Common.Protocols.ExtraDataFormatters.Teltonika;

namespace Scout.Common.Protocols.ExtraDataFormatters.Galileo
{
    public class ExtraDataFormatter : Teltonika.ExtraDataFormatter
    {
    }
}
