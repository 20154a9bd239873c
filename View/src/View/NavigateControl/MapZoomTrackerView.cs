/*
 * Turns mouse-wheel turns over the static map panel into zoom-in or zoom-out calls on the plane
 * controller, passing the pointer position relative to both the static and the render panel. A
 * wheel event that comes less than 10 milliseconds after the one before it is dropped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using View.PlaneControl;

namespace View.NavigateControl
{
    public class MapZoomTrackerView : IDisposable
    {
        private IMapPlaneController _planeController;
        private Panel _staticMapLayout;
        private Panel _renderMapLayout;
        int _lastTick = System.Environment.TickCount;

        public MapZoomTrackerView(
            IMapPlaneController planeController,
            Panel staticMapLayout,
            Panel renderMapLayout)
        {
            _planeController = planeController;
            _staticMapLayout = staticMapLayout;
            _renderMapLayout = renderMapLayout;
            initialize();
        }
        private void _staticMapLayout_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            int lastTick = _lastTick;
            // The time stamp is updated even for dropped events, so in a steady stream of events
            // less than 10 ms apart, every event after the first is dropped.
            _lastTick = System.Environment.TickCount;
            if (System.Environment.TickCount - lastTick < 10) return;
            Point pForRender = e.GetPosition(_renderMapLayout);
            Point pForStatic = e.GetPosition(_staticMapLayout);
            // 120 is one wheel notch in WPF: a delta of 240 gives ZoomIn with 2 intervals, -120
            // gives ZoomOut with 1, and a delta smaller than 120 in size gives 0 intervals.
            uint numIntevals = (uint)(Math.Abs(e.Delta) / 120);
            if (e.Delta > 0)
            {
                _planeController.ZoomIn(numIntevals, pForStatic, pForRender);
            }
            else
            {
                _planeController.ZoomOut(numIntevals, pForStatic, pForRender);
            }
        }

        private void initialize()
        {
            _staticMapLayout.MouseWheel += new MouseWheelEventHandler(_staticMapLayout_MouseWheel);
        }

        public void Dispose()
        {
            _staticMapLayout.MouseWheel -= _staticMapLayout_MouseWheel;
        }
    }
}
