/*
 * Groups zone-visit records under a single date, with both held in settable properties.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Data.MapZones
{
    public class DateGroup
    {
        public DateTime Date {get; set;}
        public List<ZoneData> ZoneDataList { get; set; }
        public void Add()
        {
            
        }
    }
}
