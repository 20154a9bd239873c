// Stands in for XPTable's selection event.
namespace XPTable.Events
{
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public class SelectionEventArgs : System.EventArgs
    {
        public SelectionEventArgs(int[] newSelectedIndicies)
        {
            NewSelectedIndicies = newSelectedIndicies;
        }

        public int[] NewSelectedIndicies { get; private set; }
    }
}
