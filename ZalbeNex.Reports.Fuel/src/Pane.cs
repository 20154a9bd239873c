/*
 * Describes one chart for GraphsBuilder: its titles, its plots and an x-axis type that defaults to
 * DateTime.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalbeNex.Reports.Fuel
{
    public class Pane
    {
        public Pane()
        {
            Plots = new List<Plot>();
            XAxisType = XAxisType.DateTime;
        }

        public string Title { get; set; }

        public List<Plot> Plots { get; set; }

        public string XTitle { get; set; }

        public string YTitle { get; set; }


        public XAxisType XAxisType { get; set; }
    }

    public static class PaneUtil
    {
        /// <summary>
        /// Returns the first pane whose title matches exactly, or null.
        /// </summary>
        public static Pane GetByTitle(this List<Pane> panes, string title)
        {
            return panes.Where(p => p.Title == title).FirstOrDefault();
        }
    }
}
