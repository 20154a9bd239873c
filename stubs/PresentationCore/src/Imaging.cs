// Stand-in for WPF's bitmap types (PresentationCore), which Mono lacks: ZalbeNex.GIS.Controls's AdditionalMonitoringForm keeps its
// vehicle images for WPF maps in static fields of these types, so the WinForms window loads only where they
// resolve. Nothing in WinForms code creates one.
namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// A WPF bitmap, as a type for the fields that name it.
    /// </summary>
    public class BitmapSource
    {
    }

    /// <summary>
    /// A WPF bitmap read from a stream or a file, as a type for the fields that name it.
    /// </summary>
    public class BitmapImage : BitmapSource
    {
    }
}
