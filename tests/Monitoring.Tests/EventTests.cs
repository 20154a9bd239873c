/*
 * Drives the whole monitoring program through zone event rules. Each test writes a rectangular
 * zone into the firm's system tables and starts the main form from a TestWorld. It then works the
 * notifications window, opened from the main tool strip, through a Dialogs handler that is given
 * the window while the click runs. The first test saves a rule straight into the main database,
 * then checks the window's lists, the alarms the event manager raises on replicated points, and
 * the SMS sent through SmsStandIn. The second test builds the rule in the window itself, checks
 * what reaches the database and the event manager, and then deletes it. Both tests remove the
 * system-tables database file in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Program.Tests;
using Scout.Common.Data;
using Scout.SystemTables.Repository;
using Xunit;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data;
using ZalbeNex.Database.DAO.Entities;
using GeoZone = Scout.SystemTables.BusinessObjects.GeoZone;
using GeoZoneGroup = Scout.SystemTables.BusinessObjects.GeoZoneGroup;

namespace Monitoring.Tests
{
    public class EventTests
    {
        [Fact]
        public void AZoneRuleNotifiesItsClientWhenTheVehicleEntersTheZoneAndNotWhileItStaysOutside()
        {
            // The body runs only when OwnProcess.Ran returns false; when it returns true the test
            // returns at once.
            if (OwnProcess.Ran(this, nameof(AZoneRuleNotifiesItsClientWhenTheVehicleEntersTheZoneAndNotWhileItStaysOutside)))
            {
                return;
            }
            using (var sms = new SmsStandIn())
            using (var world = new TestWorld())
            {
                try
                {
                    // The firm's zone (with no server to take them from, the system tables of no firm) ...
                    var zone = new GeoZone { Name = "Depot", Shape = Scout.SystemTables.Enums.GeoZoneShapeType.Rectangle, SouthLat = 55, WestLon = 37, NorthLat = 56, EastLon = 38, Visible = true };
                    // The rectangle spans 55 to 56 north and 37 to 38 east, so the points below
                    // are easy to place inside or outside it.
                    using (var factory = new RepositoryFactory(Guid.Empty))
                    {
                        var group = new GeoZoneGroup { Name = "Depots" };
                        // The zone is tied to its group by the group's UniqueId before either is
                        // written.
                        zone.GeoZoneGroupId = group.UniqueId;
                        factory.GetGeoZoneGroupRepository().WriteObject(group, 7);
                        factory.GetGeoZoneRepository().WriteObject(zone, 7);
                    }
                    // ... and a rule on the entry of A123BC into it, whose client is told by SMS.
                    var rule = new GeoZoneEventRule { Name = "Depot entry", EventRuleParams = new List<GeoZoneEventRuleParam>() };
                    // One input parameter, the one the entry box sets in the second test, with a
                    // period that begins and ends on the start day.
                    rule.EventRuleParams.Add(new GeoZoneEventRuleParam { GeoZoneEventRule = rule, EventRuleTypeParam = EventRuleTypeCode.GeoZone, IsInputParam = true,
                                                                          BeginDate = TestWorld.Start.Date, EndDate = TestWorld.Start.Date });
                    world.Database.AddGeoZoneEventRule(rule);
                    world.Database.Save(new EventRuleVehicle { EventRule = rule, Vehicle = world.First.Vehicle });
                    // The zone is stored by its guid in string form, the same form the second test
                    // reads back from EventRuleZones.
                    world.Database.Save(new EventRuleNewZone { EventRule = rule, GeoZoneGuid = zone.UniqueId.ToString() });
                    var client = new NotificationClient { Name = "Dispatcher", Sms = SmsStandIn.Phone };
                    world.Database.Save(client);
                    // This link is the only thing that ties the client's SMS number to this rule.
                    world.Database.Save(new NotificationClientEvent { NotificationClient = client, EventRule = rule });

                    // Everything the window and the event manager are checked against is saved
                    // before the form starts.
                    var form = world.Run();
                    // The notifications window, from the main tool strip, lists the rule and its client (by SMS).
                    string[] rules = null, clients = null;
                    using (new Dialogs(window =>
                        {
                            // Only the top-level nodes of the rules tree are read, and the handler
                            // closes the window itself.
                            rules = ((TreeControl)window.Controls.Find("rulesListBox", true)[0]).Nodes.Cast<Node>().Select(n => n.Text).ToArray();
                            // Each client row becomes its name, a colon and its third column, so
                            // the expected entry is Dispatcher with 1 in that column.
                            clients = ((ListView)window.Controls.Find("clientListView", true)[0]).Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[2].Text).ToArray();
                            window.Close();
                        }))
                    {
                        form.MainToolStrip.Items["tsbNotifications"].PerformClick();
                    }
                    Assert.Equal(new[] { "Depot entry" }, rules);
                    Assert.Equal(new[] { "Dispatcher:1" }, clients);

                    var terminal = form.Terminals.GetBySerialNumber("1001");
                    // Turns a flat array of lat, lon pairs into one replicated batch for terminal
                    // 1001, with point i stamped Start plus i minutes; every batch starts again at
                    // Start, and an odd trailing value is dropped by the integer halving.
                    Func<double[], ReplicatorDataEvent> data = latLons => new ReplicatorDataEvent(terminal, new ReplicatorDataQuery
                        {
                            TerminalId = "1001",
                            DataList = Enumerable.Range(0, latLons.Length / 2).Select(i => new DatabasePack
                                {
                                    DateTime = TestWorld.Start.AddMinutes(i), Lat = latLons[2 * i], Lon = latLons[2 * i + 1], STAT1 = 0xC8, Data = string.Empty
                                }).ToList()
                        });

                    // Both points (54.5, 36.5 and 54.6, 36.6) lie south-west of the rectangle, so
                    // nothing is raised.
                    Assert.Empty(form.EventManager.Process(data(new[] { 54.5, 36.5, 54.6, 36.6 })));
                    // 54.7, 36.7 is still outside and 55.5, 37.5 is inside, so exactly one Entered
                    // alarm is raised, stamped with the second point's time, Start plus one
                    // minute.
                    var alarm = form.EventManager.Process(data(new[] { 54.7, 36.7, 55.5, 37.5 })).Single();
                    Assert.Equal(new object[] { "A123BC", VehicleEventType.Entered, TestWorld.Start.AddMinutes(1) }, new object[] { alarm.VehicleGosNo, alarm.EventType, alarm.DateTime });
                    // 55.6, 37.6 is inside again, so staying in the zone raises no second entry.
                    Assert.Empty(form.EventManager.Process(data(new[] { 55.6, 37.6 })));

                    Dialogs.WaitFor(() => sms.Sent.Length > 0, "the client was not told");
                    // Single also checks that the one alarm sent exactly one message; its fields
                    // are id, time, phone and text, so index 2 is the phone and index 3 the text,
                    // read only up to any further semicolon.
                    var sent = sms.Sent.Single().Split(';');
                    Assert.Equal(SmsStandIn.Phone, sent[2]);
                    Assert.Contains("A123BC", sent[3]);
                    Assert.Contains("Depot", sent[3]);
                }
                finally
                {
                    // Deletes the system-tables database file for the firm guid used above, so the
                    // Depot zone does not carry over into later tests.
                    File.Delete(RepositoryFactory.GetDbNameByFirmGuid(Guid.Empty));
                }
            }
        }

        [Fact]
        public void AZoneRuleAddedInTheNotificationsWindowIsInTheMainDatabaseAfterOkAndADeletedOneIsGone()
        {
            if (OwnProcess.Ran(this, nameof(AZoneRuleAddedInTheNotificationsWindowIsInTheMainDatabaseAfterOkAndADeletedOneIsGone)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                try
                {
                    var zone = new GeoZone { Name = "Depot", Shape = Scout.SystemTables.Enums.GeoZoneShapeType.Rectangle, SouthLat = 55, WestLon = 37, NorthLat = 56, EastLon = 38, Visible = true };
                    using (var factory = new RepositoryFactory(Guid.Empty))
                    {
                        var group = new GeoZoneGroup { Name = "Depots" };
                        zone.GeoZoneGroupId = group.UniqueId;
                        factory.GetGeoZoneGroupRepository().WriteObject(group, 7);
                        factory.GetGeoZoneRepository().WriteObject(zone, 7);
                    }
                    // No rule exists before the start; everything about it comes from the window.
                    var form = world.Run();
                    // Both helpers search the window's whole control tree: one for the rules tree,
                    // the other for a button on toolStrip1 by name.
                    Func<Form, TreeControl> rules = window => (TreeControl)window.Controls.Find("rulesListBox", true)[0];
                    Func<Form, string, ToolStripItem> button = (window, name) => ((ToolStrip)window.Controls.Find("toolStrip1", true)[0]).Items[name];
                    // On the rules' page, a rule added with the button, its zone and vehicle ticked in the window's trees and its
                    // entry and stop in a zone boxes (shown and enabled once a zone is ticked), and OK'd.
                    using (new Dialogs(window =>
                        {
                            ((System.Windows.Forms.TabControl)window.Controls.Find("tabControl", true)[0]).SelectedIndex = 1;
                            // The rule is added first, so the ticks and boxes below apply to the
                            // new rule.
                            button(window, "addEventRuleToolStripButton").PerformClick();
                            // Looks one level below a tree's group nodes and requires exactly one
                            // leaf with that text; a missing or repeated name throws.
                            Func<string, string, Node> leaf = (tree, text) => ((TreeControl)window.Controls.Find(tree, true)[0]).Nodes.Cast<Node>().SelectMany(g => g.Nodes.Cast<Node>()).Single(n => n.Text == text);
                            leaf("zonesTreeControl", "Depot").Checked = true;
                            leaf("vehiclesTreeControl", "A123BC").Checked = true;
                            // Declared null first so the lambda can call itself; it yields every
                            // control under a parent, each before its children. The Visible and
                            // Enabled checks below make Single fail if ticking the zone did not
                            // show and enable the boxes.
                            Func<Control, IEnumerable<Control>> controls = null;
                            controls = parent => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(controls(c)));
                            ((CheckBox)controls(window).Single(c => c.Text == "Вход в зону" && c.Visible && c.Enabled)).Checked = true;
                            ((CheckBox)controls(window).Single(c => c.Text == "Стоянка в зоне дольше" && c.Visible && c.Enabled)).Checked = true;
                            ((Button)window.Controls.Find("okButton", true)[0]).PerformClick();
                        }))
                    {
                        form.MainToolStrip.Items["tsbNotifications"].PerformClick();
                    }
                    // Single requires that the OK saved exactly one rule.
                    var saved = world.Database.LoadGeoZoneEventRules().Single();
                    Assert.Equal("A123BC", saved.EventRuleVehicles.Single().Vehicle.GosNumber);
                    Assert.Equal(zone.UniqueId.ToString(), saved.EventRuleZones.Single().GeoZoneGuid);
                    // The entry box becomes IsInputParam and the stop box IsStopInGeoZonesParam,
                    // both on the rule's one parameter.
                    Assert.True(saved.EventRuleParams.Single().IsInputParam);
                    Assert.True(saved.EventRuleParams.Single().IsStopInGeoZonesParam);
                    // The event manager works from it.
                    var terminal = form.Terminals.GetBySerialNumber("1001");
                    // Two points at 37.5 east: 54.5 north at Start, then 55.5 north a minute
                    // later, from outside to inside, so one Entered alarm.
                    var alarm = form.EventManager.Process(new ReplicatorDataEvent(terminal, new ReplicatorDataQuery
                        {
                            TerminalId = "1001",
                            DataList = new[] { 54.5, 55.5 }.Select((lat, i) => new DatabasePack { DateTime = TestWorld.Start.AddMinutes(i), Lat = lat, Lon = 37.5, STAT1 = 0xC8, Data = string.Empty }).ToList()
                        })).Single();
                    Assert.Equal(VehicleEventType.Entered, alarm.EventType);

                    // Deleted (yes to the question) and OK'd: gone.
                    using (new Dialogs(window =>
                        {
                            // The deletion question opens as a window of its own and reaches the
                            // same handler, which answers yes by setting its DialogResult.
                            if (window.GetType().Name == "MessageBoxForm")
                            {
                                window.DialogResult = DialogResult.Yes;
                                return;
                            }
                            // The one rule is selected first, so the delete button has a rule to
                            // act on.
                            rules(window).SelectedNode = rules(window).Nodes.Cast<Node>().Single();
                            button(window, "deleteEventRuleToolStripButton").PerformClick();
                            ((Button)window.Controls.Find("okButton", true)[0]).PerformClick();
                        }))
                    {
                        form.MainToolStrip.Items["tsbNotifications"].PerformClick();
                    }
                    // The deletion must reach both the main database and the rules held by the
                    // form's DatabaseManager.
                    Assert.Empty(world.Database.LoadGeoZoneEventRules());
                    Assert.Empty(form.DatabaseManager.GeoZoneEventRules);
                }
                finally
                {
                    // Removes the Depot zone's system-tables file for later tests.
                    File.Delete(RepositoryFactory.GetDbNameByFirmGuid(Guid.Empty));
                }
            }
        }
    }
}
