/*
 * Reads and writes geo zones. Each mapped zone gets the non-deleted points whose GeoZoneId equals
 * its UniqueId, sorted by Position, through a GeoPointRepository on the same context. List reads
 * skip zones flagged IsDeleted, while GetObjectById does not. Writes sort objects into inserts and
 * updates by whether a row with the same UniqueId exists, then call the base Insert and Update, so
 * history is written for each. GeoZoneGroupRepository uses GetGeoZoneListByGeoZoneGroup to fill
 * its groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Scout.SystemTables.Repository
{
    public class GeoZoneRepository : RepositoryBase<BusinessObjects.GeoZone, GeoZones>
    {
        public GeoZoneRepository(SystemTablesEntities context) : base(context) { }
        
        public override List<BusinessObjects.GeoZone> GetAll()
        {
            var boList = new List<BusinessObjects.GeoZone>();

            foreach (var daoGeoZone in ObjectSet.Where(x => x.IsDeleted == false))
            {
                boList.Add(this.MapGeoZone(daoGeoZone));
            }

            return boList;
        }

        public List<BusinessObjects.GeoZone> GetGeoZoneListByGeoZoneGroup(Guid geoZoneGroupId)
        {
            var boList = new List<BusinessObjects.GeoZone>();

            // Matches on IdZoneGroup against the group's UniqueId passed in by
            // GeoZoneGroupRepository.
            foreach (var daoGeoZone in ObjectSet.Where(x=>x.IsDeleted == false && x.IdZoneGroup == geoZoneGroupId))
            {
                boList.Add(this.MapGeoZone(daoGeoZone));
            }

            return boList;
        }

        public override void WriteObject(BusinessObjects.GeoZone geoZone, long userHash)
        {
            // The existence check ignores IsDeleted, so writing a zone whose id belongs to a
            // soft-deleted row updates that row.
            var existsGeoZone = ObjectSet.FirstOrDefault(x => x.UniqueId == geoZone.UniqueId);
            if (existsGeoZone == null)
                this.Insert(geoZone, userHash);
            else
                this.Update(geoZone, userHash);
        }

        public override void WriteObjects(List<BusinessObjects.GeoZone> geoZones, long userHash)
        {
            var insertList = new List<BusinessObjects.GeoZone>();
            var updateList = new List<BusinessObjects.GeoZone>();

            foreach (var geoZone in geoZones)
            {
                var existsGeoZone = ObjectSet.FirstOrDefault(x => x.UniqueId == geoZone.UniqueId);
                if (existsGeoZone == null)
                    insertList.Add(geoZone);
                else
                    updateList.Add(geoZone);
            }

            // Inserts commit before updates, so if Update then throws, the inserted zones stay
            // saved.
            if (insertList.Count > 0)
                this.Insert(insertList, userHash);
            if (updateList.Count > 0)
                this.Update(updateList, userHash);
        }
        
        public override BusinessObjects.GeoZone GetObjectById(Guid id)
        {
            var daoGeoZone = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (daoGeoZone == null) return null;
            var boGeoZone = this.MapGeoZone(daoGeoZone);

            return boGeoZone;
        }

        private BusinessObjects.GeoZone MapGeoZone(GeoZones daoGeoZone)
        {
            var boGeoZone = Mapper.Mapper.Map(daoGeoZone);
            // Runs one extra query for each zone that is mapped.
            var points = new GeoPointRepository(this.Context).GetGeoPointByGeoZoneId(boGeoZone.UniqueId);
            // OrderBy is ascending and stable: points with Positions 2, 0, 1 come out as 0, 1, 2,
            // and ties keep their query order.
            boGeoZone.GeoPoints = points.OrderBy(x => x.Position).ToList();

            return boGeoZone;
        }


        protected override GeoZones GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // Throws on duplicate UniqueId rows. The query uses this repository's object set, not
            // the context argument.
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
