/*
 * A channel point extends IItem with a pair of values, one input and one output.
 */
using AlvaTro.Windows.Stock.Data;

namespace ZalbeNex.Data.Interfaces
{
    public interface IChannelPoint : IItem
    {
        double InputValue { get; set; }
        double OutputValue { get; set; }
    }
}
