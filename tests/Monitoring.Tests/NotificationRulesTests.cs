using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Program.Tests;
using Xunit;
using ZalbeNex.Database.DAO.Entities;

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
            foreach (var name in new[] { "Alpha", "Beta" })
            {
                var rule = new GeoZoneEventRule { Name = name, EventRuleParams = new List<GeoZoneEventRuleParam>() };
                rule.EventRuleParams.Add(new GeoZoneEventRuleParam { GeoZoneEventRule = rule, BeginDate = TestWorld.Start.Date, EndDate = TestWorld.Start.Date });
                world.Database.AddGeoZoneEventRule(rule);
                world.Database.Save(new EventRuleVehicle { EventRule = rule, Vehicle = world.Database.LoadVehicles().Single(v => v.GosNumber == (name == "Alpha" ? "A123BC" : "B456CD")) });
            }
        }

        /// <summary>
        /// The notifications window on its rules' page, handed to the action, which closes it.
        /// </summary>
        private static void OnRulesPage(ZalbeNex.MainForm form, Action<Form> action)
        {
            using (new Dialogs(window =>
                {
                    ((System.Windows.Forms.TabControl)window.Controls.Find("tabControl", true)[0]).SelectedIndex = 1;
                    action(window);
                }))
            {
                form.MainToolStrip.Items["tsbNotifications"].PerformClick();
            }
        }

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
                        rules.SelectedNode = rules.Nodes[1];
                        rules.SelectedNode = rules.Nodes[0];
                        var vehicles = Find<TreeControl>(window, "vehiclesTreeControl").Nodes.Cast<Node>().SelectMany(g => g.Nodes.Cast<Node>()).ToList();
                        shown = vehicles.Where(n => n.Checked).Select(n => n.Text).ToArray();
                        enabled = new[] { Find<Control>(window, "vehiclesTreeControl").Enabled, Find<Control>(window, "timeRuleFlowLayoutPanel").Enabled };
                        vehicles.Single(n => n.Text == "B456CD").Checked = true;
                        Find<Button>(window, "okButton").PerformClick();
                    });
                Assert.Equal(new[] { "A123BC" }, shown);
                Assert.Equal(new[] { true, true }, enabled);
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
                        region.SelectedIndex = 2;
                        chosen = region.Text;
                        Find<Button>(window, "okButton").PerformClick();
                    });
                Assert.Equal(ZoneActionRegionCode.ExcludeZones, world.Database.LoadGeoZoneEventRules().Single(r => r.Name == "Beta").EventRuleParams.Single().ZoneActionRegionParam);
                OnRulesPage(form, window =>
                    {
                        shown = Find<ComboBox>(window, "ruleActionRegionComboBox").Text;
                        window.Close();
                    });
                Assert.Equal(chosen, shown);
            }
        }
    }
}
