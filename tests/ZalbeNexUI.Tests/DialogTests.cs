/*
 * Shows a dialog derived from DialogBaseForm that clicks one of its own buttons once shown. It
 * checks that ShowDialog returns OK for the button wired to OkButtonClick and Cancel for the
 * other.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.UI.Forms;
using Xunit;

namespace ZalbeNexUI.Tests
{
    public class DialogTests
    {
        private class PickDialog : DialogBaseForm
        {
            public readonly Button Ok = new Button();
            public readonly Button Cancel = new Button();

            public PickDialog(bool ok)
            {
                Ok.Click += OkButtonClick;
                Cancel.Click += CancelButtonClick;
                Controls.Add(Ok);
                Controls.Add(Cancel);
                // Clicking on Shown ends the modal loop without a user, so the test does not
                // block.
                Shown += (s, e) => (ok ? Ok : Cancel).PerformClick();
            }
        }

        [Theory]
        [InlineData(true, DialogResult.OK)]
        [InlineData(false, DialogResult.Cancel)]
        public void DialogClosesWithItsButtonsResult(bool ok, DialogResult expected)
        {
            using (var dialog = new PickDialog(ok))
            {
                Assert.Equal(expected, dialog.ShowDialog());
            }
        }
    }
}
