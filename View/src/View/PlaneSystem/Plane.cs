/*
 * Converts between geographic nodes, map metres and screen pixels for a view centred on a camera
 * position, using the current scale in metres per millimetre and the screen's pixels per
 * millimetre. Map Y grows upward while screen Y grows downward, so absolute conversions flip Y;
 * the Length methods convert sizes only, with no camera offset or flip. Scale changes are
 * re-raised as a ScaleMPerMm property change, and Dispose removes that subscription.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Data;
using Vector = Data.Vector;

namespace View.PlaneSystem
{
    public class Plane : IPlane, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Plane(IScaleReadonly scale, ICameraReadonly camera, IRegionPlanReadonly region, IScreenReadonly screen)
        {
            _scale = scale;
            _scale.ScaleUpdated += _scale_ScaleUpdated;

            _camera = camera;
            _region = region;
            _screen = screen;
        }

        /// <summary>
        /// The new value is not used; listeners re-read ScaleMPerMm.
        /// </summary>
        private void _scale_ScaleUpdated(double mOnMm)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("ScaleMPerMm"));
            }
        }

        /// <summary>
        /// Turns the pixel length into millimetres on screen and divides the metres by it: 1000 m
        /// over 400 px at 4 px/mm is 100 mm, giving 10 m per mm.
        /// </summary>
        public double Get_MPerMmScale_For_MetresLen_Fit_PixelsLen(double mLen, double pxLen)
        {
            double resMm = pxLen/_screen.PxPerMm;
            return mLen/resMm;
        }

        public Node MapMetresToMapNode(Vector m)
        {
            return new Node(_region.MToLat(m.Y), _region.MToLon(m.X));
        }

        /// <summary>
        /// Offsets from the camera centre in metres, scales to pixels, centres on the screen, then
        /// flips Y. Example: 800x600 screen, 2 m per px, a point 100 m east and 50 m north of the
        /// camera: x = 50 + 400 = 450, y = -(25 + 300) + 600 = 275, above the centre row.
        /// </summary>
        public Point MapMToScreenPx(Vector m)
        {
            double x = m.X;
            double y = m.Y;

            x -= _region.LonToM(_camera.CameraCenter.Lon);
            y -= _region.LatToM(_camera.CameraCenter.Lat);

            double unshiftLenX = mToPx(x);
            double unshiftLenY = mToPx(y);

            unshiftLenX += _screen.SizePx.Width/2.0;
            unshiftLenY += _screen.SizePx.Height/2.0;

            unshiftLenY = -unshiftLenY;

            return new Point(unshiftLenX, unshiftLenY + _screen.SizePx.Height);
        }

        public Vector MapNodeToMapMetres(Node n)
        {
            var unshiftLonM = _region.LonToM(n.Lon);
            return new Vector(unshiftLonM, _region.LatToM(n.Lat));
        }

        public Point MapNodeToScreenPx(Node n)
        {
           Vector m = MapNodeToMapMetres(n);
           return MapMToScreenPx(m);
        }

        public Point MetresToPixelsLength(Vector m)
        {
            double pxXLen = mToPx(m.X);
            
            return new Point(pxXLen,
                mToPx(m.Y));
        }

        public double MetreToPixelLength(double m)
        {
            return mToPx(m);
        }

        /// <summary>
        /// Takes the node's metre coordinates from the region and scales them as lengths, with no
        /// camera offset.
        /// </summary>
        public Point NodeToPixelsLength(Node n)
        {
            Vector m = MapNodeToMapMetres(n);
            return MetresToPixelsLength(m);
        }

        public Vector PixelsToMetresLength(Point p)
        {
            double ulX = pxToM(p.X);
            
            return new Vector(ulX,
                pxToM(p.Y));
        }

        public Node PixelsToNodeLength(Point p)
        {
            Vector m = PixelsToMetresLength(p);
            return MapMetresToMapNode(m);
        }
         
        /// <summary>
        /// Inverse of MapMToScreenPx: undoes the Y flip, removes the screen-centre offset, scales
        /// to metres and adds the camera centre.
        /// </summary>
        public Vector ScreenPxToMapMetres(Point p)
        {
            double x = p.X;
            double y = p.Y - _screen.SizePx.Height;
            y *= -1;

            x -= _screen.SizePx.Width/2.0;
            y -= _screen.SizePx.Height/2.0;

            double shiftLenX = pxToM(x);
            double shiftLenY = pxToM(y);

            shiftLenX += _region.LonToM(_camera.CameraCenter.Lon);
            shiftLenY += _region.LatToM(_camera.CameraCenter.Lat);

            return new Vector(shiftLenX, shiftLenY);
        }

        public Node ScreenPxToMapNode(Point p)
        {
            Vector m = ScreenPxToMapMetres(p);
            return MapMetresToMapNode(m);
        }

        /// <summary>
        /// Because of the Y flip, the screen's bottom-left and top-right corners map to the
        /// lower-left and upper-right map corners; recomputed on each read from the current camera,
        /// scale and screen.
        /// </summary>
        public BoundingBox ActualBoundingBox
        {
            get
            {
                Vector lowerLeftSpMapM = ScreenPxToMapMetres(new Point(0, _screen.SizePx.Height));
                Vector upperRightSpMapM = ScreenPxToMapMetres(new Point(_screen.SizePx.Width, 0));
                return new BoundingBox(lowerLeftSpMapM, upperRightSpMapM);
            }
        }

        /// <summary>
        /// For example, 10 m per mm at 4 px per mm gives 2.5 m per px; computed on every call, so
        /// scale changes take effect at once.
        /// </summary>
        private double mPerPx
        {
            get { return _scale.MPerMm/_screen.PxPerMm; }
        }

        private double pxToM(double px)
        {
            return px*mPerPx;
        }

        private double mToPx(double m)
        {
            return m/mPerPx;
        }

        private readonly ICameraReadonly _camera;

        private readonly IRegionPlanReadonly _region;

        private readonly IScaleReadonly _scale;

        private readonly IScreenReadonly _screen;

       
        public double ScaleMPerMm
        {
            get { return _scale.MPerMm; }
        }

        public void Dispose()
        {
            _scale.ScaleUpdated -= _scale_ScaleUpdated;
        }
        #region Геттеры
        
        public Size ScreenSize
        {
            get { return _screen.SizePx; }
        }
        #endregion
    }
}
