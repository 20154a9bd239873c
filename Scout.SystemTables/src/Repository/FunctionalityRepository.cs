/*
 * Reads and writes Functionality records through the entity set from RepositoryBase, turning each
 * stored Functionalities row into a Functionality with Mapper.Mapper.Map. Writing chooses between
 * Insert and Update, and the full list leaves out rows flagged IsDeleted.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Repository
{
    public class FunctionalityRepository : RepositoryBase<Functionality, Functionalities>
    {
        public FunctionalityRepository(SystemTablesEntities context) : base(context)
        {
        }

        public override void WriteObject(Functionality inseredObject, long userHash)
        {
            // An Id of 0 counts as never saved, so Insert runs without a lookup. A nonzero Id
            // still goes to Insert when no row carries its UniqueId.
            if (inseredObject.GetId() == 0 || GetObjectById(inseredObject.UniqueId) == null)
                Insert(inseredObject, userHash);
            else
                Update(inseredObject, userHash);
        }

        public override List<Functionality> GetAll()
        {
            var list = new List<Functionality>();
            // Soft-deleted rows stay in the table and are only filtered here. GetObjectById does
            // not filter them, so a deleted item can still be found by id.
            foreach (var item in ObjectSet.Where(x=> x.IsDeleted == false))
            {
                Functionality tmpFunc = Mapper.Mapper.Map(item);
                list.Add(tmpFunc);
            }
            return list;
        }


        public override Functionality GetObjectById(Guid id)
        {
            var functionality = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (functionality == null)
                return null;
            return Mapper.Mapper.Map(functionality);
        }

        protected override Functionalities GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }


    }
}
