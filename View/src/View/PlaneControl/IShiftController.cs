/*
 * Contract for reading and setting a camera node and shifting it by a point offset. Unlike
 * IMapShiftController, it exposes GetCamera and has no end call.
 */
using View.PlaneSystem;
using System.Windows;
using Data;

namespace View.PlaneControl
{    
    public interface IShiftController
    {
        Node GetCamera();
        void SetCamera(Node node);
        void Shift(Point offset);
    }
}
