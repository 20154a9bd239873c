/*
 * Declares a disposable worker over system-table business objects that exposes its database id,
 * raises DatabaseUpdated, and takes network options through SetConfig.
 */
namespace ZalbeNex.ClientAccessService.SystemTables
{
    using System;
    using System.Collections.Generic;
    using Scout.SystemTables;
    using Scout.SystemTables.BusinessObjects;
    using Scout.SystemTables.Synchronization;

    public interface ISystemTablesWorker : IDisposable
    {
        event DatabaseUpdatedDelegate DatabaseUpdated;
        Guid DataBaseId { get; }

        /// <summary>
        /// isInvokeDatabaseUpdated defaults to true here and in the Sync variant, which takes a
        /// list of objects instead of one.
        /// </summary>
        void AddNewBuissnessObjectChanges(BusinessObject newObject, bool isInvokeDatabaseUpdated = true);

        void AddNewBuissnessObjectChangesSync(List<BusinessObject> newObjects, bool isInvokeDatabaseUpdated = true);
        void SetConfig(ZalbeNex.Data.Interfaces.Options.INetworkOptions networkOptions);
    }
}
