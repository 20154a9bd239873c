/*
 * Names the stored tables. Unknown is zero, so a default Table is Unknown, and TableExtension maps
 * names and types onto these values.
 */
namespace Scout.SystemTables.BusinessObjects
{
    public enum Table
    {
        Unknown,
        DbVersion,
        Drivers,
        Functionalities,
        Messages,
        Tasks,
        TaskCheckPoints,
        TaskControlAreas,
        Vehicles,
        WayBills,
        WayBillFactPoints,
        GeoZones,
        GeoZoneGroups,
        WayBillTasks,
        GeoPoints
    }
}
