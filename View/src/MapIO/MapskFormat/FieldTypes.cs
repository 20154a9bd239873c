/*
 * Byte-sized field identifiers numbered from 0; _FakeMaxValue follows the last real field, so it
 * equals their count.
 */
namespace MapIO.MapskFormat
{
    public enum FieldTypes : byte
    {
        Map_Id = 0,
        Type,
        Label,
        EndLevel,
        CityIdx,
        Data,
        CountryName,
        RegionName,
        CityName,
        HouseNumber,
        StreetDesc,
        RoadID,
        RouteParams,
        RouteParamExt,
        _FakeMaxValue
    }
}
