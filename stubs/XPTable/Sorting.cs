// Stands in for XPTable's cell comparer base.
namespace XPTable.Sorting
{
    public abstract class ComparerBase : System.Collections.IComparer
    {
        public abstract int Compare(object a, object b);
    }
}
