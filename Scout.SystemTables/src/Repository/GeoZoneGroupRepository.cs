/*
 * Reads and writes geo zone groups. Every mapped group is given its non-deleted zones, and through
 * GeoZoneRepository each zone gets its ordered points, all read on the same context. Writes call
 * Insert or Update on the base class, depending on whether a row with the object's UniqueId
 * exists, deleted or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Scout.SystemTables.Repository
{
    public class GeoZoneGroupRepository : RepositoryBase<BusinessObjects.GeoZoneGroup, GeoZoneGroups>
    {
        public GeoZoneGroupRepository(SystemTablesEntities context) : base(context) { }

        public override List<BusinessObjects.GeoZoneGroup> GetAll()
        {
            var boList = new List<BusinessObjects.GeoZoneGroup>();

            foreach (var daoGeoZoneGroup in ObjectSet.Where(x => x.IsDeleted == false))
            {
                boList.Add(this.MapGeoZoneGroup(daoGeoZoneGroup));
            }

            return boList;
        }

        public override void WriteObject(BusinessObjects.GeoZoneGroup geoZoneGroup, long userHash)
        {
            var existsGeoZoneGroup = ObjectSet.FirstOrDefault(x => x.UniqueId == geoZoneGroup.UniqueId);
            if (existsGeoZoneGroup == null)
                this.Insert(geoZoneGroup, userHash);
            else
                this.Update(geoZoneGroup, userHash);
        }

        public override BusinessObjects.GeoZoneGroup GetObjectById(Guid id)
        {
            // Soft-deleted groups are returned here as well.
            var daoGeoZoneGroup = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (daoGeoZoneGroup == null) return null;
            var boGeoZoneGroup = this.MapGeoZoneGroup(daoGeoZoneGroup);

            return boGeoZoneGroup;
        }

        private BusinessObjects.GeoZoneGroup MapGeoZoneGroup(GeoZoneGroups daoGeoZoneGroup)
        {
            var boGeoZoneGroup = Mapper.Mapper.Map(daoGeoZoneGroup);
            // A new GeoZoneRepository is built for each group on the shared context, so loading
            // costs one query per group and one per zone. For example, 3 groups with 4 zones each
            // cost 1 + 3 + 12 queries in GetAll.
            boGeoZoneGroup.GeoZones = new GeoZoneRepository(this.Context).GetGeoZoneListByGeoZoneGroup(boGeoZoneGroup.UniqueId);

            return boGeoZoneGroup;
        }

        protected override GeoZoneGroups GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
