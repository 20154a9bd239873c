/*
 * Writes a note on vehicle A123BC through the current-data window's row menu and reads its notes
 * log back, with a StandInServer for the server. One Dialogs handler serves both windows: a
 * NoteForm gets its short and long text and is saved, and any other window is taken as the log,
 * queried and read. The test then checks the server's notes.xml and that the query's rows hold the
 * note exactly once.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Program.Tests;
using Replication.Tests;
using Xunit;
using ZalbeNex.Core.CurrentData;
using ZalbeNex.Core.Other;

namespace Monitoring.Tests
{
    public class NotesTests
    {
        [Fact]
        public void ANoteWrittenOnAVehicleIsInItsNotesLog()
        {
            if (OwnProcess.Ran(this, nameof(ANoteWrittenOnAVehicleIsInItsNotesLog)))
            {
                return;
            }
            using (var server = new StandInServer())
            using (var world = new TestWorld())
            {
                world.UseServer(server);
                string[] log = null;
                // Seen records the windows the handler was given, in order, and is checked below.
                using (var dialogs = new Dialogs(window =>
                    {
                        if (window is NoteForm)
                        {
                            window.Controls.Find("shortNoteTextBox", true)[0].Text = "Fuel";
                            window.Controls.Find("longNoneTextBox", true)[0].Text = "Refuel at the depot";
                            ((Button)window.Controls.Find("btnSave", true)[0]).PerformClick();
                            return;
                        }
                        // the log of the last week, asked of the server
                        ((Button)window.Controls.Find("logQueryButton", true)[0]).PerformClick();
                        // Each row becomes its column texts joined with bars, so a field can be
                        // matched whole between its neighbouring bars.
                        log = ((ListView)window.Controls.Find("historyListView", true)[0]).Items.Cast<ListViewItem>()
                                                                                          .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)))
                                                                                          .ToArray();
                        window.Close();
                    }))
                {
                    var currentData = TestWorld.CurrentData(world.Run());
                    // This menu item opens the NoteForm; once it is saved, the note must be in the
                    // server's data folder.
                    TestWorld.ClickRowMenu(currentData, "A123BC", "editNoneToolStripMenuItem");
                    Assert.Contains("Refuel at the depot", File.ReadAllText(Path.Combine(server.DataFolder, "notes.xml")));

                    TestWorld.ClickRowMenu(currentData, "A123BC", "loadNotesLogsToolStripMenuItem");
                    // The handler ran once for each window, the note form first.
                    Assert.Equal(new[] { "NoteForm", "NotesLogForm" }, dialogs.Seen);
                    // the server's log of the week, in place of the vehicle's notes shown as the log opens
                    Assert.Equal(1, log.Count(row => row.Contains("|A123BC|") && row.Contains("|Fuel|Refuel at the depot|")));
                }
            }
        }
    }
}
