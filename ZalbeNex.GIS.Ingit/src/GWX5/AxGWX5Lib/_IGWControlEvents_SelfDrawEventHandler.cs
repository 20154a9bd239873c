/*
 * SelfDraw handler taking a sender and an event object, unlike the GWX5 delegate that takes raw
 * ints.
 */
namespace ZalbeNex.GIS.Ingit.GWX5.AxGWX5Lib
{
    public delegate void _IGWControlEvents_SelfDrawEventHandler(object sender, _IGWControlEvents_SelfDrawEvent e);
}
