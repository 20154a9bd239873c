/*
 * Tests the rules' page of the notifications window against rules held in the main database.
 * AddRules sets up two rules, each bound to one vehicle, and AddPorts sets up three zones of one
 * group in the system tables. OnRulesPage opens the window from the main tool strip, switches to
 * the rules' tab and hands the window to a test action, which must close it by OK or Close. After
 * OK, each test reloads the rules from the database to see what the page saved. Tests that call
 * AddPorts delete the system-tables file in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Program.Tests;
using Scout.SystemTables.Repository;
using Xunit;
using ZalbeNex.Database.DAO.Entities;
using GeoZone = Scout.SystemTables.BusinessObjects.GeoZone;
using GeoZoneGroup = Scout.SystemTables.BusinessObjects.GeoZoneGroup;

namespace Monitoring.Tests
{
    /// <summary>
    /// The rules' page of the notifications window (from the main tool strip), on rules of the main database.
    /// </summary>
    public class NotificationRulesTests
    {
        /// <summary>
        /// The rules Alpha (A123BC) and Beta (B456CD) in the main database.
        /// </summary>
        private static void AddRules(TestWorld world)
        {
            // Alpha gets A123BC and Beta B456CD, each with one flagless parameter whose one-day
            // period falls on the start date. The vehicle is looked up by plate, and Single throws
            // if the plate is not there exactly once.
            foreach (var name in new[] { "Alpha", "Beta" })
            {
                var rule = new GeoZoneEventRule { Name = name, EventRuleParams = new List<GeoZoneEventRuleParam>() };
                rule.EventRuleParams.Add(new GeoZoneEventRuleParam { GeoZoneEventRule = rule, BeginDate = TestWorld.Start.Date, EndDate = TestWorld.Start.Date });
                world.Database.AddGeoZoneEventRule(rule);
                world.Database.Save(new EventRuleVehicle { EventRule = rule, Vehicle = world.Database.LoadVehicles().Single(v => v.GosNumber == (name == "Alpha" ? "A123BC" : "B456CD")) });
            }
        }

        /// <summary>
        /// The firm's zone group Ports (Harbour, Pier, Quay), in the system tables of no firm, which the test deletes.
        /// </summary>
        private static GeoZone[] AddPorts()
        {
            var group = new GeoZoneGroup { Name = "Ports" };
            // Zone i spans 55+i to 55.5+i north and 37 to 38 east, so Harbour, Pier and Quay are
            // half a degree apart with no overlap; the array keeps that order, so index 1 is Pier.
            var zones = new[] { "Harbour", "Pier", "Quay" }.Select((name, i) => new GeoZone { Name = name, Shape = Scout.SystemTables.Enums.GeoZoneShapeType.Rectangle,
                                                                                                SouthLat = 55 + i, WestLon = 37, NorthLat = 55.5 + i, EastLon = 38, Visible = true, GeoZoneGroupId = group.UniqueId }).ToArray();
            using (var factory = new RepositoryFactory(Guid.Empty))
            {
                // The group is written before its zones, each of which already holds the group's
                // UniqueId.
                factory.GetGeoZoneGroupRepository().WriteObject(group, 7);
                foreach (var zone in zones)
                {
                    factory.GetGeoZoneRepository().WriteObject(zone, 7);
                }
            }
            return zones;
        }

        /// <summary>
        /// The notifications window on its rules' page, handed to the action, which closes it.
        /// </summary>
        private static void OnRulesPage(ZalbeNex.MainForm form, Action<Form> action)
        {
            // Tab index 1 is the rules' page, selected before the action runs so its controls are
            // the ones shown.
            using (new Dialogs(window =>
                {
                    ((System.Windows.Forms.TabControl)window.Controls.Find("tabControl", true)[0]).SelectedIndex = 1;
                    action(window);
                }))
            {
                form.MainToolStrip.Items["tsbNotifications"].PerformClick();
            }
        }

        /// <summary>
        /// Takes the first control of that name anywhere under the window; no match throws an index
        /// error and a control of another type an invalid cast.
        /// </summary>
        private static T Find<T>(Form window, string name) where T : Control
        {
            return (T)window.Controls.Find(name, true)[0];
        }

        [Fact]
        public void TheFirstOfTwoRulesSelectedIsShownInTheEditorsWhoseEditsItKeepsOnOk()
        {
            if (OwnProcess.Ran(this, nameof(TheFirstOfTwoRulesSelectedIsShownInTheEditorsWhoseEditsItKeepsOnOk)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                AddRules(world);
                var form = world.Run();
                string[] shown = null;
                bool[] enabled = null;
                OnRulesPage(form, window =>
                    {
                        // Beta, then Alpha, selected: Alpha's vehicle ticked, the vehicles and the period open to edits.
                        var rules = Find<TreeControl>(window, "rulesListBox");
                        // Beta (node 1) is selected before Alpha (node 0), so the editors must
                        // follow the change of selection rather than keep the first rule shown.
                        rules.SelectedNode = rules.Nodes[1];
                        rules.SelectedNode = rules.Nodes[0];
                        var vehicles = Find<TreeControl>(window, "vehiclesTreeControl").Nodes.Cast<Node>().SelectMany(g => g.Nodes.Cast<Node>()).ToList();
                        shown = vehicles.Where(n => n.Checked).Select(n => n.Text).ToArray();
                        // Both the vehicles tree and the period panel are read before any edit is
                        // made.
                        enabled = new[] { Find<Control>(window, "vehiclesTreeControl").Enabled, Find<Control>(window, "timeRuleFlowLayoutPanel").Enabled };
                        // B456CD is ticked while Alpha is selected; the save below shows the tick
                        // went to Alpha only.
                        vehicles.Single(n => n.Text == "B456CD").Checked = true;
                        Find<Button>(window, "okButton").PerformClick();
                    });
                Assert.Equal(new[] { "A123BC" }, shown);
                Assert.Equal(new[] { true, true }, enabled);
                // Plates are sorted so the comparison does not depend on load order.
                var saved = world.Database.LoadGeoZoneEventRules().ToDictionary(r => r.Name, r => r.EventRuleVehicles.Select(v => v.Vehicle.GosNumber).OrderBy(n => n));
                Assert.Equal(new[] { "A123BC", "B456CD" }, saved["Alpha"]);
                Assert.Equal(new[] { "B456CD" }, saved["Beta"]);
            }
        }

        [Fact]
        public void ARulesRegionChosenIsSavedOnOkAndShownAgain()
        {
            if (OwnProcess.Ran(this, nameof(ARulesRegionChosenIsSavedOnOkAndShownAgain)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                AddRules(world);
                var form = world.Run();
                string chosen = null, shown = null;
                OnRulesPage(form, window =>
                    {
                        var region = Find<ComboBox>(window, "ruleActionRegionComboBox");
                        // Index 2 of the region list, applied to Beta, the rule the page shows as
                        // it opens; the assert below shows it is stored as ExcludeZones.
                        region.SelectedIndex = 2;
                        chosen = region.Text;
                        Find<Button>(window, "okButton").PerformClick();
                    });
                Assert.Equal(ZoneActionRegionCode.ExcludeZones, world.Database.LoadGeoZoneEventRules().Single(r => r.Name == "Beta").EventRuleParams.Single().ZoneActionRegionParam);
                // The reopened window reads the region back from the saved rule, and its text must
                // match the one chosen.
                OnRulesPage(form, window =>
                    {
                        shown = Find<ComboBox>(window, "ruleActionRegionComboBox").Text;
                        window.Close();
                    });
                Assert.Equal(chosen, shown);
            }
        }

        [Fact]
        public void OneZoneOfAGroupOfThreeTickedOnARuleWithNoneIsSavedAlone()
        {
            if (OwnProcess.Ran(this, nameof(OneZoneOfAGroupOfThreeTickedOnARuleWithNoneIsSavedAlone)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                try
                {
                    AddRules(world);
                    // Pier is the middle zone of Ports; Harbour and Quay, in the same group, must
                    // not be saved.
                    var pier = AddPorts()[1];
                    var form = world.Run();
                    // Beta, shown last, has no zone: Pier ticked, its group's other zones not.
                    OnRulesPage(form, window =>
                        {
                            // Only the Pier leaf is ticked; the group node is left alone.
                            Find<TreeControl>(window, "zonesTreeControl").Nodes.Cast<Node>().SelectMany(g => g.Nodes.Cast<Node>()).Single(n => n.Text == "Pier").Checked = true;
                            Find<Button>(window, "okButton").PerformClick();
                        });
                    // Beta's saved zones are exactly Pier's guid, so ticking a leaf neither ticks
                    // its siblings nor adds the whole group.
                    Assert.Equal(new[] { pier.UniqueId.ToString() }, world.Database.LoadGeoZoneEventRules().Single(r => r.Name == "Beta").EventRuleZones.Select(z => z.GeoZoneGuid));
                }
                finally
                {
                    // Removes the Ports zones' system-tables file for later tests.
                    File.Delete(RepositoryFactory.GetDbNameByFirmGuid(Guid.Empty));
                }
            }
        }

        [Fact]
        public void ARegionChosenOnARuleWithAZoneLeavesItsExitBoxUsableAndSaved()
        {
            if (OwnProcess.Ran(this, nameof(ARegionChosenOnARuleWithAZoneLeavesItsExitBoxUsableAndSaved)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                try
                {
                    AddRules(world);
                    // AddPorts runs inside this line, so the zones are written before Beta is
                    // bound to Harbour by its guid.
                    world.Database.Save(new EventRuleNewZone { EventRule = world.Database.LoadGeoZoneEventRules().Single(r => r.Name == "Beta"), GeoZoneGuid = AddPorts()[0].UniqueId.ToString() });
                    var form = world.Run();
                    var usable = false;
                    // Beta, shown last, watches Harbour: "only in the listed zones" chosen, its exit box ticked.
                    OnRulesPage(form, window =>
                        {
                            // Index 1 of the region list is stored as OnlyInZones, as the last
                            // assert shows.
                            Find<ComboBox>(window, "ruleActionRegionComboBox").SelectedIndex = 1;
                            Func<Control, IEnumerable<Control>> controls = null;
                            controls = parent => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(controls(c)));
                            // The exit box is found whatever its state, so usable records whether
                            // it was shown and enabled before it is ticked.
                            var exit = (CheckBox)controls(window).Single(c => c.Text == "Выход из зоны");
                            usable = exit.Visible && exit.Enabled;
                            exit.Checked = true;
                            Find<Button>(window, "okButton").PerformClick();
                        });
                    Assert.True(usable);
                    var saved = world.Database.LoadGeoZoneEventRules().Single(r => r.Name == "Beta").EventRuleParams.Single();
                    // Both the region and the exit flag, IsOutputParam, must come back on Beta's
                    // one parameter.
                    Assert.Equal(new object[] { ZoneActionRegionCode.OnlyInZones, true }, new object[] { saved.ZoneActionRegionParam, saved.IsOutputParam });
                }
                finally
                {
                    // Removes the Ports zones' system-tables file for later tests.
                    File.Delete(RepositoryFactory.GetDbNameByFirmGuid(Guid.Empty));
                }
            }
        }
    }
}
