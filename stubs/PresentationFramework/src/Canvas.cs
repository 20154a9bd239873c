// Stand-in for WPF's System.Windows.Controls.Canvas (PresentationFramework), which Mono lacks: the map contracts
// (ZalbeNex.GIS's IGisManager and IWpfMapControl) name it in their signatures, so the WinForms classes that implement them
// load only where the type resolves. Nothing in WinForms code creates one; the WPF map parts stay compile-only.
namespace System.Windows.Controls
{
    /// <summary>
    /// A WPF drawing layer, as a type for the signatures that name it.
    /// </summary>
    public class Canvas
    {
    }
}
