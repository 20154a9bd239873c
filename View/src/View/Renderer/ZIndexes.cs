/*
 * Fixed drawing-order value for the info pane, always 100.
 */
namespace View.Renderer
{
    public class ZIndexes
    {
        public static int InfoPaneZIndex { get { return 100; } }
   }
}
