// ReSharper disable once CheckNamespace
namespace View.Objects
{
    /// <summary>
    /// Switches an object between highlighted and normal display.
    /// </summary>
    public interface IHighlightable
    {
        void SetHighlight();
        void SetNormal();
    }
}
