// Stand-in for Wintellect PowerCollections: a pair of values.
namespace Wintellect.PowerCollections
{
    public struct Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
