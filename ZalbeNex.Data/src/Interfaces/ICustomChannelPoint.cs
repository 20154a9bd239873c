using AlvaTro.Windows.Stock.Data;

namespace ZalbeNex.Data.Interfaces
{
    /// <summary>
    /// A chart point with its own X value beside its date and value.
    /// </summary>
    public interface ICustomChannelPoint : ICustomItem
    {
    }
}
