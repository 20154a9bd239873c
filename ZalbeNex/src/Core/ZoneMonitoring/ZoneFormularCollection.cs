using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.Core.ZoneMonitoring
{
    /// <summary>
    /// Untyped CollectionBase list of zone formulars. Duplicates are allowed because Add does no
    /// check.
    /// </summary>
    public class ZoneFormularCollection : CollectionBase
    {
        public void Add(ZoneFormular item)
        {
            InnerList.Add(item);
        }

        public ZoneFormular this[int index]
        {
            get
            {
                return (ZoneFormular)InnerList[index];
            }
            set
            {
                InnerList[index] = value;
            }
        }

        /// <summary>
        /// Compares by the zone's Id and not by reference, so a new formular for an already listed zone
        /// still counts as present. It throws if either MapZone is null.
        /// </summary>
        public bool Containts(ZoneFormular zone)
        {
            foreach (var item in InnerList)
            {
                if (zone.MapZone.Id == ((ZoneFormular)item).MapZone.Id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Appends as given. No duplicate or null filtering happens here.
        /// </summary>
        public void AddRange(List<ZoneFormular> newZones)
        {
            InnerList.AddRange(newZones);
        }

        public void AddRange(ZoneFormularCollection newZones)
        {
            InnerList.AddRange(newZones.InnerList);
        }
    }
}
