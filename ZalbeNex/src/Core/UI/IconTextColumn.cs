using XPTable.Models;

namespace ZalbeNex.Core.UI
{
    /// <summary>
    /// The current data table's column of the vehicle: its text, beside the vehicle's icon.
    /// </summary>
    public class IconTextColumn : TextColumn
    {
    }
}
