/*
 * Holds the screen size in pixels and a pixels-per-millimetre density that is fixed at
 * construction.
 */
using Data;
using System.Windows;

namespace View.PlaneSystem
{
    public class Screen : IScreen
    {
        public event ScreenSizeUpdatedHandler SizeUpdated;

        readonly double _pxPerMm;
        Size _sizePx;

        public Screen(Size sizePx, double pxPerMm)
        {
            _sizePx = sizePx;
            _pxPerMm = pxPerMm;
        }

        public void Update(Size sizePx)
        {
            // SizeUpdated fires only when the size actually changes, so repeated Update calls with
            // the same size raise nothing.
            if (_sizePx != sizePx)
            {
                _sizePx = sizePx;

                if (SizeUpdated != null)
                    SizeUpdated(_sizePx);
            }
        }

        public double PxPerMm
        {
            get { return _pxPerMm; }
        }

        public Size SizePx
        {
            get { return _sizePx; }
        }
    }
}
