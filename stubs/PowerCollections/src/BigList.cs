// Stand-in for Wintellect PowerCollections: BigList<T>, the list that the reports use, handed on to the
// framework's List<T>.
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public class BigList<T> : List<T>
    {
    }
}
