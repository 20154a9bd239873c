/*
 * Exercises two parts through their public entry points. One is the zone picker window, driven
 * from a `Dialogs` callback that finds its controls by name, ticks a zone and presses OK. The
 * other is `PluginManager.Load`, run against a temporary folder holding a plug-in library that the
 * test compiles from C# source at run time.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.CSharp;
using Telerik.WinControls.UI;
using Xunit;
using ZalbeNex;
using ZalbeNex.Core.Forms;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;

namespace Program.Tests
{
    public class ZonesAndPluginsTests
    {
        /// <summary>
        /// The zone picker shows the zones given as chosen, and gives back those checked when it is closed with OK.
        /// </summary>
        [Fact]
        public void TheZonePickerGivesBackTheZonesCheckedWithThoseGiven()
        {
            // One group with two zones: North (id 5) and South (id 6).
            var group = new MapZoneGroup("Depots");
            var north = new MapZone { IdZone = 5, Name = "North" };
            var south = new MapZone { IdZone = 6, Name = "South" };
            group.Zones.Add(north);
            group.Zones.Add(south);
            var groups = new MapZoneGroupCollection();
            groups.Add(group);
            // Set inside the lambda given to `Dialogs.Run`, and read after the dialog has closed.
            IMapZone[] chosen = null;
            bool? northShownChosen = null;
            using (new Dialogs(form =>
                {
                    // `Find` with `true` searches nested controls. The tree's single root node is
                    // the group, and its child nodes are the zones.
                    var nodes = ((RadTreeView)form.Controls.Find("zonesTree", true).Single()).Nodes.Single().Nodes;
                    // Records whether North, which is passed in as already chosen, appears ticked
                    // when the window opens.
                    northShownChosen = nodes.Single(n => n.Text == "North").Checked;
                    // South is ticked by hand before OK is pressed, so the result should hold both
                    // zones.
                    nodes.Single(n => n.Text == "South").Checked = true;
                    ((RadButton)form.Controls.Find("radButtonOK", true).Single()).PerformClick();
                }))
            {
                // Only North is passed in as chosen, so the expected result comes from North plus
                // the South tick made in the callback.
                Assert.True(Dialogs.Run(() => chosen = AddZoneForm.Show(new[] { north }, groups)));
            }
            Assert.True(northShownChosen);
            // The ids are sorted so the check does not depend on order: North 5 and South 6 give {
            // 5, 6 }.
            Assert.Equal(new[] { 5, 6 }, chosen.Select(z => z.IdZone).OrderBy(id => id));
        }

        /// <summary>
        /// The plug-ins are the types of a folder's libraries that implement IPlugin; each is given the host.
        /// </summary>
        [Fact]
        public void ThePluginManagerLoadsThePluginOfALibraryInItsFolder()
        {
            // The GUID in "N" format (no hyphens) gives each run its own empty folder.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The smallest type that implements `IPlugin`, with `Name` returning "Test". The other
            // members return null or are auto-properties.
            var source = "public class Plugin : ZalbeNex.Data.Interfaces.IPlugin { public string Name { get { return \"Test\"; } } " +
                         "public string Author { get { return null; } } public string Version { get { return null; } } " +
                         "public ZalbeNex.Data.Interfaces.IPluginHost Host { get; set; } }";
            // References the assembly that defines `IPlugin` so the source compiles, and writes
            // `TestPlugin.dll` into the folder that is scanned below.
            var parameters = new CompilerParameters(new[] { typeof(IPlugin).Assembly.Location }, Path.Combine(folder, "TestPlugin.dll"));
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            Assert.Empty(compiled.Errors);

            // Passed the folder, the interface name and a null host, the loader should find
            // exactly the one compiled plug-in.
            var plugins = PluginManager.Load(folder, "IPlugin", null);
            Assert.Equal(new[] { "Test" }, plugins.Select(p => p.Name));
            // For a folder that does not exist, `Load` returns null rather than an empty
            // collection.
            Assert.Null(PluginManager.Load(Path.Combine(folder, "none"), "IPlugin", null));
        }
    }
}
