/*
 * Reads and records change-history entries, each holding a table, an object id, a change type, a
 * date and the hash of the user who made the change. InsertHistory builds an entity from the
 * context, takes its change type from a cache filled on first use and its table by name, then
 * saves at once. The read methods map stored rows to BusinessObjects.History. The two change
 * queries split entries after a given date into the caller's own and everyone else's, each capped
 * per call. WriteObject refuses to write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Repository
{
    public class HistoryRepository : RepositoryBase<BusinessObjects.History, History>
    {
        /// <summary>
        /// The most entries that one call of GetNotUserChanges or GetUserChanges returns.
        /// </summary>
        public const int MaxHistoryQuantityPerSession = 200;

        private Dictionary<byte, HistoryChangeTypes> _historyChangeTypeses;

        public HistoryRepository(SystemTablesEntities context) : base(context)
        {
        }

        /// <summary>
        /// Filled on first read from Context.HistoryChangeTypes, keyed by Id, and then kept for the
        /// life of this repository, so rows added later are not seen. A duplicate Id would make Add
        /// throw.
        /// </summary>
        public Dictionary<byte,HistoryChangeTypes> HistoryChangeTypeses
        {
            get
            {
                if (_historyChangeTypeses == null)
                {
                    _historyChangeTypeses = new Dictionary<byte, HistoryChangeTypes>();
                    foreach (HistoryChangeTypes historyChangeTypese in Context.HistoryChangeTypes)
                    {
                        _historyChangeTypeses.Add(historyChangeTypese.Id, historyChangeTypese);
                    }
                }
                return _historyChangeTypeses;
            }
        }

        public List<BusinessObjects.History> GetNotUserChanges(DateTime lastHistoryDate, long userHash)
        {
            List<BusinessObjects.History> historyList = new List<BusinessObjects.History>();
            // Counts down from the cap. Reaching zero after an add stops the loop, so at most 200
            // entries are mapped.
            var historyQuantity = MaxHistoryQuantityPerSession;
            // Entries are ordered by date, so when more than 200 match, the oldest 200 come back.
            foreach (var item in ObjectSet.Where(x => (x.Date > lastHistoryDate) && (x.UserHash != userHash)).OrderBy(x => x.Date))
            {
                historyList.Add(Mapper.Mapper.Map(item));
                historyQuantity--;
                if (historyQuantity == 0)
                    break;
            }    
            return historyList;
        }

        public List<BusinessObjects.History> GetUserChanges(DateTime lastHistoryDate, long userHash)
        {
            List<BusinessObjects.History> historyList = new List<BusinessObjects.History>();
            var historyQuantity = MaxHistoryQuantityPerSession;
            // Works like GetNotUserChanges but keeps only the caller's own entries, oldest first,
            // under the same cap.
            foreach (var item in ObjectSet.Where(x => (x.Date > lastHistoryDate) && (x.UserHash == userHash)).OrderBy(x => x.Date))
            {
                historyList.Add(Mapper.Mapper.Map(item));
                historyQuantity--;
                if (historyQuantity == 0)
                    break;
            }
            return historyList;
        }

        public DateTime GetMaxChangesDate()
        {
            // An empty table yields DateTime.MinValue instead of calling Max, which has no row to
            // produce a DateTime from.
            if (ObjectSet.FirstOrDefault() == null)
                return DateTime.MinValue;
            return ObjectSet.Max(x => x.Date);
        }

        public List<BusinessObjects.History> GetHistory(Predicate<BusinessObjects.History> p)
        {
            var result = new List<BusinessObjects.History>();
            // The predicate runs in memory on mapped objects, so every row is loaded and mapped
            // before any filtering.
            foreach (History item in ObjectSet)
            {
                var tmpHistory = Mapper.Mapper.Map(item);
                if (p.Invoke(tmpHistory))
                result.Add(tmpHistory);
            }
            return result;
        }

        public void InsertHistory(SystemTables.BusinessObjects.Table table, HistoryChangeType changeType, Guid objectId, string changeLog, long userHash)
        {
            var changeClientId = 0;
            // The enum's byte value is the key into HistoryChangeTypeses. A value with no matching
            // row makes the indexer throw KeyNotFoundException.
            var ch = (byte)changeType;
            var history = Context.History.CreateObject();
            history.ChangeClientId = changeClientId;
            history.ChangeLog = changeLog;
            history.Date = DateTime.Now;
            history.ObjectId = objectId;
            history.HistoryChangeTypes = HistoryChangeTypeses[ch];
            // The table is found by matching the enum member's name against Tables.Name.
            var tableName = table.ToString();
            history.Tables = Context.Tables.FirstOrDefault(x => x.Name == tableName);
            history.TableId = history.Tables.Id; 
            history.UserHash = userHash;
            Context.History.AddObject(history);
            // Saved at once, so each call writes its row and also flushes any other changes
            // pending in the shared context.
            Context.SaveChanges();
            Context.AcceptAllChanges();
        }

        public override List<BusinessObjects.History> GetAll()
        {
            List<BusinessObjects.History> historyList = new List<BusinessObjects.History>();
            foreach (History item in ObjectSet)
            {
                var dd = Mapper.Mapper.Map(item);
                historyList.Add(dd);
            }
            return historyList;
        }

        public override BusinessObjects.History GetObjectById(Guid id)
        {
            var history = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (history == null)
                return null;
            return Mapper.Mapper.Map(history);
        }

        public override void WriteObject(BusinessObjects.History inseredObject, long userHash)
        {
            // History rows are only written through InsertHistory.
            throw new NotSupportedException();
        }

        protected override History GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
