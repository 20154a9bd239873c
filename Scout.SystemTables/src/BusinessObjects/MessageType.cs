/*
 * Byte-backed message kinds: None is zero, and the four notification kinds run from one to four.
 */
namespace Scout.SystemTables.BusinessObjects
{
    public enum MessageType : byte
    {
        None = 0,
        WayBillNotifiсation = 1,
        TaskNotifiсation = 2,
        WayBillFactPointNotifiсation = 3,
        WayBillControlAreaNotifiсation = 4
    }
}
