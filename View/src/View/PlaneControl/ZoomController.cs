/*
 * Holds an ascending table of map scales in metres per screen millimetre and treats an index into
 * it as the zoom point. Changing CurrentZoomPoint pushes the chosen scale into the shared IScale
 * and raises PropertyChanged. ZoomIn and ZoomOut move the index down or up with clamping, then ask
 * the shift controller to move the view so the map point under the given screen point stays put.
 * SetLargerScaleFromRange picks an index from a wanted scale range. The table must be built before
 * any index is set, which the constructor ensures.
 */
namespace View.PlaneControl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Data;
    using View.PlaneSystem;
    using Vector = Data.Vector;

    public class ZoomController : IZoomController, INotifyPropertyChanged
    {

        /// <summary>
        /// Step function that zoom wraps, so the anchor-point correction is shared by both zoom
        /// directions.
        /// </summary>
        private delegate void zoomFunc(uint zoomSteps);
        
        public event PropertyChangedEventHandler PropertyChanged;

        public int _currentZoomPointValue;

        private readonly int _defaultScaleIndex = 17;

        private IPlane _plane;
        /// <summary>
        /// Index i holds the scale for zoom point i; values rise with the index, so a higher zoom
        /// point shows more metres per millimetre, that is, the map zoomed out.
        /// </summary>
        private List<double> _scaleSequenceMPerMm = new List<double>(_maxZoomPointValue);
        private IScale _scale;
        private IShiftController _shifter;
        private const int _maxZoomPointValue = 30;

        public ZoomController(IPlane plane, IScale scale, IShiftController shifter)
        {
            _plane = plane;
            _scale = scale;
            _shifter = shifter;
            initialize();
        }

        private double GetScaleByIndex(int index)
        {
            return _scaleSequenceMPerMm[index];
        }

        private void initialize()
        {
            // Order matters: the CurrentZoomPoint setter reads this table, so it must be filled
            // before the default index is applied.
            initScaleSequence();
            // Because the backing field starts at 0 and the setter ignores an unchanged value,
            // moving to the nonzero default is what first hands a scale to _scale.
            resetScaleIndex();
        }

        private void initScaleSequence()
        {
            double lastAcceptedW = 0;
            double w = 0;
            double g = 2;
            int k = 0;

            // Each pass cubes g and then grows g by 8 percent; a value is kept only when its
            // integer part exceeds the last kept one, and is stored rounded and divided by 10.
            // Trace: g = 2 gives w = 8, stored 0.8; g = 2.16 gives w ≈ 10.08, stored 1.0; g =
            // 2.3328 gives w ≈ 12.69, stored 1.3.
            while (k < MaxZoomPoint)
            {
                w = g*g*g;
                g *= 1.08;
                if ((int)w <= (int)lastAcceptedW)
                {
                    continue;
                }

                _scaleSequenceMPerMm.Add(Math.Round(w)/10);
                lastAcceptedW = w;
                ++k;
            }
            
        }
        
        private void NotifyPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        private void resetScaleIndex()
        {
            CurrentZoomPoint = _defaultScaleIndex;
        }

        private void setLagerScaleFromRange(Range<double> mPerMmRange)
        {
            // A range lying wholly below the smallest scale clamps to the most zoomed-in point.
            if (mPerMmRange.Max <= _scaleSequenceMPerMm[0])
            {
                CurrentZoomPoint = 0;
                return;
            }

            // A range lying wholly above the largest scale clamps to the most zoomed-out point.
            if (mPerMmRange.Min >=
                _scaleSequenceMPerMm[_scaleSequenceMPerMm.Count - 1])
            {
                CurrentZoomPoint = _scaleSequenceMPerMm.Count - 1;
                return;
            }

            double prev = 0;
            int prevIndex = 0;
            // Scanning from the largest scale downward makes the first hit the largest scale
            // inside the range; meanwhile it tracks the index whose scale is nearest to the range
            // minimum, and index 0 is never visited.
            for (int mPerMmScaleIndex = _scaleSequenceMPerMm.Count - 1;
                mPerMmScaleIndex > 0;
                mPerMmScaleIndex--)
            {
                if ((GetScaleByIndex(mPerMmScaleIndex) >= mPerMmRange.Min) && (GetScaleByIndex(mPerMmScaleIndex) <= mPerMmRange.Max))
                {
                    CurrentZoomPoint = mPerMmScaleIndex;
                    return;
                }

                double rr = Math.Abs(GetScaleByIndex(mPerMmScaleIndex) - mPerMmRange.Min);
                if (prev == 0 || rr < prev)
                {
                    prev = rr;
                    prevIndex = mPerMmScaleIndex;
                }
            }

            // With no hit, the result is one index below the nearest one, toward a smaller scale.
            // Example: range [1.1, 1.2] against 0.8, 1.0, 1.3, … has no hit; 1.0 at index 1 is
            // nearest to 1.1, so index 0 is chosen.
            if (prevIndex > 0)
            {
                --prevIndex;
            }
            CurrentZoomPoint = prevIndex;
        }

        public void SetLargerScaleFromRange(Range<double> mPerMmRange)
        {
            setLagerScaleFromRange(mPerMmRange);
        }

        private void zoom(zoomFunc zoomFunc, uint zoomSteps, Point zoomPoint)
        {
            // Records the map position under the anchor before the scale changes.
            Vector q = _plane.ScreenPxToMapMetres(zoomPoint);
            zoomFunc(zoomSteps);

            // Plane now converts with the new scale, so the anchor's map point lands elsewhere on
            // screen; shifting by the pixel difference brings it back under zoomPoint.
            Point shiftPoint = _plane.MapMToScreenPx(q);
            Point screenShift = new Point(zoomPoint.X - shiftPoint.X, zoomPoint.Y - shiftPoint.Y);
            _shifter.Shift(screenShift);
        }

        private void zoomIn(uint zoomSteps)
        {
            int _currentScalePosition = CurrentZoomPoint;
            // Lowers the index by at most zoomSteps, stopping at 0; zero steps leaves it
            // unchanged.
            while (zoomSteps-- > 0 && _currentScalePosition > 0)
            {
                _currentScalePosition -= 1;
            }
            
            CurrentZoomPoint = _currentScalePosition;
        }

        public void ZoomIn(uint zoomSteps, Point zoomPoint)
        {
            zoom(zoomIn, zoomSteps, zoomPoint);
        }

        private void zoomOff()
        {
            resetScaleIndex();
        }

        private void zoomOut(uint zoomSteps)
        {
            int _currentScalePosition = CurrentZoomPoint;
            // Raises the index by at most zoomSteps, stopping at the last table entry.
            while (zoomSteps-- > 0 && _currentScalePosition < _scaleSequenceMPerMm.Count - 1)
            {
                _currentScalePosition += 1;
            }

            CurrentZoomPoint = _currentScalePosition;
        }

        public void ZoomOut(uint zoomSteps, Point zoomPoint)
        {
            zoom(zoomOut, zoomSteps, zoomPoint);
        }

        public int CurrentZoomPoint
        {
            get
            {
                return _currentZoomPointValue;
            }
            
            set
            {
                // Unchanged and negative values are ignored, leaving the scale and listeners
                // untouched; the zoom methods in this class clamp the upper end themselves.
                if (value != _currentZoomPointValue)
                {
                    if (value < 0)
                    {
                        return;
                    }
                    _currentZoomPointValue = value;
                    _scale.Update(GetScaleByIndex(_currentZoomPointValue));
                    NotifyPropertyChanged("CurrentZoomPoint");
                }     
            }
        }

        /// <summary>
        /// Number of entries initScaleSequence generates.
        /// </summary>
        public int MaxZoomPoint
        {
            get { return 50; }
        }

        /// <summary>
        /// Read from the shared scale object, which this class updates through the CurrentZoomPoint
        /// setter.
        /// </summary>
        public double ScaleMPerMm
        {
            get { return _scale.MPerMm; }
        }
    }

}
