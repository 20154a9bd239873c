using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.Base
{
    /// <summary>
    /// Gives Telerik's WPF controls the theme of the program's windows, once, before the first view that shows them is
    /// built; an empty name leaves Telerik's default theme.
    /// </summary>
    public class TelerikInitialize
    {
        private static readonly TelerikInitialize _instance = new TelerikInitialize();

        private bool _isInitialized;

        private TelerikInitialize()
        {
        }

        public static TelerikInitialize Instance
        {
            get { return _instance; }
        }

        public void Init(string themeName)
        {
            if (_isInitialized)
                return;
            if (!string.IsNullOrEmpty(themeName))
                StyleManager.ApplicationTheme = ThemeManager.FromName(themeName);
            _isInitialized = true;
        }
    }
}
