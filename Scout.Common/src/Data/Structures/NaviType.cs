/*
 * Names the satellite navigation system as a byte-sized value, numbered from zero.
 */
namespace Scout.Common.Data.Structures
{
    public enum NaviType : byte
    {
        Gps = 0,
        Glonass,
        Galileo,
        Reserv
    }
}
