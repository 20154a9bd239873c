/*
 * SelfDraw callback taking hDC and the rectangle edges as plain ints, so the name clashes with
 * AxGWX5Lib's delegate.
 */
namespace ZalbeNex.GIS.Ingit.GWX5 {
    public delegate void _IGWControlEvents_SelfDrawEventHandler(int hDC, int left, int top, int right, int bottom);
}
