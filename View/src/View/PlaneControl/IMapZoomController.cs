/*
 * Zoom contract that raises PropertyChanged. It has the same members as IZoomController, plus a
 * preview point on each zoom call and a ZoomingEnd call.
 */
using System.ComponentModel;
using System.Windows;
using Data;

namespace View.PlaneControl
{
    public interface IMapZoomController : INotifyPropertyChanged
    {
        double ScaleMPerMm { get; }
        int CurrentZoomPoint { get; set; }
        int MaxZoomPoint { get; }

        void SetLargerScaleFromRange(Range<double> mPerMmRange);

        /// <summary>
        /// zoomSteps is unsigned, so a negative count cannot be passed; the direction comes from
        /// calling ZoomIn or ZoomOut.
        /// </summary>
        void ZoomIn(uint zoomSteps, Point zoomPoint, Point previewPoint);
        void ZoomOut(uint zoomSteps, Point zoomPoint, Point previewPoint);

        void ZoomingEnd();

    }
}
