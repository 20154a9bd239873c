/*
 * Screen size in pixels with a PxPerMm factor, split into a read-only view with a SizeUpdated
 * event and a writable interface that adds Update.
 */
using System.Windows;

namespace View.PlaneSystem
{
    public delegate void ScreenSizeUpdatedHandler(Size newSizePx);

    public interface IScreen : IScreenReadonly
    {
        void Update(Size sizePx);
    }

    public interface IScreenReadonly
    {
        event ScreenSizeUpdatedHandler SizeUpdated;
        Size SizePx { get; }
        double PxPerMm { get; }
    }
}
