/*
 * Coordinates map panning and zooming: each gesture moves the camera or scale through the shift
 * and zoom controllers while the renderer hides heavy layers and the navigate previewer shows a
 * cheap preview, and the full redraw waits until the gesture ends. A redraw raises WpfSelfDraw,
 * asks the renderer to update data layers, then resets the baseline that the end handlers compare
 * against. Zooming has no explicit end call; ZoomIn and ZoomOut start a 600 ms dispatcher timer
 * whose tick calls ZoomingEnd. Initialize must run before any gesture or redraw, since it supplies
 * the renderer and wires the timer.
 */
using System;
using System.ComponentModel;
using Data;
using View.NavigateControl;
using View.Renderer;
using System.Windows;
using MyLib;
using View.PlaneSystem;
using System.Windows.Threading;
using ZalbeNex.GIS.Interface;

namespace View.PlaneControl
{
    public class MapPlaneController : IMapPlaneController
    {
        /// <summary>
        /// Drives the deferred zoom end; its interval and Tick handler are set only in Initialize.
        /// </summary>
        DispatcherTimer _timer = new DispatcherTimer();

        public MapPlaneController(
            INavigatePreviewer navigatePerivewer,
            IShiftController shifter,
            IZoomController zoomer,
            IScreen screen)
        {
            _navigatePerivewer = navigatePerivewer;
            _shifter = shifter;
            _zoomer = zoomer;
            _screen = screen;
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            ZoomingEnd();
        }

        public void ApplyChanges()
        {
            redrawMap();
        }
    
        public void ChangeScreenSize(Size newSize)
        {
            // Stopping the timer keeps a pending zoom end from firing; the redraw below resets the
            // baseline instead.
            _timer.Stop();
            _screen.Update(newSize);

            redrawMap();
        }

        public Size GetScreenSize()
        {
            return _screen.SizePx;
        }

        public void Initialize(IMapRenderer mapRenderer)
        {
            _mapRenderer = mapRenderer;
            _timer.Interval = TimeSpan.FromMilliseconds(600);
            _timer.Tick += _timer_Tick;
        }

        private void redrawMap()
        {
            Size sz = _screen.SizePx;

            // A zero width or height means nothing can be drawn yet, so both the redraw and the
            // baseline reset are skipped.
            if (sz.Height == 0)
                return;

            if (_screen.SizePx.Width == 0)
                return;
            
            // user event
            if (WpfSelfDraw != null)
                WpfSelfDraw(this, new SelfDrawWpfEventArgs());

            _mapRenderer.UpdateDataLayers();

            reset();
        }

        /// <summary>
        /// Sets the baseline for the end handlers: ZoomingEnd compares the current scale with
        /// _prevScale and ShiftingEnd checks _shiftSumm, so after this call neither redraws until
        /// the scale or camera changes again.
        /// </summary>
        void reset()
        {
            // delete preview
            _navigatePerivewer.StopPreview();

            // save new camera and zoom
            _prevScale = _zoomer.ScaleMPerMm;

            _shiftSumm = new Point();
        }

        public void SetCamera(Node node)
        {
            _shifter.SetCamera(node);

            reset();
        }

        public void SetLargerScaleFromRange(Range<double> mPerMmRange)
        {
            _zoomer.SetLargerScaleFromRange(mPerMmRange);

            reset();
        }

        public void Shift(Point offset)
        {
            // Starting a pan cancels a pending zoom end; the offsets summed below decide in
            // ShiftingEnd whether a redraw is needed.
            _timer.Stop();

            // renderer
            _mapRenderer.HideHeavyLayers();

            // navigate
            _navigatePerivewer.ShiftPreview(offset);

            // shifter
            _shifter.Shift(offset);


            // save shift summ
            _shiftSumm.X += offset.X;
            _shiftSumm.Y += offset.Y;
        }

        public void ShiftingEnd()
        {
            _mapRenderer.ShowHeavyLayers();

            // A net offset of zero, e.g. (5,0) followed by (-5,0), skips the redraw, though heavy
            // layers are shown again first.
            if ((_shiftSumm.X == 0) && (_shiftSumm.Y == 0))
                return;

            redrawMap();
        }

