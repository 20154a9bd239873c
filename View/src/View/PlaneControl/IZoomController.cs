/*
 * Zoom contract that raises PropertyChanged and exposes a scale, a settable current zoom point and
 * a maximum zoom point. Its zoom calls take a step count and a screen point.
 */
using System.ComponentModel;
using System.Windows;
using Data;

namespace View.PlaneControl
{
    public interface IZoomController : INotifyPropertyChanged
    {
        double ScaleMPerMm { get; }
        int CurrentZoomPoint { get; set; }
        int MaxZoomPoint { get; }

        void SetLargerScaleFromRange(Range<double> mPerMmRange);

        void ZoomIn(uint zoomSteps, Point zoomPoint);
        void ZoomOut(uint zoomSteps, Point zoomPoint);

    }
}
