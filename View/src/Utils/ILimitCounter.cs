// ReSharper disable once CheckNamespace

namespace Utils
{
    /// <summary>
    /// Changes the count by n through Inc and Dec; ILimitCounterReadonly exposes only reading.
    /// </summary>
    public interface ILimitCounter : ILimitCounterReadonly
    {
        void Inc(uint n);

        void Dec(uint n);
    }

    public interface ILimitCounterReadonly
    {
        uint Count { get; }

        bool IsOverlimited { get; }
    }
}
