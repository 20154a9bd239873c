using System.Windows.Forms;

namespace ZalbeNex.Controls
{
    /// <summary>
    /// The program's list view: double-buffered, so that the rows that change all the time do not
    /// flicker.
    /// </summary>
    public class ListViewExt : ListView
    {
        public ListViewExt()
        {
            DoubleBuffered = true;
        }
    }
}
