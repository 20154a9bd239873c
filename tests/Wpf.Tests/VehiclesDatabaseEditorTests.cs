/*
 * Runs the vehicles' database editor over a fresh main database holding one vehicle in group
 * Trucks. It moves that vehicle to a group added in the editor, saves, and reads the result back
 * through both the original and a new DatabaseManager.
 */
using System.Linq;
using Database.Tests;
using Moq;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using Xunit;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels;

namespace Wpf.Tests
{
    /// <summary>
    /// The vehicles' database editor (ZalbeNex.Wpf's EditorViewModel, the options' page of the monitoring objects) on a main
    /// database: what it changes is written when it saves.
    /// </summary>
    public class VehiclesDatabaseEditorTests
    {
        [Fact]
        public void AVehicleMovedToANewGroupIsInThatGroupInTheDatabaseOnceTheEditorSaves()
        {
            using (var db = new TestDatabase())
            {
                DatabaseChangeState state;
                string error;
                // Creates the schema at the test database's path; asserting Ok here keeps a failed
                // setup from showing up as a failed check later.
                Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, TestDatabase.ServerName, db.Path, false, false, out state, out error));
                var manager = new DatabaseManager(db.ConnectionString.ToString());
                var trucks = manager.Save(new Group { Name = "Trucks" });
                manager.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001" }, Vehicle = new Vehicle { GosNumber = "A123BC", GroupId = trucks.Id } });
                var host = new Mock<IPluginHost>();
                host.SetupGet(h => h.DatabaseManager).Returns(manager);
                // Both are registered before the editor is built, so whatever the editor takes
                // from IoC.Container finds this host, whose DatabaseManager is the one filled
                // above.
                IoC.Container.RegisterInstance(host.Object);
                IoC.Container.RegisterInstance(new Mock<IUserIconsRepository>().Object);

                var editor = new EditorViewModel(new Mock<IConfig>().Object);
                var vehicle = editor.Groups.Single(g => g.GroupName == "Trucks").Single();
                editor.AddGroupCommand.Execute(null);
                var newGroup = editor.CurrentGroup;
                editor.ChangeGroup(vehicle, newGroup);
                // The move shows in the editor's groups at once, before anything is written.
                Assert.Empty(editor.Groups.Single(g => g.GroupName == "Trucks"));
                Assert.True(editor.IsDataChanged);
                editor.SaveChanges();

                // The new group is saved first, and the vehicle points at the id that it got
                var reopened = new DatabaseManager(db.ConnectionString.ToString());
                var group = reopened.Groups.Single(g => g.Name == newGroup.GroupName);
                Assert.NotEqual(trucks.Id, group.Id);
                Assert.Equal(group.Id, reopened.Vehicles.Single().GroupId);
                // The first manager also reflects the saved group id, and saving clears the
                // editor's changed flag.
                Assert.Equal(group.Id, manager.Vehicles.Single().GroupId);
                Assert.False(editor.IsDataChanged);
            }
        }
    }
}
