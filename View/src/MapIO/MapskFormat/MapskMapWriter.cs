/*
 * Writes a MapHeader and a MapObjects collection in the typed-value layout that MapskMapReader
 * parses. ConvertToMapskFormat stores the given ITypeWriter in _typeWriter for every helper to
 * use, writes the header, then the Countries, Regions and Cities blocks (each a type byte, a
 * ushort count and the entries), then one record per POI, polygon and polyline. Object records are
 * a type byte followed by tagged fields, with optional fields left out when they hold their empty
 * marker (null, -1, or an EndLevel not above 0). Any exception is rethrown as an AssertException
 * keeping only its message, and the writer is closed only after a successful write.
 */
using System;
using System.Collections.Generic;

using MapData;
using MapData.ObjectData;
using MapData.Objects;
using MapData.AddrObjects;
using Data;
using MyLib;
using MyLib.IO;

namespace MapIO.MapskFormat
{
	public class MapskMapWriter
	{
		/// <summary>
		/// Set at the start of each ConvertToMapskFormat call and used by all the helpers during
		/// that call.
		/// </summary>
		private ITypeWriter _typeWriter;

		/// <summary>
		/// Index and RegionIndex are cast to ushort, so values must stay within 0..65535; for
		/// example, 70000 would be written as 4464.
		/// </summary>
		private void cityToMapsk(City city)
		{
			_typeWriter.Write((ushort)city.Index);
			_typeWriter.Write(city.Name);
			_typeWriter.Write((ushort)city.RegionIndex);
		}

		public void ConvertToMapskFormat(ITypeWriter typeWriter, MapHeader mapHeader, MapObjects mapObjects)
		{
			_typeWriter = typeWriter;

			jobEntry(mapHeader, mapObjects);

			_typeWriter.Close();
		}

		private void countryToMapsk(Country country)
		{
			_typeWriter.Write((ushort)country.Index);
			_typeWriter.Write(country.Name);
		}

		/// <summary>
		/// Writes the Data tag followed by exactly the layout readDataNodes reads. The node count
		/// is written as a ushort, so a data set must have at most 65535 nodes for the count to
		/// match the pairs that follow.
		/// </summary>
		private void dataToMapsk(byte dataBaseLevel, AData aData)
		{
			_typeWriter.Write((byte)FieldTypes.Data);
			_typeWriter.Write(dataBaseLevel);
			_typeWriter.Write((ushort)aData.Nodes.Count);
			foreach(Node node in aData.Nodes)
			{
				_typeWriter.Write((double)node.Lat);
				_typeWriter.Write((double)node.Lon);
			}
		}

		private void jobEntry(MapHeader mapHeader, MapObjects mapObjects)
		{
			try
			{
				mapHeaderToMapsk(mapHeader);
				mapObjectsToMapsk(mapObjects);
			}
			catch(Exception e)
			{
				throw new AssertException(e.Message);
			}
		}

		private void levelSettingToMapsk(LevelSetting levelSetting)
		{
			_typeWriter.Write(levelSetting.Index);
			_typeWriter.Write(levelSetting.StartRangeBit);
			_typeWriter.Write(levelSetting.EndRangeBit);
		}

		private void mapHeaderToMapsk(MapHeader header)
		{
			_typeWriter.Write(header.Name	!= null	? header.Name		: "");
			_typeWriter.Write(header.Copyright	!= null	? header.Copyright	: "");
			_typeWriter.Write(header.LevelCount);

			foreach (LevelSetting lSetting in header.LevelSettings)
			{
				levelSettingToMapsk(lSetting);
			}
		}

		/// <summary>
		/// The three address blocks are written even when empty (count 0), so the reader always
		/// finds at least the Countries type byte after the header. The reader dispatches on type
		/// bytes, so this order is the one produced, not one it requires.
		/// </summary>
		private void mapObjectsToMapsk(MapObjects mapObjects)
		{
			_typeWriter.Write((byte)ObjectTypes.Countries);
			_typeWriter.Write((ushort)mapObjects.Countries.Count);
			foreach (var country in mapObjects.Countries.Values)
			{
				countryToMapsk(country);
			}

			_typeWriter.Write((byte)ObjectTypes.Regions);
			_typeWriter.Write((ushort)mapObjects.Regions.Count);
			foreach (var region in mapObjects.Regions.Values)
			{
				regionToMapsk(region);
			}

			_typeWriter.Write((byte)ObjectTypes.Cities);
			_typeWriter.Write((ushort)mapObjects.Cities.Count);
			foreach(var city in mapObjects.Cities.Values)
			{
				cityToMapsk(city);
			}

			foreach (POI poiObj in mapObjects.POIs.Values)
			{
				poiObjectToMapsk(poiObj);
			}

			foreach (POLYGON polygonObj in mapObjects.POLYGONs.Values)
			{
				polygonObjectToMapsk(polygonObj);
			}

			foreach (POLYLINE polylineObj in mapObjects.POLYLINEs.Values)
			{
				polylineObjectToMapsk(polylineObj);
			}
		}

