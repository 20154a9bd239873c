namespace ZalbeNex.Data.MapZones
{
	/// <summary>
	/// Represents the method that will handle data change related events
	/// </summary>
	public delegate void MapZoneChangedEventHandler(object sender, MapZoneChangedEventArgs e);

	/// <summary>
	/// Represents the method that will handle data change related events
	/// </summary>
	public delegate void MapZoneEventHandler(object sender, MapZoneEventArgs e);
}
