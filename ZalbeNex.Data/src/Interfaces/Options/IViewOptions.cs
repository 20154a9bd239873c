/*
 * Display options: route auto-close, active-vehicle-only and zone display, sound alarm, icon
 * scale, colours for online, backlog, offline and satellite states, online and offline time spans,
 * a speed precision flag and a ColoredSatellites flag.
 */
using System;
using System.Drawing;

namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IViewOptions : IOptions
	{
		bool AutoCloseRoute { get; }
		bool ShowOnlyActiveVehicle { get; }

		bool ShowZones { get; }

		bool IsSoundAlarm { get; }

		double VehicleIconsScale { get; }

		Color OnlineColor { get; }

		Color BacklogColor { get; }

		Color OfflineColor { get; }

		Color SatellitesOkColor { get; }

		Color SatellitesNoColor { get; }

		TimeSpan TimeOnline { get; }
		TimeSpan TimeOffline { get; }

		bool ShowIncreasedSpeedPrecision { get; }

		bool ColoredSatellites { get; }
	}
}
