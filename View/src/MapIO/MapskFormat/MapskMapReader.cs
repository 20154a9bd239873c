using System;
using System.Collections.Generic;

using MapData;
using MapData.AddrObjects;
using MapData.ObjectData;
using MapData.Objects;
using Data;
using MyLib;
using MyLib.IO;
using System.ComponentModel;

namespace MapIO.MapskFormat
{
	public class MapskMapReader : IMapReader
	{
		/// <summary>
		/// Its three events are wired in initBackgroundWorker, which the constructor calls before
		/// any read can start.
		/// </summary>
		private BackgroundWorker _bgWorker = new BackgroundWorker();
		/// <summary>
		/// Written on the worker thread by jobEntry and read in the completion handler, which
		/// BackgroundWorker raises only after DoWork has returned.
		/// </summary>
		private MapHeader _mapHeader;
		private MapObjects _mapObjects;
		/// <summary>
		/// The last whole percent reported, starting at 0, so the first report happens once reading
		/// reaches 1%.
		/// </summary>
		private int _oldReadPercent;
		private ITypeReader _reader;
		private bool _readyToRead;

		public MapskMapReader(ITypeReader reader)
		{
			_reader = reader;

			initialize();
		}

		#region Events

		public event MyEventHandler<IMapReader, MapHeader, MapObjects> Completed;

		public event MyEventHandler<IMapReader, Exception> Failed;

		public event MyEventHandler<double> ProgressChanged;

		#endregion Events

		#region Methods

		/// <summary>
		/// Runs on a thread-pool thread. BackgroundWorker catches any exception thrown here and
		/// delivers it as e.Error to _bgWorker_RunWorkerCompleted.
		/// </summary>
		private void _bgWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			jobEntry();
		}

