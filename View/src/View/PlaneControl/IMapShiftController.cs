/*
 * Contract for moving a map view: set the camera node, shift it by a point offset, and end
 * shifting.
 */
using System.Windows;
using Data;
using View.Objects;

namespace View.PlaneControl
{
    public interface IMapShiftController
    {
        void SetCamera(Node node);
        void Shift(Point offset);
        void ShiftingEnd();
    }
}
