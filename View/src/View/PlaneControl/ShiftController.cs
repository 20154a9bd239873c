/*
 * Moves the camera centre by a screen pixel offset, converting it to a node length through the
 * plane and handing the result to the camera.
 */
using Data;
using View.PlaneSystem;
using System.Windows;

namespace View.PlaneControl
{
    public class ShiftController : IShiftController
    {
        public ShiftController(IPlane plane, ICamera camera)
        {
            _plane = plane;
            _camera = camera;
        }

        public Node GetCamera()
        {
            return _camera.CameraCenter;
        }

        public void SetCamera(Node node)
        {
            updateCamera(node);
        }

        public void Shift(Point offset)
        {
            Node offsetNodeLenght = _plane.PixelsToNodeLength(offset);
            // направление смещения изображения = инверсия смещения камеры
            offsetNodeLenght.Lat = new Lat((double)offsetNodeLenght.Lat * -1);

            Node shifted = _camera.CameraCenter - offsetNodeLenght;

            updateCamera(shifted);
        }

        void updateCamera(Node newCentre)
        {
            _camera.Update(newCentre);
        }
        IPlane _plane;
        ICamera _camera;
    }
}
