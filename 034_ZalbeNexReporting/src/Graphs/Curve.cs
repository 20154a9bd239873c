using System.Drawing.Drawing2D;
using ZedGraph;
using Scout.Core.Collections;
using Scout.Core.Collections.ObjectLinker;

namespace ZalbeNex.Reporting.Graphs
{
    /// <summary>
    /// Empty placeholder type with no members; nothing in these files constructs or references it.
    /// </summary>
    class Curve
    {

    }
}
