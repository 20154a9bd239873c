/*
 * Holds the current camera centre node and raises CameraUpdated with the new centre on every
 * Update, even when the value is the same.
 */
using Data;

namespace View.PlaneSystem
{
    public class Camera : ICamera
    {
        public event CameraUpdatedHandler CameraUpdated;

        public Camera(Node cameraCentre)
        {
            _cameraCentre = cameraCentre;
        }

        public void Update(Node cameraCentre)
        {
            _cameraCentre = cameraCentre;
            if (CameraUpdated != null)
                CameraUpdated(_cameraCentre);
        }

        public Node CameraCenter
        {
            get { return _cameraCentre; }
        }

        public double MOnLat{ get; private set; }
        public double MOnLon { get; private set; }

        Node _cameraCentre;
    }
}
