/*
 * Reads and writes geo points through the base repository's object set, and list queries hide rows
 * flagged IsDeleted. Each entity becomes a business object through Mapper.Map. Writes decide for
 * each point whether to insert or update by looking up its UniqueId, then pass the two groups to
 * the base Insert and Update, which also write History rows. GeoZoneRepository calls
 * GetGeoPointByGeoZoneId to fill each zone's points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Scout.SystemTables.Repository
{
    public class GeoPointRepository : RepositoryBase<BusinessObjects.GeoPoint, GeoPoints>
    {
        public GeoPointRepository(SystemTablesEntities context) : base(context) { }

        public override List<BusinessObjects.GeoPoint> GetAll()
        {
            var boList = new List<BusinessObjects.GeoPoint>();

            foreach (var daoGeoPoint in ObjectSet.Where(x => x.IsDeleted == false))
            {
                boList.Add(this.MapGeoPoint(daoGeoPoint));
            }
            
            return boList;
        }

        public List<BusinessObjects.GeoPoint> GetGeoPointByGeoZoneId(Guid geoZoneId)
        {
            var boList = new List<BusinessObjects.GeoPoint>();

            // The result is unordered; GeoZoneRepository sorts it by Position itself.
            foreach (var daoGeoPoint in ObjectSet.Where(x=>x.IsDeleted == false && x.GeoZoneId == geoZoneId))
            {
                boList.Add(this.MapGeoPoint(daoGeoPoint));
            }

            return boList;
        }


        public override void WriteObject(BusinessObjects.GeoPoint geoPoint, long userHash)
        {
            // Single writes go through the batch path, so the insert-or-update choice is made in
            // one place.
            WriteObjects(new List<BusinessObjects.GeoPoint> {geoPoint},userHash);
        }

        public override void WriteObjects(List<BusinessObjects.GeoPoint> geoPoints, long userHash)
        {
            var insertList = new List<BusinessObjects.GeoPoint>();
            var updateList = new List<BusinessObjects.GeoPoint>();
            
            foreach (var geoPoint in geoPoints)
            {
                // The lookup does not filter IsDeleted, so a point whose id matches a soft-deleted
                // row goes to Update instead of being inserted again. One query runs per point.
                var existsGeoPoint = ObjectSet.FirstOrDefault(x => x.UniqueId == geoPoint.UniqueId);
                if (existsGeoPoint == null)
                    insertList.Add(geoPoint);
                else
                    updateList.Add(geoPoint);
            }
            
            // Inserts are saved and committed before updates, and an empty group skips its base
            // call entirely.
            if (insertList.Count > 0)
                this.Insert(insertList,userHash);
            if (updateList.Count > 0)
                this.Update(updateList,userHash);
        }

        public override BusinessObjects.GeoPoint GetObjectById(Guid id)
        {
            // Unlike GetAll, this lookup also returns soft-deleted points.
            var daoGeoPoint = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (daoGeoPoint == null) return null;
            var boGeoPoint = this.MapGeoPoint(daoGeoPoint);
            
            return boGeoPoint;
        }

        private BusinessObjects.GeoPoint MapGeoPoint(GeoPoints daoGeoPoint)
        {
            return Mapper.Mapper.Map(daoGeoPoint);
        }

        protected override GeoPoints GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // SingleOrDefault throws if two rows share the UniqueId. The context argument is not
            // used; the query runs on this repository's object set.
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
