/*
 * Numeric spinner that shows its value as two digits, followed by the custom unit when not
 * editing.
 */
using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.Controls.TimeSpanEditor
{
    public class CustomNumericUpDown : RadNumericUpDown
    {
        public override string FormatEdit()
        {
            base.FormatEdit();

            if (!Value.HasValue)
                return string.Empty;

            // Pads to two digits, so 5 becomes "05".
            return Value.Value.ToString("00");
        }

        public override string FormatDisplay()
        {
            base.FormatEdit();

            if (!Value.HasValue)
                return string.Empty;

            // Appends CustomUnit after a space.
            return string.Format("{0} {1}", Value.Value.ToString("00"), CustomUnit);
        }
    }
}
