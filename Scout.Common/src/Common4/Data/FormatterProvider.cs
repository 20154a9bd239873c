using Scout.Common.Protocols.Enums;

namespace Scout.Common.Common4.Data
{
    /// <summary>
    /// Returns a new DataFormatter for every protocol code, since the argument is not inspected.
    /// </summary>
    public static class FormatterProvider
    {
        public static IDataFormatter GetFormatter(ProtocolCode protocolCode)
        {
            return new DataFormatter();
        }
    }
}
