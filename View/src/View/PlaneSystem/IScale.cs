/*
 * A read-only scale with a ScaleUpdated event, and a writable variant whose Update takes a new
 * mPerMm value.
 */
namespace View.PlaneSystem
{
    public delegate void ScaleUpdatedHandler(double mOnMm);

    public interface IScale : IScaleReadonly
    {
        void Update(double mPerMm);
    }

    public interface IScaleReadonly
    {
        event ScaleUpdatedHandler ScaleUpdated;
        double MPerMm { get; }
    }
}
