/*
 * Declares an internal Pane class with no members; neither import is used.
 */
using System.Drawing.Drawing2D;
using ZedGraph;

namespace ZalbeNex.Reporting.Graphs
{
    class Pane
    {
    }
}
