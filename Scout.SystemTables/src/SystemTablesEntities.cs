/*
 * Registers the SystemTablesModel schema and five one-to-many links with Entity Framework: a
 * Tables row or a HistoryChangeTypes row to its History rows, a MessageTypes row to its Messages,
 * and a WayBillStatuses row or a WayBillClosureTypes row to its WayBills. The context class below
 * opens the store and exposes one ObjectSet per entity set. Each set is built on first read and
 * then kept for the life of that context instance. Entities are reached only through these
 * properties, and their setters report changes back to this context.
 */
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using Scout.SystemTables;

[assembly: EdmSchema()]
#region EDM Relationship Metadata

[assembly: EdmRelationship("SystemTablesModel", "FK_History_0_0", "Tables", RelationshipMultiplicity.One, typeof(Tables), "History", RelationshipMultiplicity.Many, typeof(History), true)]
[assembly: EdmRelationship("SystemTablesModel", "FK_History_1_0", "HistoryChangeTypes", RelationshipMultiplicity.One, typeof(HistoryChangeTypes), "History", RelationshipMultiplicity.Many, typeof(History), true)]
[assembly: EdmRelationship("SystemTablesModel", "FK_Messages_0_0", "MessageTypes", RelationshipMultiplicity.One, typeof(MessageTypes), "Messages", RelationshipMultiplicity.Many, typeof(Messages), true)]
[assembly: EdmRelationship("SystemTablesModel", "FK_WayBills_1_0", "WayBillStatuses", RelationshipMultiplicity.One, typeof(WayBillStatuses), "WayBills", RelationshipMultiplicity.Many, typeof(WayBills), true)]
[assembly: EdmRelationship("SystemTablesModel", "FK_WayBills_2_0", "WayBillClosureTypes", RelationshipMultiplicity.One, typeof(WayBillClosureTypes), "WayBills", RelationshipMultiplicity.Many, typeof(WayBills), true)]

#endregion

namespace Scout.SystemTables
{
    using System.Data.Objects;

    /// <summary>
    /// The Entity Framework context over one firm's system-tables file (model SystemTablesModel,
    /// embedded as SystemTablesModel.csdl/.ssdl/.msl). Lazy loading is on, so the mappers can read
    /// an entity's related rows (History's Tables and HistoryChangeTypes) without including them.
    /// </summary>
    public class SystemTablesEntities : ObjectContext
    {
        /// <summary>
        /// The second argument is the entity container name and must match the container in the
        /// model metadata, or the context cannot resolve its sets; the connection string has to
        /// point at that metadata as well as at the store.
        /// </summary>
        public SystemTablesEntities(string connectionString) : base(connectionString, "SystemTablesEntities")
        {
            // This option is set on each instance, so every context built through this constructor
            // has lazy loading on before its first query runs.
            ContextOptions.LazyLoadingEnabled = true;
        }

        public ObjectSet<Drivers> Drivers
        {
            // The null-coalescing assignment builds the set once and returns the cached one after
            // that; the string must name an entity set of the container exactly, so renaming a set
            // in the model means changing it here as well.
            get { return _drivers ?? (_drivers = CreateObjectSet<Drivers>("Drivers")); }
        }
        /// <summary>
        /// Stays null until the first read of Drivers; every other set below has the same pattern.
        /// </summary>
        private ObjectSet<Drivers> _drivers;

        public ObjectSet<DriverVehicles> DriverVehicles
        {
            get { return _driverVehicles ?? (_driverVehicles = CreateObjectSet<DriverVehicles>("DriverVehicles")); }
        }
        private ObjectSet<DriverVehicles> _driverVehicles;

        public ObjectSet<Functionalities> Functionalities
        {
            get { return _functionalities ?? (_functionalities = CreateObjectSet<Functionalities>("Functionalities")); }
        }
        private ObjectSet<Functionalities> _functionalities;

        /// <summary>
        /// History rows are the many side of FK_History_0_0 and FK_History_1_0, so each row has one
        /// Tables parent and one HistoryChangeTypes parent.
        /// </summary>
        public ObjectSet<History> History
        {
            get { return _history ?? (_history = CreateObjectSet<History>("History")); }
        }
        private ObjectSet<History> _history;

        public ObjectSet<HistoryChangeTypes> HistoryChangeTypes
        {
            get { return _historyChangeTypes ?? (_historyChangeTypes = CreateObjectSet<HistoryChangeTypes>("HistoryChangeTypes")); }
        }
        private ObjectSet<HistoryChangeTypes> _historyChangeTypes;

        /// <summary>
        /// Tables is the one side of FK_History_0_0; a row can have any number of History rows,
        /// including none.
        /// </summary>
        public ObjectSet<Tables> Tables
        {
            get { return _tables ?? (_tables = CreateObjectSet<Tables>("Tables")); }
        }
        private ObjectSet<Tables> _tables;

        public ObjectSet<TaskCheckPoints> TaskCheckPoints
        {
            get { return _taskCheckPoints ?? (_taskCheckPoints = CreateObjectSet<TaskCheckPoints>("TaskCheckPoints")); }
        }
        private ObjectSet<TaskCheckPoints> _taskCheckPoints;

        public ObjectSet<TaskControlAreas> TaskControlAreas
        {
            get { return _taskControlAreas ?? (_taskControlAreas = CreateObjectSet<TaskControlAreas>("TaskControlAreas")); }
        }
        private ObjectSet<TaskControlAreas> _taskControlAreas;

        /// <summary>
        /// WayBillTasks links waybills and tasks by Guid columns rather than by a declared
        /// relationship, so no navigation between them comes from this context.
        /// </summary>
        public ObjectSet<WayBillTasks> WayBillTasks
        {
            get { return _wayBillTasks ?? (_wayBillTasks = CreateObjectSet<WayBillTasks>("WayBillTasks")); }
        }
        private ObjectSet<WayBillTasks> _wayBillTasks;
    }
}