        public void ZoomIn(
            uint zoomSteps,
            Point zoomPoint,
            Point previewPoint)
        {
            double prevScale = _zoomer.ScaleMPerMm;
            _zoomer.ZoomIn(zoomSteps, zoomPoint);  // zoomer

            // Ratio of old to new scale in metres per millimetre, e.g. 2 to 1 gives r = 2 for the
            // preview; r stays 1.0 when the zoomer left the scale unchanged, and then nothing is
            // hidden or previewed, though the timer still starts.
            double r = prevScale / _zoomer.ScaleMPerMm;

            if (r != 1.0)
            {
                // renderer
                _mapRenderer.HideHeavyLayers();

                // navigate
                _navigatePerivewer.ScalePreview(r, previewPoint);
            }

            _timer.Start();
        }

        public void ZoomingEnd()
        {
            _mapRenderer.ShowHeavyLayers();

            // Returns without redrawing when the scale equals the one recorded at the last reset.
            if (_prevScale == _zoomer.ScaleMPerMm)
                return;

            redrawMap();
        }

        public void ZoomOut(
            uint zoomSteps,
            Point zoomPoint,
            Point previewPoint)
        {
            double prevScale = _zoomer.ScaleMPerMm;
            _zoomer.ZoomOut(zoomSteps, zoomPoint);

            // Same ratio as in ZoomIn; zooming out makes it below 1, e.g. 1 to 2 gives 0.5.
            double r = prevScale / _zoomer.ScaleMPerMm;

            if (r != 1.0)
            {
                // renderer
                _mapRenderer.HideHeavyLayers();

                // navigate
                _navigatePerivewer.ScalePreview(r, previewPoint);
            }

            _timer.Start();
        }

        #region IMapZoomController Members

        public int CurrentZoomPoint
        {
            get
            {
                return _zoomer.CurrentZoomPoint;
            }

            set
            {
                if (value == _zoomer.CurrentZoomPoint)
                    return;

                // UP: zoom in, DOWN: zoom out

                int step = value - _zoomer.CurrentZoomPoint;

                // The step is the signed distance to the requested zoom point: going from 5 to 3
                // gives -2 and zooms in two steps, going from 3 to 5 zooms out two, both about the
                // screen centre, which throws if the screen size is zero.
                if (step < 0)
                {
                    ZoomIn((uint)-step, ScreenCentre, ScreenCentre);
                }
                else
                {
                    ZoomOut((uint)step, ScreenCentre, ScreenCentre);
                }

            }
        }

        public int MaxZoomPoint
        {
            get { return _zoomer.MaxZoomPoint; }
        }

        public double ScaleMPerMm
        {
            get { return _zoomer.ScaleMPerMm; }
        }

        #endregion

        private Point ScreenCentre
        {
            get
            {
                Size sz = GetScreenSize();

                if (sz.Width <= 0 || sz.Height <= 0)
                    throw new AssertException("Screen Size == 0.");

                return new Point(sz.Width / 2, sz.Height / 2);
            }
        }

        #region Event

        /// <summary>
        /// Subscriptions go straight to the zoomer, so handlers receive its PropertyChanged
        /// notifications as it raises them.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _zoomer.PropertyChanged += value; }
            remove { _zoomer.PropertyChanged -= value; }
        }

        public event GIS_EventHandlers.MouseActionEventHandler MouseAction;
        protected virtual void OnMouseAction(MouseActionEventArgs e)
        {
            if (MouseAction != null)
                MouseAction(this, e);
        }

        public event GIS_EventHandlers.SelfDrawWpfEventHandler WpfSelfDraw;
        #endregion

        IMapRenderer _mapRenderer;
        INavigatePreviewer _navigatePerivewer;
        IShiftController _shifter;
        IZoomController _zoomer;
        IScreen _screen;

        /// <summary>
        /// Scale in metres per millimetre recorded at the last reset.
        /// </summary>
        double _prevScale;
        /// <summary>
        /// Sum of pixel offsets passed to Shift since the last reset.
        /// </summary>
        Point _shiftSumm;


        public void Dispose()
        {
            _timer.Tick -= _timer_Tick;
        }
    }
}