		/// <summary>
		/// Type is the only shared field that is always written. The reader dispatches by tag, so
		/// the order of these fields is free, but a field left out here keeps whatever value a new
		/// object has on reading.
		/// </summary>
		private void objectToMapsk(AObject aObj)
		{
			if (aObj.StreetDesc != null)
			{
				_typeWriter.Write((byte)FieldTypes.StreetDesc);
				_typeWriter.Write(aObj.StreetDesc);
			}

			if (aObj.HouseNumber != null)
			{
				_typeWriter.Write((byte)FieldTypes.HouseNumber);
				_typeWriter.Write(aObj.HouseNumber);
			}

			if (aObj.Object_Id != -1)
			{
				_typeWriter.Write((byte)FieldTypes.Map_Id);
				_typeWriter.Write(aObj.Object_Id);
			}

			_typeWriter.Write((byte)FieldTypes.Type);
			_typeWriter.Write(aObj.Type);

			if (aObj.Label != null)
			{
				_typeWriter.Write((byte)FieldTypes.Label);
				_typeWriter.Write(aObj.Label);
			}

			if (aObj.CityIdx != -1)
			{
				_typeWriter.Write((byte)FieldTypes.CityIdx);
				_typeWriter.Write(aObj.CityIdx);
			}

			if (aObj.EndLevel > 0)
			{
				_typeWriter.Write((byte)FieldTypes.EndLevel);
				_typeWriter.Write(aObj.EndLevel);
			}
		}

		/// <summary>
		/// Each enumerated pair maps a level to its data sets. The level is cast to byte, so levels
		/// above 255 wrap, and every data set becomes its own Data field.
		/// </summary>
		private void poiObjectToMapsk(POI poiObj)
		{
			_typeWriter.Write((byte)ObjectTypes.Poi);
			objectToMapsk(poiObj);

			foreach (KeyValuePair<int, List<DataPOI>> kvp in poiObj)
			{
				int levelByte = kvp.Key;

				foreach (DataPOI poiData in kvp.Value)
				{
					dataToMapsk((byte)levelByte, poiData);
				}
			}
		}

		private void polygonObjectToMapsk(POLYGON polygonObj)
		{
			_typeWriter.Write((byte)ObjectTypes.Polygon);
			objectToMapsk(polygonObj);

			foreach (KeyValuePair<int, List<DataPOLYGON>> kvp in polygonObj)
			{
				int levelByte = kvp.Key;

				foreach (DataPOLYGON polygonData in kvp.Value)
				{
					dataToMapsk((byte)levelByte, polygonData);
				}
			}
		}

		/// <summary>
		/// Polyline-specific fields come after the shared ones and use the same rule: each is
		/// skipped when it holds its empty marker.
		/// </summary>
		private void polylineObjectToMapsk(POLYLINE polylineObj)
		{
			_typeWriter.Write((byte)ObjectTypes.Polyline);
			objectToMapsk(polylineObj);

			if (polylineObj.RoadID != -1)
			{
				_typeWriter.Write((byte)FieldTypes.RoadID);
				_typeWriter.Write(polylineObj.RoadID);
			}

			if (polylineObj.RouteParams != null)
			{
				_typeWriter.Write((byte)FieldTypes.RouteParams);
				_typeWriter.Write(polylineObj.RouteParams);
			}

			if (polylineObj.RouteParamExt != -1)
			{
				_typeWriter.Write((byte)FieldTypes.RouteParamExt);
				_typeWriter.Write(polylineObj.RouteParamExt);
			}

			foreach (KeyValuePair<int, List<DataPOLYLINE>> kvp in polylineObj)
			{
				int levelByte = kvp.Key;

				foreach (DataPOLYLINE polylineData in kvp.Value)
				{
					dataToMapsk((byte)levelByte, polylineData);
				}
			}
		}

		/// <summary>
		/// Mirrors readRegions: a ushort id, a name, and a ushort country index.
		/// </summary>
		private void regionToMapsk(Region region)
		{
			_typeWriter.Write((ushort)region.Index);
			_typeWriter.Write(region.Name);
			_typeWriter.Write((ushort)region.CountryIndex);
		}
	}
}
