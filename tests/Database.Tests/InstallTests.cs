/*
 * Checks that KnownDatabases.CreateDb builds a new Firebird main database on the local server,
 * that a second call on the same path leaves it as it is, and that a path the server cannot write
 * gives an error. Each test takes its own TestDatabase file, which is dropped when the test ends.
 * Install bundles the create-then-open steps so that other tests start from an installed, empty
 * database. DatabaseManager is built from the same connection string that TestDatabase gives.
 */
using FirebirdSql.Data.FirebirdClient;
using ZalbeNex.Database;
using Xunit;

namespace Database.Tests
{
    public class InstallTests
    {
        /// <summary>
        /// Creates the database through the install path that the options take, and opens it.
        /// </summary>
        internal static DatabaseManager Install(TestDatabase db)
        {
            DatabaseChangeState state;
            string error;
            // CreateDb must return Ok before the manager is built. A failed install stops the test
            // at this assertion and never reaches the DatabaseManager constructor.
            Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, TestDatabase.ServerName, db.Path, false, false, out state, out error));
            return new DatabaseManager(db.ConnectionString.ToString());
        }

        [Fact]
        public void NewMainDatabaseIsInstalledAndDatabaseManagerOpensIt()
        {
            using (var db = new TestDatabase())
            {
                DatabaseChangeState state;
                string error;
                var result = KnownDatabases.CreateDb(null, ServerType.Remote, TestDatabase.ServerName, db.Path, false, false, out state, out error);
                // The error text is asserted before the result code. If the install fails, the
                // report then shows the server's message and not only the Error value.
                Assert.Equal(string.Empty, error);
                Assert.Equal(CreateDbResult.Ok, result);
                Assert.Equal(DatabaseChangeState.Changed, state);

                var manager = new DatabaseManager(db.ConnectionString.ToString());
                // A freshly installed database holds no vehicles, terminals, zone event rules or
                // zones.
                Assert.Empty(manager.Vehicles);
                Assert.Empty(manager.Terminals);
                Assert.Empty(manager.GeoZoneEventRules);
                Assert.Empty(manager.LoadGeoZones());

                // An existing database is opened as it is.
                result = KnownDatabases.CreateDb(null, ServerType.Remote, TestDatabase.ServerName, db.Path, false, false, out state, out error);
                Assert.Equal(CreateDbResult.Ok, result);
                Assert.Equal(DatabaseChangeState.Unchanged, state);
            }
        }

        [Fact]
        public void TestConnectionFindsTheMainDatabaseAndNotAMissingOne()
        {
            using (var db = new TestDatabase())
            {
                Install(db);
                Assert.True(ZalbeNex.Database.Database.TestConnection(db.ConnectionString));
                // The added suffix names a file that was never created. TestConnection returns
                // false for it rather than throwing.
                Assert.False(ZalbeNex.Database.Database.TestConnection(KnownDatabases.GetConnectionString(ServerType.Remote, TestDatabase.ServerName, db.Path + ".missing.fdb")));
            }
        }

        [Fact]
        public void AFileThatCannotBeCreatedIsReportedAsAnError()
        {
            DatabaseChangeState state;
            string error;
            // The folder does not exist, so the file cannot be made. CreateDb reports this through
            // its result and a non-empty error text.
            var result = KnownDatabases.CreateDb(null, ServerType.Remote, TestDatabase.ServerName, "/nonexistent-folder/main.fdb", false, false, out state, out error);
            Assert.Equal(CreateDbResult.Error, result);
            Assert.NotEqual(string.Empty, error);
        }
    }
}
