/*
 * Holds the map scale in metres per millimetre and raises ScaleUpdated on every Update.
 */
using Data;
using System.Windows;

namespace View.PlaneSystem
{
    public class Scale: IScale
    {
        public event ScaleUpdatedHandler ScaleUpdated;

        public Scale()
        {
            initialize();
        }

        /// <summary>
        /// Until the first Update, MPerMm is NaN, which compares unequal to every value, itself
        /// included.
        /// </summary>
        void initialize()
        {
            // начальный масштаб
            _mOnMm = double.NaN;
        }

        public void Update(double mPerMm)
        {
            _mOnMm = mPerMm;

            if (ScaleUpdated != null)
                ScaleUpdated(_mOnMm);
        }

        public double MPerMm
        {
            get { return _mOnMm; }
        }

        double _mOnMm;
    }
}
