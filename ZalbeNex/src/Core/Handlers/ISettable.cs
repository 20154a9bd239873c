using ZalbeNex.Data.Interfaces.Options;

namespace ZalbeNex.Core.Handlers
{
    /// <summary>
    /// A page of the options dialog that shows settings in its controls when it is selected, and
    /// writes them back when it is left or the dialog is closed with OK.
    /// </summary>
    public interface ISettable
    {
        /// <summary>
        /// Shows the settings of the page's options in its controls.
        /// </summary>
        void SetCurrentSettings(IOptions options);

        /// <summary>
        /// Writes the values of the page's controls into the settings.
        /// </summary>
        void UpdateSettings(IOptions options);
    }
}
