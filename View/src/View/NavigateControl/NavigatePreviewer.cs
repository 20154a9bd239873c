/*
 * Previews navigation by transforming the render panel directly. A scale transform and a translate
 * transform are attached once. ScalePreview and ShiftPreview add to them, and StopPreview resets
 * both to identity.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using MyLib.Helpers.UI;

namespace View.NavigateControl
{
    public class NavigatePreviewer
        : INavigatePreviewer
    {
        private TranslateTransform _translateTransform = new TranslateTransform();
        private ScaleTransform _scaleTransform = new ScaleTransform();
        /// <summary>
        /// Running product of every factor passed to ScalePreview since the last StopPreview.
        /// </summary>
        private double _scale = 1;

        private Panel _renderMapLayout;

        public NavigatePreviewer(
            Panel renderMapLayout
            )
        {
            _renderMapLayout = renderMapLayout;
            initialize();
        }

        private void createTransforms()
        {
            TransformsHelper.AddTransformToElement(_renderMapLayout, _scaleTransform);
            TransformsHelper.AddTransformToElement(_renderMapLayout, _translateTransform);
        }

        private void initialize()
        {
            createTransforms();
        }


        public void ScalePreview(double scale, Point fixedPoint)
        {
            Point fixedPoint_2 = fixedPoint;
            _scale *= scale;
            // The shift is fixedPoint times (old scale minus new scale), which keeps the fixed
            // point in place provided the scale is applied before the translation. With fixedPoint
            // (100,50), old scale 1 and factor 2, the shift is (-100,-50): (100,50) scales to
            // (200,100) and moves back to (100,50).
            double shiftX = fixedPoint_2.X * _scaleTransform.ScaleX - fixedPoint_2.X * _scale;
            double shiftY = fixedPoint_2.Y * _scaleTransform.ScaleY - fixedPoint_2.Y * _scale;
            _scaleTransform.ScaleX = _scale;
            _scaleTransform.ScaleY = _scale;

            _translateTransform.X = _translateTransform.X + shiftX;
            _translateTransform.Y = _translateTransform.Y + shiftY;
        }

        public void ShiftPreview(Point shift)
        {
            _translateTransform.X = _translateTransform.X + shift.X;
            _translateTransform.Y = _translateTransform.Y + shift.Y;
        }

        public void StopPreview()
        {
            _translateTransform.Y = _translateTransform.X = 0;
            _scaleTransform.ScaleY = _scaleTransform.ScaleX = _scale = 1;
        }

    }
}
