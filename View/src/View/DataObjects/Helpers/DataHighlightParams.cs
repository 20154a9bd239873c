using System.Windows.Media;

namespace View.DataObjects.Helpers
{
  /// <summary>
  /// Shared styling constants for selected map objects.
  /// </summary>
  public class DataHighlightParams
  {
    public static double BorderCornerRadius { get { return 3.0; } }
    public static Color HighlightColor
    {
      get
      {
        return Colors.Red;
        }
    }
    public static int HighlightZIndex
    {
      // Well above line Z indices, which are the thickness times 10.
      get { return 1000; }
    }
    public static int NormalZIndex
    {
      get { return 0; }
    }
    /// <summary> Маска выделенной надписи - как широко обводить красной каймой выделенный объект </summary>
    public static double SelectedBorderThickness
    {
      get { return 3.0; }
    }
  }//class
}
