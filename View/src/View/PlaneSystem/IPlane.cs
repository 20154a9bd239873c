/*
 * Contract for converting among nodes, map metres and screen pixels, both as absolute positions
 * and as lengths. It also exposes the current bounding box, scale and screen size, and it raises
 * PropertyChanged.
 */
using System.ComponentModel;
using System.Windows;
using Data;
using Vector = Data.Vector;

namespace View.PlaneSystem
{
    public interface IPlane : INotifyPropertyChanged
    {
        BoundingBox ActualBoundingBox { get; }
        double ScaleMPerMm { get; }
        Size ScreenSize { get; }

        double Get_MPerMmScale_For_MetresLen_Fit_PixelsLen(double mLen, double pxLen);
        double MetreToPixelLength(double m);

        Node MapMetresToMapNode(Vector m);
        Point MapMToScreenPx(Vector m);
        Vector MapNodeToMapMetres(Node n);
        Point MapNodeToScreenPx(Node n);
        Point MetresToPixelsLength(Vector m);
        Point NodeToPixelsLength(Node n);
        Vector PixelsToMetresLength(Point p);
        Node PixelsToNodeLength(Point p);
        Vector ScreenPxToMapMetres(Point p);
        Node ScreenPxToMapNode(Point p);

    }
}
