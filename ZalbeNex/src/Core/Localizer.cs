namespace ZalbeNex.Core
{
    /// <summary>
    /// The program's texts by their keys, from its resources; a key that has no text there stands for itself.
    /// </summary>
    public static class Localizer
    {
        public static string GetString(string key)
        {
            return Properties.Resources.ResourceManager.GetString(key, Properties.Resources.Culture) ?? key;
        }
    }
}
