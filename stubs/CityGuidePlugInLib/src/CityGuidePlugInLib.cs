// Stands in for CityGuidePlugInLib, the COM type library of the MIT CityGuide map component's objects (its charts'
// catalogue, address search, routing, traffic jams, settings and coordinate converter), which no machine here has:
// the interfaces with the members the map plug-in calls. Only the component hands out these objects, and the
// component (AxCityGuideControlLib's ActiveX wrapper) cannot run without COM, so nothing implements them here. Coordinates are in
// radians, as the component gives them.
namespace CityGuidePlugInLib
{
    /// <summary> The component's display settings. </summary>
    public interface IContextSettings
    {
        /// <summary> How traffic jams show (3: on the map). </summary>
        int ShowJamsMode { get; set; }

        bool IsJamsOnlyOnActiveChart { get; set; }
    }

    /// <summary> The traffic jams on the map. </summary>
    public interface IJams
    {
        /// <summary> Jams are fetched and shown as they change. </summary>
        bool AutoApplying { get; set; }

        /// <summary> Hides the jams. </summary>
        void Drop();
    }

    /// <summary> The catalogue of the charts (maps) inserted in the component. </summary>
    public interface ICatalog
    {
        object GetActiveChartInfo();

        void RemoveAllCharts();

        /// <summary> The chart (IChart) at a point, or null. </summary>
        object GetChartInfoByPosition(double lat, double lon);

        object GetChartInfoByNumber(uint number);
    }

    /// <summary> A chart: its file, title, area and address index. </summary>
    public interface IChart
    {
        string Path { get; }

        string LocalTitle { get; }

        /// <summary> The chart's address index (IAddressInfo), or null. </summary>
        object AddressInfo();

        void GetGeoArea(out double north, out double south, out double west, out double east);
    }

    /// <summary>
    /// A chart's streets and houses: a street by its index, a house by the street's index and its own (-1: the
    /// street itself).
    /// </summary>
    public interface IAddressInfo
    {
        int GetStreetsCount();

        int GetHousesCount(int street);

        string GetTitle(int street, int house);

        /// <summary> The house's place (GeoDataServerLib.IGeoPoint). </summary>
        object GetPosition(int street, int house);

        /// <summary> The street nearest to a point within a distance, or -1. </summary>
        int GetNearestStreet(double lat, double lon, int maxDistance);

        int GetNearestHouse(int street, double lat, double lon, int maxDistance);

        /// <summary> Shows the street or house on the map, and highlights it. </summary>
        void Overview(int street, int house);

        void Highlight(int street, int house);
    }

    /// <summary> Converts many points at once. </summary>
    public interface ICoordinateConverter
    {
        /// <summary> Screen points {x, y, ...} of geographic ones {lat, lon, ...}. </summary>
        object GeoToScreenArray(object geos);
    }

    /// <summary> The component's route: its start, intermediate points and finish. </summary>
    public interface IRoute
    {
        void Drop();

        void SetStart(double lat, double lon);

        void AddPoint(double lat, double lon);

        void SetFinish(double lat, double lon);

        void SetRouteType(int routeType);

        void SetDrawMode(int drawMode);

        /// <summary> The calculated route (IRouteInfo). </summary>
        object GetRouteInfo();
    }

    /// <summary> A calculated route: its length, time, track and points. </summary>
    public interface IRouteInfo
    {
        double GetDistance();

        double GetTime();

        /// <summary> The track as {lat, lon, ...}. </summary>
        object GetTrack();

        int GetNumberOfPoints();

        /// <summary> A point of the route (IRoutePointInfo). </summary>
        object GetPoint(int index);
    }

    /// <summary> A point of a calculated route: its kind (0 start, 1 finish) and place. </summary>
    public interface IRoutePointInfo
    {
        int GetType();

        double GetLat();

        double GetLon();
    }
}
