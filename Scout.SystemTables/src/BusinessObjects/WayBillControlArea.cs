/*
 * Pairs a task control area with an in-zone flag.
 */
using System.Xml.Serialization;

namespace Scout.SystemTables.BusinessObjects
{
    public class WayBillControlArea
    {
        public TaskControlArea ControArea { get; set; }

        public bool IsInZone { get; set; }
    }
}
