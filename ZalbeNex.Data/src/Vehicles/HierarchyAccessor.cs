namespace ZalbeNex.Data.Vehicles
{
    /// <summary>
    /// The vehicle that the user selected last in the program's vehicle lists.
    /// </summary>
    public static class HierarchyAccessor
    {
        public static Vehicle LastSelectedVehicle { get; set; }
    }
}
