/*
 * Supplies the images used by reports, each as a read-only property.
 */
using System.Drawing;

namespace ZalbeNex.Reporting.Base
{
    public interface IReportGraphics
    {
        Image GraphAnalysis { get; }
        Image GraphShow { get; }
        Image Concrete { get; }
        Image TruckUnloading { get; }
        Image FuelFilling { get; }
    }
}
