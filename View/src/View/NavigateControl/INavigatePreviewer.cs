/*
 * Previews scaling about a fixed point and shifting, and stops the preview.
 */
using System.Windows;

// ReSharper disable once CheckNamespace
namespace View.NavigateControl
{
    public interface INavigatePreviewer
    {
        void ScalePreview(double scale, Point fixedPoint);
        void ShiftPreview(Point shift);
        void StopPreview();
    }
}
