using System.Drawing;

namespace ZalbeNex.Reporting.ReportHelpers
{
    /// <summary>
    /// Implementers expose a settable map image and a read-only map width.
    /// </summary>
    public interface IMapElement
    {
        Image MapView { get; set; }
        int MapWidth { get; }
    }
}
