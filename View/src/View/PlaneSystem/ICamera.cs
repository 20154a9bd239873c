/*
 * Splits camera access into a read-only view and a writable interface. The read-only view has the
 * centre node, MOnLat, MOnLon and a CameraUpdated event, and the writable interface adds Update,
 * so holders of ICameraReadonly cannot move the camera.
 */
using Data;

namespace View.PlaneSystem
{
    public delegate void CameraUpdatedHandler(Node cameraCenter);

    public interface ICamera : ICameraReadonly
    {
        void Update(Node cameraCentre);
    }

    public interface ICameraReadonly
    {
        event CameraUpdatedHandler CameraUpdated;

        Node CameraCenter { get; }
        double MOnLat { get; }
        double MOnLon { get; }

    }
}
