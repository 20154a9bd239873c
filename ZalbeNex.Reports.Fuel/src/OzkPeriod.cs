/*
 * Holds a begin and end time; nothing checks their order.
 */
namespace ZalbeNex.Reports.Fuel
{
    using System;

    public class OzkPeriod
    {
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }
}
