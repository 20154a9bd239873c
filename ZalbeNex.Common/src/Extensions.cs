using System;
using System.Linq;
using System.Windows.Forms;
using NLog;

namespace ZalbeNex.Common
{
    public static class LogExtensions
    {
        /// <summary>
        /// Checks a caller's precondition: a false one is logged and thrown.
        /// </summary>
        public static void Expects(this Logger logger, bool condition)
        {
            if (condition)
            {
                return;
            }
            var ex = new ArgumentException("A precondition failed.");
            logger.Error(ex, ex.Message);
            throw ex;
        }

        /// <summary>
        /// Adds a row (subject, status text, end date when known) in the status colour and logs it.
        /// </summary>
        public static void LogLicenseValidationResult(this ListView listView, string subject, Log result)
        {
            var item = new ListViewItem(new[]
                {
                    subject, result.Text,
                    result.ValidTo != default(DateTime) ? result.ValidTo.ToShortDateString() : string.Empty
                });
            item.UseItemStyleForSubItems = false;
            item.SubItems[1].ForeColor = result.ColumnColor;
            listView.Items.Add(item);
            result.Write(subject);
        }

        /// <summary>
        /// Shows the texts of the selected row, one column a line.
        /// </summary>
        public static void ShowSelectedItemDetailsMessageBox(this ListView listView)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            var item = listView.SelectedItems[0];
            var lines = item.SubItems.Cast<ListViewItem.ListViewSubItem>()
                .Select((s, i) => i < listView.Columns.Count ? listView.Columns[i].Text + ": " + s.Text : s.Text);
            MessageBox.Show(listView.FindForm(), string.Join(Environment.NewLine, lines.ToArray()), item.Text);
        }
    }
}
