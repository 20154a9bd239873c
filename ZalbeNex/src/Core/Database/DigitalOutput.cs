namespace ZalbeNex.Core.Database
{
    /// <summary>
    /// The terminals' digital outputs: whether their switched states are saved. Reloading the
    /// settings (Config.Reload) marks them unsaved.
    /// </summary>
    public static class DigitalOutput
    {
        public static bool IsSaved { get; private set; }

        public static void Saved(bool saved)
        {
            IsSaved = saved;
        }
    }
}
