/*
 * Gives each typed repository a shared entity context plus insert, update and soft-delete logic,
 * and leaves reads and lookup by UniqueId to subclasses. Writes carry business objects onto
 * entities through MapperGeneric, save them, and record one History row per affected object with a
 * change type and table. Insert and Update commit the data in one connection transaction and then
 * write history in a second one, so a history failure leaves the data committed and is rethrown.
 * Remove saves through AddHistory's transaction and then saves again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Mapper;
using System.Data.Common;
using System.Data.Objects.DataClasses;
using NLog;

namespace Scout.SystemTables.Repository
{
    [Synchronization]
    public abstract class RepositoryBase<TBusinessObjectType, TDaoObjectType>
        where TBusinessObjectType : Scout.SystemTables.BusinessObjects.BusinessObject
        where TDaoObjectType : System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Holds one object set per repository, created from Context for TDaoObjectType in the
        /// constructor; subclasses query and attach through it.
        /// </summary>
        protected System.Data.Objects.ObjectSet<TDaoObjectType> ObjectSet;
        /// <summary>
        /// Shared with any child repositories a subclass builds, so all of them track entities and
        /// use the connection of one context.
        /// </summary>
        protected SystemTablesEntities Context;

        /// <summary>
        /// Only BeginTransaction sets this field; Insert, Update and AddHistory start their own
        /// transactions instead.
        /// </summary>
        private DbTransaction _transaction;

        public abstract void WriteObject(TBusinessObjectType inseredObject, long userHash);
        public abstract List<TBusinessObjectType> GetAll();
        public abstract TBusinessObjectType GetObjectById(Guid id);
        /// <summary>
        /// Update and Remove use this to find the stored entity they overwrite; null means no row
        /// exists.
        /// </summary>
        protected abstract TDaoObjectType GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId);

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        protected RepositoryBase(SystemTablesEntities context)
        {
            Context = context;
            ObjectSet = Context.CreateObjectSet<TDaoObjectType>();
        }

        /// <summary>
        /// Opens the connection if needed and starts a transaction on the first call. Later calls
        /// return the same transaction, because nothing in this class commits or clears the field.
        /// </summary>
        public DbTransaction BeginTransaction()
        {
            if (_transaction == null)
            {
                if (this.Context.Connection.State != ConnectionState.Open)
                    this.Context.Connection.Open();

                _transaction = this.Context.Connection.BeginTransaction();
            }

            return _transaction;
        } 

        protected Guid FirmGuid
        {
            get;
            private set;
        }

        /// <summary>
        /// Wraps the single object so it follows the batch path and gets its history row.
        /// </summary>
        public virtual void Insert(TBusinessObjectType inseredObject, long userHash)
        {
            Insert(new List<TBusinessObjectType>{inseredObject}, userHash);
        }

        /// <summary>
        /// Inserts every object in one transaction, then writes one history row per object in a
        /// second transaction. Any exception is logged and rethrown to the caller.
        /// </summary>
        public virtual void Insert(List<TBusinessObjectType> inseredObjects, long userHash)
        {
            try
            {
                // BeginTransaction on the connection needs it open; a connection that is already
                // open is reused.
                if (Context.Connection.State != ConnectionState.Open)
                    Context.Connection.Open();

                using (DbTransaction dbTransaction = Context.Connection.BeginTransaction())
                {
                    foreach (TBusinessObjectType inseredObject in inseredObjects)
                    {
                        TDaoObjectType daoObject = Context.CreateObject<TDaoObjectType>();
                        // Fills the new entity from the business object before it is attached to
                        // the set.
                        MapperGeneric<TBusinessObjectType, TDaoObjectType>.Map(daoObject, inseredObject);

                        ObjectSet.AddObject(daoObject);
                        // Copies the entity's id onto the caller's business object before saving.
                        inseredObject.SetId(daoObject.GetId());
                    }

                    // SaveChanges returns the count of written entries, so this branch runs
                    // whenever saving does not throw. A throw skips Commit, and the using block
                    // disposes of the transaction uncommitted.
                    if (Context.SaveChanges() >= 0)
                    {
                        dbTransaction.Commit();
                        //Адрес выполнения добавления
                        const int clientId = 0;
                        //команда
                        const byte changeTypeId = (byte)Enums.ChangeType.Insert;
                        // History is written only after the commit, inside AddHistory's own
                        // transaction.
                        AddHistory(inseredObjects, clientId, changeTypeId, userHash);
                    }
                }
            }
            catch (Exception ex)
            {
                // The log names the runtime type of the first object in the batch.
                string exMessage = string.Format("Insert {0}. Exception: {1}", inseredObjects[0].GetType(),
                                                 ex.Message);
                _logger.Error(exMessage);
                throw;
            }

        }

        /// <summary>
        /// Wraps a single object; Remove uses this form.
        /// </summary>
        private void AddHistory(TBusinessObjectType inseredObject, int clientId, byte changeTypeId, long userHash)
        {
            AddHistory(new List<TBusinessObjectType>{inseredObject}, clientId, changeTypeId, userHash);
        }

        /// <summary>
        /// Builds one History row per object from the client id, an empty change log, the local
        /// time, the object's UniqueId, the change type found by Id and the table found by name,
        /// then saves all rows in one transaction. An empty list still opens and commits a
        /// transaction with nothing added.
        /// </summary>
        private void AddHistory(List<TBusinessObjectType> inseredObjects, int clientId, byte changeTypeId, long userHash)
        {
            if (Context.Connection.State != ConnectionState.Open)
                Context.Connection.Open();

            using (DbTransaction dbTransaction = Context.Connection.BeginTransaction())
            {
                foreach (TBusinessObjectType inseredObject in inseredObjects)
                {
                    Scout.SystemTables.History daoHistory = this.Context.History.CreateObject();
                    daoHistory.ChangeClientId = clientId;
                    daoHistory.ChangeLog = string.Empty;
                    daoHistory.Date = DateTime.Now;
                    daoHistory.ObjectId = inseredObject.UniqueId;
                    daoHistory.HistoryChangeTypes = this.Context.HistoryChangeTypes.FirstOrDefault(x => x.Id == changeTypeId);

                    // The name is taken from the table value that TableExtension gives for the
                    // object's runtime type.
                    string tableName = TableExtension.GetTableByObjectType(inseredObject.GetType()).ToString();
                    daoHistory.Tables = Context.Tables.FirstOrDefault(x => x.Name == tableName);
                    // If no Tables row has that name, Tables is null and this line throws
                    // NullReferenceException, so every business type written here needs a matching
                    // row.
                    daoHistory.TableId = daoHistory.Tables.Id;
                    daoHistory.UserHash = userHash;
                                    
                    Context.History.AddObject(daoHistory);
                }

                // SaveChanges writes every pending change in the context, so entity changes still
                // pending, such as Remove's IsDeleted flag, are committed in this transaction too.
                if (Context.SaveChanges() >= 0)
                {
                    dbTransaction.Commit();
                }
            }
        }

        public virtual void Update(TBusinessObjectType updatedObject, long userHash)
        {
            Update(new List<TBusinessObjectType>{updatedObject}, userHash);
        }

        public virtual void Update(List<TBusinessObjectType> updatedObjects, long userHash)
        {

            try
            {
                if (Context.Connection.State != ConnectionState.Open)
                    Context.Connection.Open();

                // Filled during the loop and passed to AddHistory only after the commit.
                List<TBusinessObjectType> objectsForHistory = new List<TBusinessObjectType>();

                using (DbTransaction dbTransaction = Context.Connection.BeginTransaction())
                {
                    foreach (TBusinessObjectType updatedObject in updatedObjects)
                    {

                        var daoExistObject = this.GetDaoObjectByUniqueId(Context, updatedObject.UniqueId);

                        // A missing row ends the whole call. No SaveChanges or Commit runs, the
                        // transaction is disposed, and no history is written, even for earlier
                        // objects in the list whose values were already mapped onto tracked
                        // entities.
                        if (daoExistObject == null)
                        {
                            return;
                        }

                        // A separate business object built from the stored row holds the old
                        // state, and its hash is captured before the entity is overwritten by the
                        // next mapping.
                        TBusinessObjectType boSaved = MapperGeneric<TBusinessObjectType, TDaoObjectType>.Map(daoExistObject);

                        int savedHash = boSaved.GetHashCode();
                        int updatedHash = updatedObject.GetHashCode();
                        //история записывается только при изменении содержимого
                        MapperGeneric<TBusinessObjectType, TDaoObjectType>.Map(daoExistObject, updatedObject);
                        if (savedHash != updatedHash)
                        {
                            objectsForHistory.Add(updatedObject);
                        }

                        ObjectSet.ApplyCurrentValues(daoExistObject);
                    }

                    if (Context.SaveChanges() >= 0)
                    {
                        dbTransaction.Commit();
                        //Адрес выполнения добавления
                        const int clientId = 0;
                        //команда
                        const byte changeTypeId = (byte)Enums.ChangeType.Update;

                        // Receives only changed objects; an empty list still runs AddHistory's
                        // empty transaction.
                        AddHistory(objectsForHistory, clientId, changeTypeId, userHash);
                    }
                }
            }
            catch (Exception ex)
            {
                string exMessage = string.Format("Update {0}. Exception: {1}", updatedObjects[0].GetType(),
                                                 ex.Message);
                _logger.Error(exMessage);
                throw;
            }
        }

        //так как удалять напрямую можно только row объекты, то нужно выполнить коридорный обход по 
        //загруженным данным, а так как мы работаем с бизнес объетужами, то DeleteObject нам не подходит
        //мы выполним полную подмену всех полей - Update.
        public virtual void Remove(TBusinessObjectType removedObject, long userHash)
        {
            try
            {
                // Set on the caller's object before the lookup, so the object stays flagged even
                // when no row is found and the method returns.
                removedObject.IsDeleted = true;

              var savedObject = this.GetDaoObjectByUniqueId(Context, removedObject.UniqueId);

              if (savedObject == null)
                  return;

                // Maps every field from the caller's object, not just IsDeleted, so any other
                // edits it carries are written too.
                MapperGeneric<TBusinessObjectType, TDaoObjectType>.Map(savedObject, removedObject);

                ObjectSet.ApplyCurrentValues(savedObject);
              //Адрес выполнения добавления
              const int clientId = 0;
              //команда
              const byte changeTypeId = (byte)Enums.ChangeType.Delete;

              // AddHistory's SaveChanges persists the pending IsDeleted change together with the
              // history row in one transaction. If that save fails, neither change is committed.
              AddHistory(removedObject, clientId, changeTypeId, userHash);
             
              // Saves anything still pending after the history save; AcceptAllChanges then resets
              // the tracked entries to unchanged.
              this.Context.SaveChanges();
                this.Context.AcceptAllChanges();
            }
            catch (Exception ex)
            {
                string exMessage = string.Format("Update {0}. Exception: {1}", removedObject.GetType(),
                                                 ex.Message);
                _logger.Error(exMessage);
                throw;
            }
        }

        /// <summary>
        /// The default does nothing; GeoPointRepository and GeoZoneRepository override it with
        /// their insert/update split.
        /// </summary>
        public virtual void WriteObjects(List<TBusinessObjectType> inseredObjects, long userHash)
        {
        }
    }
}
