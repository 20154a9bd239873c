namespace ZalbeNex.Common
{
    /// <summary>
    /// One shared instance of <typeparamref name="T"/> per process, created on first use.
    /// </summary>
    public static class Singleton<T> where T : new()
    {
        private static readonly object SyncRoot = new object();
        private static T _instance;
        private static bool _created;

        public static T Instance
        {
            get
            {
                lock (SyncRoot)
                {
                    if (!_created)
                    {
                        _instance = new T();
                        _created = true;
                    }
                    return _instance;
                }
            }
        }
    }
}