		private void _bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (ProgressChanged != null)
				ProgressChanged(e.ProgressPercentage);
		}

		/// <summary>
		/// Failed and Completed are exclusive: after an error the partly filled header and objects
		/// are never passed on.
		/// </summary>
		private void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				if (Failed != null)
					Failed(this, e.Error);
				return;
			}
			if (Completed != null)
				Completed(this, _mapHeader, _mapObjects);
		}

		/// <summary>
		/// Reads the value of a field that every object kind shares into aObj and returns true. Any
		/// other field code returns false without consuming bytes, and callers take that byte as
		/// the first byte of the next record. A failed read of the value throws instead of
		/// returning false.
		/// </summary>
		private bool checkBaseObject(AObject aObj, FieldTypes fieldType)
		{
			switch (fieldType)
			{
				case FieldTypes.Map_Id:
					if (_reader.Read(out aObj.Object_Id) == false)
						throw new AssertException("Error reading object's " + fieldType.ToString());
					return true;

				case FieldTypes.Type:
					int value;
					if (_reader.Read(out value) == false)
						throw new AssertException("Error reading object's " + fieldType.ToString());
					aObj.Type = value;
					return true;

				case FieldTypes.Label:
					if (_reader.Read(out aObj.Label) == false)
						throw new AssertException("Error reading object's " + fieldType.ToString());
					return true;

				case FieldTypes.CityIdx:
					if (_reader.Read(out aObj.CityIdx) == false)
						throw new AssertException("Error reading object's " + fieldType.ToString());
					return true;

				case FieldTypes.EndLevel:
					if (_reader.Read(out aObj.EndLevel) == false)
						throw new AssertException("Error reading object's " + fieldType.ToString());
					return true;

				case FieldTypes.HouseNumber:
					if (_reader.Read(out aObj.HouseNumber) == false)
						throw new AssertException("Error reading object's " + fieldType.ToString());
					return true;

				case FieldTypes.StreetDesc:
					if (_reader.Read(out aObj.StreetDesc) == false)
						throw new AssertException("Error reading object's " + fieldType.ToString());
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// WorkerReportsProgress must be true, or every ReportProgress call in updateProgressState
		/// throws InvalidOperationException.
		/// </summary>
		private void initBackgroundWorker()
		{
			_bgWorker.RunWorkerCompleted += _bgWorker_RunWorkerCompleted;
			_bgWorker.ProgressChanged += _bgWorker_ProgressChanged;
			_bgWorker.DoWork += _bgWorker_DoWork;
			_bgWorker.WorkerReportsProgress = true;
		}

		private void initialize()
		{
			initBackgroundWorker();

			_readyToRead = true;
		}

		/// <summary>
		/// Any exception from either read is rethrown as an AssertException that keeps only the
		/// message, behind a "Map format error: " prefix. _reader.Close runs only when both reads
		/// succeed.
		/// </summary>
		private void jobEntry()
		{
			try
			{
				_mapHeader = readMapHeader();
				_mapObjects = readMapObjects();
			}
			catch (Exception e)
			{
				throw new AssertException("Map format error: " + e.Message);
			}

			_reader.Close();
		}

		/// <summary>
		/// Returns at once; the result arrives through the Completed or Failed event.
		/// </summary>
		public void ReadAcync()
		{
			if (_readyToRead == false)
			{
				const string msg = "This object can be used only once!";
				throw new Exception(msg);
			}

			_bgWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Layout: a ushort count, then for each city a ushort id, a string name and a ushort
		/// region index. The trailing read fetches the next record's type byte, and isNextByte is
		/// false at the end of the stream, which stops the main loop. A repeated id makes
		/// Dictionary.Add throw.
		/// </summary>
		private void readCities(Dictionary<int, City> cities, out byte nextByte, out bool isNextByte)
		{
			ushort citiesCount;
			string errMsgSkelet = "Error reading Cities";
			if (_reader.Read(out citiesCount) == false)
				throw new AssertException(errMsgSkelet);
			for (int i = 0; i < citiesCount; i++)
			{
				ushort id;
				if (_reader.Read(out id) == false)
					throw new AssertException(errMsgSkelet);
				string name;
				if (_reader.Read(out name) == false)
					throw new AssertException(errMsgSkelet);

				ushort regionIndex;
				if (_reader.Read(out regionIndex) == false)
					throw new AssertException(errMsgSkelet);

				cities.Add(id, new MapData.AddrObjects.City(id, regionIndex, name));
			}
			isNextByte = _reader.Read(out nextByte);
		}

		/// <summary>
		/// Same layout as readCities but with no parent index: a ushort count, then a ushort id and
		/// a string name per country.
		/// </summary>
		private void readCountries(Dictionary<int, Country> countries, out byte nextByte, out bool isNextByte)
		{
			ushort Count;
			string errMsgSkelet = "Error reading Countries.";
			if (_reader.Read(out Count) == false)
				throw new AssertException(errMsgSkelet);
			for (int i = 0; i < Count; i++)
			{
				ushort id;
				if (_reader.Read(out id) == false)
					throw new AssertException(errMsgSkelet);
				string name;
				if (_reader.Read(out name) == false)
					throw new AssertException(errMsgSkelet);
				countries.Add(id, new Country(id, name));
			}
			isNextByte = _reader.Read(out nextByte);
		}

		/// <summary>
		/// Layout after a Data tag: a byte base level, a ushort node count, then one latitude and
		/// one longitude double per node. For example, a count of 2 reads four doubles, and a count
		/// of 0 gives an empty list.
		/// </summary>
		private void readDataNodes(out List<Node> nodes, out byte baseLevel)
		{
			if (_reader.Read(out baseLevel) == false)
				throw new AssertException("Error reading dataBaseLevel.");
			ushort nodeCount;
			if (_reader.Read(out nodeCount) == false)
				throw new AssertException("Error reading nodeCount.");
			nodes = new List<Node>(nodeCount);
			for (ushort i = 0; i < nodeCount; i++)
			{
				double lat;
				if (_reader.Read(out lat) == false)
					throw new AssertException("Error reading Lat.");
				double lon;
				if (_reader.Read(out lon) == false)
					throw new AssertException("Error readign Lon.");
				nodes.Add(new Node((Lat)lat, (Lon)lon));
			}
		}

		/// <summary>
		/// Overwrites entries that already exist in the list, so the number of settings read is
		/// levelSettings.Count and not a count taken from the stream. Each entry is three values in
		/// the order Index, StartRangeBit, EndRangeBit.
		/// </summary>
		private void readLevelSettings(List<LevelSetting> levelSettings)
		{
			for (int i = 0; i < levelSettings.Count; i++)
			{
				LevelSetting ls = levelSettings[i];

				if (_reader.Read(out ls.Index) == false)
					throw new AssertException("Error reading Index for LevelSettings[" + i + "].");

				if (_reader.Read(out ls.StartRangeBit) == false)
					throw new AssertException("Error reading StartRangeBit for LevelSettings[" + i + "].");

				if (_reader.Read(out ls.EndRangeBit) == false)
					throw new AssertException("Error reading EndRangeBit for LevelSettings[" + i + "].");
			}
		}

		/// <summary>
		/// The field order matches MapskMapWriter.mapHeaderToMapsk, and readMapObjects expects the
		/// stream to be positioned just after these fields.
		/// </summary>
		private MapHeader readMapHeader()
		{
			MapHeader mapHeader = new MapHeader();

			if (_reader.Read(out mapHeader.Name) == false)
				throw new AssertException("Error reading map's Name.");

			if (_reader.Read(out mapHeader.Copyright) == false)
				throw new AssertException("Error reading map's Copyright.");

			int levelCount;
			if (_reader.Read(out levelCount) == false)
				throw new AssertException("Error reading map's LevelCount.");
			mapHeader.LevelCount = levelCount;

			readLevelSettings(mapHeader.LevelSettings);

			return mapHeader;
		}

		/// <summary>
		/// Loops over records until a record reader reports the end of the stream. Any byte that is
		/// not a known object type aborts the whole read. POIs, polygons and polylines are keyed by
		/// Object_Id, so two objects of one kind with the same id throw from Dictionary.Add.
		/// </summary>
		private MapObjects readMapObjects()
		{
			byte nextByte;

			//сами объекты
			MapObjects mapObjs = new MapObjects();

			// Starts true so the loop handles the byte read just below.
			bool isNextByte = true;

			// A stream that ends right after the header is rejected, because no record type can be
			// read.
			if (_reader.Read(out nextByte) == false)
			{
				throw new AssertException("Error: Map Objects are not found.");
			}

			while (isNextByte)
			{
				// The cast does not validate; values with no matching case reach the default
				// branch.
				ObjectTypes objectType = (ObjectTypes)nextByte;
				switch (objectType)
				{
					case ObjectTypes.Poi:
						POI poiObj = readPOI(out nextByte, out isNextByte);
						mapObjs.POIs.Add(poiObj.Object_Id, poiObj);
						break;

					case ObjectTypes.Polygon:
						POLYGON polygonObj = readPOLYGON(out nextByte, out isNextByte);
						mapObjs.POLYGONs.Add(polygonObj.Object_Id, polygonObj);
						break;

					case ObjectTypes.Polyline:
						POLYLINE polylineObj = readPOLYLINE(out nextByte, out isNextByte);
						mapObjs.POLYLINEs.Add(polylineObj.Object_Id, polylineObj);
						break;

					case ObjectTypes.Countries:
						readCountries(mapObjs.Countries, out nextByte, out isNextByte);
						break;

					case ObjectTypes.Regions:
						readRegions(mapObjs.Regions, out nextByte, out isNextByte);
						break;

					case ObjectTypes.Cities:
						readCities(mapObjs.Cities, out nextByte, out isNextByte);
						break;

					default:
						throw new AssertException("Unknown map-object type '" + objectType +"'");
				}
				// Called after every record, plus once after the loop, so the final percentage is
				// also reported.
				updateProgressState();
			}
			updateProgressState();

			return mapObjs;
		}

		/// <summary>
		/// Reads tagged fields until it meets a code that is neither Data nor a shared field, then
		/// returns with that code in nextByte and isNextByte true. For example: POI type byte, Type
		/// tag plus int, Data tag plus nodes, then a Polygon byte, which checkBaseObject rejects
		/// and so ends the POI. This only works if no object-type code equals a field code handled
		/// here. If the stream ends inside the loop, isNextByte stays false.
		/// </summary>
		private POI readPOI(out byte nextByte, out bool isNextByte)
		{
			isNextByte = false;
			POI poiObj = new POI();

			if (_reader.Read(out nextByte) == false)
				throw new AssertException("Error reading POI.");

			do
			{
				FieldTypes fieldType = (FieldTypes)nextByte;
				switch (fieldType)
				{
					case FieldTypes.Data:
						readPoiDataSet(poiObj);
						break;

					default:
						if (checkBaseObject(poiObj, fieldType) == false)
						{
							isNextByte = true;
							return poiObj;
						}
						break;
				}
			} while (_reader.Read(out nextByte));

			return poiObj;
		}

		/// <summary>
		/// Each Data field produces one DataPOI, registered under the base level read with its
		/// nodes.
		/// </summary>
		private void readPoiDataSet(POI poiObj)
		{
			List<Node> dataNodes;
			byte baseLevel;
			readDataNodes(out dataNodes, out baseLevel);
			DataPOI poiData = new DataPOI(dataNodes, poiObj);
			poiObj.AddData(baseLevel, poiData);
		}

		/// <summary>
		/// Same field loop as readPOI, with Data fields becoming DataPOLYGON sets.
		/// </summary>
		private POLYGON readPOLYGON(out byte nextByte, out bool isNextByte)
		{
			isNextByte = false;
			POLYGON polygonObj = new POLYGON();

			if (_reader.Read(out nextByte) == false)
				throw new AssertException("Error reading POLYGON.");

			do
			{
				FieldTypes fieldType = (FieldTypes)nextByte;
				switch (fieldType)
				{
					case FieldTypes.Data:
						readPolygonDataSet(polygonObj);
						break;

					default:
						if (checkBaseObject(polygonObj, fieldType) == false)
						{
							isNextByte = true;
							return polygonObj;
						}
						break;
				}
			} while (_reader.Read(out nextByte));

			return polygonObj;
		}

		private void readPolygonDataSet(POLYGON polygonObj)
		{
			List<Node> dataNodes;
			byte baseLevel;
			readDataNodes(out dataNodes, out baseLevel);
			DataPOLYGON polygonData = new DataPOLYGON(dataNodes, polygonObj);
			polygonObj.AddData(baseLevel, polygonData);
		}

		/// <summary>
		/// Like readPOI, but RoadID, RouteParams and RouteParamExt are matched before the shared
		/// fields, so these codes also continue the object and do not end it.
		/// </summary>
		private POLYLINE readPOLYLINE(out byte nextByte, out bool isNextByte)
		{
			isNextByte = false;
			POLYLINE polylineObj = new POLYLINE();

			if (_reader.Read(out nextByte) == false)
				throw new AssertException("Error reading POI.");

			do
			{
				FieldTypes fieldType = (FieldTypes)nextByte;
				switch (fieldType)
				{
					case FieldTypes.RoadID:
						if (_reader.Read(out polylineObj.RoadID) == false)
							throw new AssertException("Error reading POLYLINE's RoadID.");
						break;

					case FieldTypes.RouteParams:
						if (_reader.Read(out polylineObj.RouteParams) == false)
							throw new AssertException("Error reading POLYLINE's RouteParams.");
						break;

					case FieldTypes.RouteParamExt:
						if (_reader.Read(out polylineObj.RouteParamExt) == false)
							throw new AssertException("Error reading POLYLINE's RouteParamExt.");
						break;

					case FieldTypes.Data:
						readPolylineDataSet(polylineObj);
						break;

					default:
						if (checkBaseObject(polylineObj, fieldType) == false)
						{
							isNextByte = true;
							return polylineObj;
						}
						break;
				}
			} while (_reader.Read(out nextByte));

			return polylineObj;
		}

		private void readPolylineDataSet(POLYLINE polylineObj)
		{
			List<Node> dataNodes;
			byte baseLevel;
			readDataNodes(out dataNodes, out baseLevel);
			DataPOLYLINE polylineData = new DataPOLYLINE(dataNodes, polylineObj);
			polylineObj.AddData(baseLevel, polylineData);
		}

		/// <summary>
		/// Same layout as readCities, with each region's trailing ushort being its country index.
		/// </summary>
		private void readRegions(Dictionary<int, Region> regions, out byte nextByte, out bool isNextByte)
		{
			ushort regionsCount;
			string errMsgSkelet = "Error reading Regions.";
			if (_reader.Read(out regionsCount) == false)
				throw new AssertException(errMsgSkelet);
			for (int i = 0; i < regionsCount; i++)
			{
				ushort id;
				if (_reader.Read(out id) == false)
					throw new AssertException(errMsgSkelet);
				string name;
				if (_reader.Read(out name) == false)
					throw new AssertException(errMsgSkelet);

				ushort countryIndex;
				if (_reader.Read(out countryIndex) == false)
					throw new AssertException(errMsgSkelet);

				regions.Add(id, new Region(id, countryIndex, name));
			}
			isNextByte = _reader.Read(out nextByte);
		}

		/// <summary>
		/// Truncates the percentage and reports only after a gain of at least one whole point. For
		/// example, with 12 stored, 12.9 truncates to 12 and nothing is sent, while 13.2 sends 13
		/// and stores it. A falling percentage never triggers a report.
		/// </summary>
		private void updateProgressState()
		{
			int new_percent = (int)(_reader.ReadPercentage);
			if ((new_percent - _oldReadPercent) >= 1)
			{
				_bgWorker.ReportProgress(new_percent);
				_oldReadPercent = new_percent;
			}
		}

		#endregion Methods
	}
}
