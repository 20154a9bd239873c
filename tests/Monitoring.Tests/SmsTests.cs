using System.Linq;
using System.Windows.Forms;
using Program.Tests;
using Xunit;
using ZalbeNex.Core.GSM;
using ZalbeNex.GSM;

namespace Monitoring.Tests
{
    public class SmsTests
    {
        [Fact]
        public void AVehiclesPositionIsRelayedThroughTheSmsServerAndTheMessagesStatusShown()
        {
            // The body runs only when OwnProcess.Ran returns false.
            if (OwnProcess.Ran(this, nameof(AVehiclesPositionIsRelayedThroughTheSmsServerAndTheMessagesStatusShown)))
            {
                return;
            }
            using (var sms = new SmsStandIn())
            using (var world = new TestWorld())
            using (var dialogs = new Dialogs(window => ((Button)window.Controls.Find("okButton", false)[0]).PerformClick(), typeof(SmsTranslatorNotifyForm)))
            {
                var form = world.Run();
                form.MainToolStrip.Items["tsbSmsTranslator"].PerformClick();
                var relay = form.DockingManager.ToolWindows.OfType<SmsTranslatorForm>().Single();

                // The vehicle's translation, added from the current data window's menu of its row, is sent at once.
                TestWorld.ClickRowMenu(TestWorld.CurrentData(form), "A123BC", "tsmiAddSmsTranslation");
                Assert.Equal(new[] { "AddSmsTranslationForm" }, dialogs.Seen);
                var row = ((ListView)relay.Controls.Find("lvSmsTranslation", true)[0]).Items.Cast<ListViewItem>().Single();
                Dialogs.WaitFor(() => row.ImageIndex == (int)SmsStatus.Sended, "the message's status is not shown");
                Assert.Contains("Sended", row.ToolTipText);
                Assert.Equal("1", row.SubItems[3].Text);
                var sent = sms.Sent.Single().Split(';');
                Assert.Equal(SmsStandIn.Phone, sent[2]);
                Assert.StartsWith("A123BC ", sent[3]);
            }
        }
    }
}
