namespace ZalbeNex.GIS.PolishFormat
{
    /// <summary>
    /// What IMapControl.MapAttached tells: 0 means no map is attached.
    /// </summary>
    public enum MapPresent
    {
        MAP_PRESENT_HAS_MAP = 1
    }
}
