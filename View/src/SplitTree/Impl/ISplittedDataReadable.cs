/*
 * Exposes split data's objects as a LinkedList through a getter only.
 */
using System.Collections.Generic;

namespace SplitTree.Impl
{
    public interface ISplittedDataReadable<DataT>
    {
        LinkedList<DataT> DataObjects { get; }
    }
}
