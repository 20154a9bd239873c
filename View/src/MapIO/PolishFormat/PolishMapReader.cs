/*
 * Reads a Polish-format text map line by line into a MapHeader and a MapObjects collection, then
 * reports the result through events. ReadAcync sends header lines to HeaderParser up to the
 * [END-IMG ID] line, then scans the remaining lines for section tags. Each tag is handed to a
 * Process method, which reads on to that section's end tag. POIs, polygons and polylines read with
 * Object_Id -1 are held back. Once the whole file is read, they get fresh IDs above 1000000, and
 * _usedIDs keeps those IDs apart from the ones found in the file. Completed, Failed and
 * ProgressChanged callbacks are queued on the calling thread's Dispatcher, not raised directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using MapData;
using MapData.AddrObjects;
using MapData.Objects;
using MapIO.PolishFormat.Parser;
using MyLib;
using MyLib.IO;

namespace MapIO.PolishFormat
{
    /// <summary>
    /// Single-use: _readyToRead allows one ReadAcync per instance, and the ID and idless-object
    /// state is never reset.
    /// </summary>
    public class PolishMapReader : IMapReader
    {
        /// <summary>
        /// Minimum rise in the whole-number percentage before another ProgressChanged is queued;
        /// with 1, there is at most one notification per percent.
        /// </summary>
        private const int ProgressRateNotificationPerLine = 1;

        /// <summary>
        /// Source of all lines; it also supplies the current line and line number for
        /// MapParserException and the percentage for progress.
        /// </summary>
        private readonly ITextReader _lineReader;
        private MapHeader _mapHeader;
        private MapObjects _mapObjects;
        /// <summary>
        /// Truncated percentage at which progress was last handled; starts at 0.
        /// </summary>
        private int _progressLastNotificationCount;

        public event MyEventHandler<IMapReader, MapHeader, MapObjects> Completed;
        public event MyEventHandler<IMapReader, Exception> Failed;
        public event MyEventHandler<double> ProgressChanged;

        /// <summary>
        /// Objects read without an ID wait here until CheckIdAssignment numbers them, after every
        /// explicit ID in the file has been recorded.
        /// </summary>
        private readonly List<POI> _idlessPOIs         = new List<POI>();
        private readonly List<POLYGON> _idlessPOLYGONs = new List<POLYGON>();
        private readonly List<POLYLINE> _idlessPOLYLINEs = new List<POLYLINE>();

        /// <summary>
        /// Last ID handed out; the search for generated IDs therefore starts at 1000001.
        /// </summary>
        private int _lastFreeId      = 1000000;

        /// <summary>
        /// Returns the first ID above _lastFreeId that is not in _usedIDs and records it as used,
        /// so two reads never return the same value. For example, if the file already used 1000001
        /// and 1000002, the first read returns 1000003 and the next starts from 1000004. It throws
        /// AssertException when the search reaches Int32.MaxValue and that value is taken.
        /// </summary>
        private int NextFreeId
        {
            get
            {
                int pretendent = _lastFreeId+1;
                while (_usedIDs.ContainsKey(pretendent))
                {
                    if (pretendent == Int32.MaxValue)
                    {
                        throw new AssertException("Int range exhausted while free ID was looked for!");
                    }
                    pretendent++;
                }
                _lastFreeId = pretendent;
                _usedIDs.Add(pretendent, pretendent);
                return pretendent;
            } 
        }

        /// <summary>
        /// Cleared by the first ReadAcync; any later call throws.
        /// </summary>
        private bool _readyToRead = true;
        /// <summary>
        /// One set of IDs for POIs, polygons and polylines together, filled from the file by
        /// AddUsedId and by NextFreeId; key and value are the same ID.
        /// </summary>
        private readonly Dictionary<int, int> _usedIDs = new Dictionary<int, int>();

        public PolishMapReader(ITextReader lineReader)
        {
            _lineReader = lineReader;
        }

        /// <summary>
        /// Parsing runs on the calling thread and finishes before this returns; only the event
        /// callbacks are queued on the dispatcher, to run later.
        /// </summary>
        public void ReadAcync()
        {
            if (!_readyToRead)
            {
                throw new Exception("This class is not implemented to read more than once.");
            }
            _readyToRead = false;
            Parse();
        }

        private void Parse()
        {
            try
            {
                // The culture must change before any parsing, so that later parsing of fractional
                // numbers on this thread accepts '.' as the decimal separator.
                ChangeFloatSeparator();
                ReadHeader();
                ReadObjects();
                // With no Completed subscriber, nothing is queued and the line reader is not
                // closed here.
                if (Completed == null)
                {
                    return;
                }
                // Closing the reader and raising Completed both happen later on the dispatcher,
                // after Parse has returned.
                Action action = () =>
                {
                    _lineReader.Close();
                    Completed(this, _mapHeader, _mapObjects);
                };

                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, action);
            }
            catch (Exception e)
            {
                // Any failure from the stages above is wrapped with the text and number of the
                // line the reader was on at that moment.
                MapParserException error = new MapParserException(e.Message, _lineReader.CurrentLine, _lineReader.LineNumber);
                // Without a Failed subscriber, the error goes to the caller of ReadAcync instead.
                if (Failed == null)
                {
                    throw error;
                }
                Action action = () =>
                {
                    _lineReader.Close();
                    Failed(this, error);
                };
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, action);
            }
        }
        
        /// <summary>
        /// Replaces the thread culture with a new culture of the same name whose decimal separator
        /// is '.'. The change stays on the thread after reading ends.
        /// </summary>
        private static void ChangeFloatSeparator()
        {
            System.Globalization.CultureInfo newCulture = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            newCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
        }

        /// <summary>
        /// Every line up to and including [END-IMG ID] goes to HeaderParser. If that line never
        /// appears, the whole file is taken as header and ReadObjects finds nothing left.
        /// </summary>
        private void ReadHeader()
        {
            try
            {
                _mapHeader = new MapHeader();
                string line = _lineReader.ReadNextLine();
                while (line != null)
                {
                    // The header is passed by ref, so HeaderParser may replace the _mapHeader
                    // object.
                    HeaderParser.Parse(line, ref _mapHeader);
                    CheckProgressChange();
                    if (line == "[END-IMG ID]")
                    {
                        break;
                    }
                    line = _lineReader.ReadNextLine();
                }
            }
            catch (Exception e)
            {
                // The failure is rethrown with only its message; Parse then adds the line details.
                throw new AssertException(e.Message);
            }
        }

        /// <summary>
        /// Each recognised tag hands control to a Process method that consumes lines up to its end
        /// tag, so this loop only sees lines between sections. IDs are assigned only after the last
        /// line, when all explicit IDs are known.
        /// </summary>
        private void ReadObjects()
        {
            try
            {
                _mapObjects = new MapObjects();
                string line = _lineReader.ReadNextLine();
                while (line != null)
                {
                    ParseObjectLine(line);
                    line = _lineReader.ReadNextLine();
                }
                CheckIdAssignment();
            }
            catch (Exception e)
            {
                throw new AssertException(e.Message);
            }
        }

        /// <summary>
        /// Blank lines, lines that start with ';' after trimming, and unknown tags are skipped.
        /// Each object kind accepts two tags, for example [POI] or [RGN10].
        /// </summary>
        private void ParseObjectLine(string line)
        {
            if (line == null)
            {
                return;
            }

            string trimmedLine = line.Trim();
            if (trimmedLine.Length == 0 || trimmedLine[0] == ';')
            {
                return;
            }

            switch (trimmedLine)
            {
                case "[POI]":
                case "[RGN10]":
                    ProcessPoi();
                    break;
                case "[POLYLINE]":
                case "[RGN40]":
                    ProcessPolyline();
                    break;
                case "[POLYGON]":
                case "[RGN80]":
                    ProcessPolygon();
                    break;
                case "[Countries]":
                    ProcessCountries();
                    break;
                case "[Regions]":
                    ProcessRegions();
                    break;
                case "[Cities]":
                    ProcessCities();
                    break;
                case "[ORG]":
                    ProcessOrg();
                    break;
            }
        }

        /// <summary>
        /// A City line sets the index from its key suffix and the name from its value. The next
        /// RegionIdx line supplies the region from its value, stores the City and resets the state.
        /// For example, suffix 5 followed by a region value of 2 stores City(5, 2, name) under key
        /// 5. While a City is pending, further City lines are ignored. A RegionIdx line with no
        /// City before it stores index -1 with a null name.
        /// </summary>
        private void ProcessCities()
        {
            string name = null;
            int cityIndex = -1;
            int regionIndex = -1;
            string line = _lineReader.ReadNextLine();
            while (line != null)
            {
                try
                {
                    line = line.Trim();
                    if (line == "[END-Cities]")
                    {
                        break;
                    }
                    string valueStr;
                    string suffix;

                    if (name == null && AParser.GetParamValueAndSuffix(line, "City", out valueStr, out suffix))
                    {
                        cityIndex = Int32.Parse(suffix);
                        name = valueStr;
                    }
                    else if (regionIndex == -1 && AParser.GetParamValueAndSuffix(line, "RegionIdx", out valueStr, out suffix))
                    {
                        regionIndex = Int32.Parse(valueStr);
                        _mapObjects.Cities.Add(cityIndex, new City(cityIndex, regionIndex, name));
                        regionIndex = cityIndex = -1;
                        name = null;
                    }
                }
                catch (Exception e)
                {
                    throw new MyLib.AssertException(e.Message);
                }
                line = _lineReader.ReadNextLine();
            }
        }

        /// <summary>
        /// Every line before [END-Countries] must match a Country entry, otherwise it throws; that
        /// includes blank and comment lines if the match rejects them. The key suffix becomes the
        /// index and the value becomes the code name.
        /// </summary>
        private void ProcessCountries()
        {
            string line = _lineReader.ReadNextLine();
            while (line != null)
            {
                try
                {
                    line = line.Trim();
                    if (line == "[END-Countries]")
                    {
                        break;
                    }
                    string codeNameStr;
                    string indexStr;
                    if (!AParser.GetParamValueAndSuffix(line, "Country", out codeNameStr, out indexStr))
                    {
                        throw new AssertException("Wrong country record at line = " + _lineReader.LineNumber);
                    }
                    int index = Int32.Parse(indexStr);
                    string codeName = codeNameStr;
                    Country value = new Country(index, codeName);
                    _mapObjects.Countries.Add(index, value);
                }
                catch (Exception e)
                {
                    throw new AssertException(e.Message);
                }
                line = _lineReader.ReadNextLine();
            }
        }

        /// <summary>
        /// Unlike the other sections, lines here are not trimmed, so the end tag must be exactly
        /// [END]. The ORG is stored only when that tag is seen; if the file ends first, it is
        /// dropped.
        /// </summary>
        private void ProcessOrg()
        {
            ORG org = new ORG();

            try
            {
                string line = _lineReader.ReadNextLine();
                while (line != null)
                {
                    if (line == "[END]")
                    {
                        AddOrg(org);
                        break;
                    }

                    OrgParser.Parse(line, org);
                    line = _lineReader.ReadNextLine();
                }
            }
            catch (Exception e)
            {
                throw new MyLib.AssertException(e.Message);
            }
        }

        /// <summary>
        /// Feeds lines into one POI until [END] or [END-RGN10]. The POI is added only when an end
        /// tag is seen, so a section cut off by the end of the file is dropped.
        /// </summary>
        private void ProcessPoi()
        {
            POI poi = new POI();

            try
            {
                string line = _lineReader.ReadNextLine();
                while (line != null)
                {
                    line = line.Trim();
                    if (line == "[END]" || line == "[END-RGN10]")
                    {
                        AddPoi(poi);
                        break;
                    }
                    PoiParser.Parse(line, poi);
                    line = _lineReader.ReadNextLine();
                }
            }
            catch (Exception e)
            {
                throw new MyLib.AssertException(e.Message);
            }
        }

        /// <summary>
        /// Same pattern as ProcessPoi, closed by [END] or [END-RGN80].
        /// </summary>
        private void ProcessPolygon()
        {
            POLYGON polygon = new POLYGON();

            try
            {
                string line = _lineReader.ReadNextLine();
                while (line != null)
                {
                    line = line.Trim();
                    if (line == "[END]" || line == "[END-RGN80]")
                    {
                        AddPolygon(polygon);
                        break;
                    }
                    PolygonParser.Parse(line, polygon);
                    line = _lineReader.ReadNextLine();
                }
            }
            catch (Exception e)
            {
                throw new MyLib.AssertException(e.Message);
            }
        }

        /// <summary>
        /// Same pattern as ProcessPoi, closed by [END] or [END-RGN40].
        /// </summary>
        private void ProcessPolyline()
        {
            try
            {
                POLYLINE polyline = new POLYLINE();
                string line = _lineReader.ReadNextLine();
                while (line != null)
                {
                    line = line.Trim();
                    if (line == "[END]" || line == "[END-RGN40]")
                    {
                        AddPolyline(polyline);
                        break;
                    }
                    PolylineParser.Parse(line, polyline);
                    line = _lineReader.ReadNextLine();
                }
            }
            catch (Exception e)
            {
                throw new MyLib.AssertException(e.Message);
            }
        }

        /// <summary>
        /// Mirrors ProcessCities. A Region line sets the index from its suffix and the name from
        /// its value, and the following CountryIdx line supplies the country, stores the Region
        /// under its index and resets the state.
        /// </summary>
        private void ProcessRegions()
        {
            string name = null;
            int countryIndex = -1;
            int regionIndex = -1;
            string line = _lineReader.ReadNextLine();
            while (line != null)
            {
                try
                {
                    line = line.Trim();
                    if (line == "[END-Regions]")
                    {
                        break;
                    }
                    string valueStr;
                    string suffix;

                    if (name == null && AParser.GetParamValueAndSuffix(line, "Region", out valueStr, out suffix))
                    {
                        regionIndex = Int32.Parse(suffix);
                        name = valueStr;
                    }
                    else if (countryIndex == -1 && AParser.GetParamValueAndSuffix(line, "CountryIdx", out valueStr, out suffix))
                    {
                        countryIndex = Int32.Parse(valueStr);
                        _mapObjects.Regions.Add(regionIndex, new Region(regionIndex, countryIndex, name));
                        regionIndex = countryIndex = -1;
                        name = null;
                    }
                }
                catch (Exception e)
                {
                    throw new MyLib.AssertException(e.Message);
                }
                line = _lineReader.ReadNextLine();
            }
        }

        /// <summary>
        /// Must run after every section is read, so that all explicit IDs are already in _usedIDs.
        /// POIs are numbered first, then polygons, then polylines, from one shared sequence. For
        /// example, two idless POIs and one idless polygon with no clashes get 1000001, 1000002 and
        /// 1000003.
        /// </summary>
        private void CheckIdAssignment()
        {
            try
            {
                foreach (POI poi in _idlessPOIs)
                {
                    int id = NextFreeId;
                    if (_mapObjects.POIs.ContainsKey(id))
                    {
                        throw new AssertException("ID = " + id + " has been added already!");
                    }
                    poi.Object_Id = id;
                    _mapObjects.POIs.Add(id, poi);
                }

                foreach (POLYGON plg in _idlessPOLYGONs)
                {
                    int id = NextFreeId;
                    if (_mapObjects.POLYGONs.ContainsKey(id))
                    {
                        throw new AssertException("ID = " + id + " has been added already!");
                    }
                    plg.Object_Id = id;
                    _mapObjects.POLYGONs.Add(id, plg);
                }
                
                foreach (POLYLINE plg in _idlessPOLYLINEs)
                {
                    int id = NextFreeId;
                    if (_mapObjects.POLYLINEs.ContainsKey(id))
                    {
                        throw new AssertException("ID = " + id + " has been added already!");
                    }
                    plg.Object_Id = id;
                    _mapObjects.POLYLINEs.Add(id, plg);
                }
            }
            catch (Exception e)
            {
                throw new AssertException(e.Message);
            }
        }

        /// <summary>
        /// ORGs are keyed by OrgId and kept out of _usedIDs, so they never clash with object IDs; a
        /// repeated OrgId throws.
        /// </summary>
        private void AddOrg(ORG org)
        {
            if (_mapObjects.ORGs.ContainsKey(org.OrgId))
            {
                throw new AssertException("OrgId = " + org.OrgId + " has been added already!");
            }
            _mapObjects.ORGs.Add(org.OrgId, org);
        }

        /// <summary>
        /// An Object_Id of -1 means no ID was read, so the POI is deferred. Otherwise the ID is
        /// recorded first, so a duplicate throws before the POI is stored. Because _usedIDs is
        /// shared, a POI reusing a polygon's ID also throws.
        /// </summary>
        private void AddPoi(POI poi)
        {
            if (poi.Object_Id == -1)
            {
                _idlessPOIs.Add(poi);
                return;
            }
            AddUsedId(poi.Object_Id);
            _mapObjects.POIs.Add(poi.Object_Id, poi);
        }

        /// <summary>
        /// Same rule as AddPoi, with the same shared ID set.
        /// </summary>
        private void AddPolygon(POLYGON polygon)
        {
            if (polygon.Object_Id == -1)
            {
                _idlessPOLYGONs.Add(polygon);
                return;
            }
            AddUsedId(polygon.Object_Id);
            _mapObjects.POLYGONs.Add(polygon.Object_Id, polygon);
        }
        
        /// <summary>
        /// Same rule as AddPoi, with the same shared ID set.
        /// </summary>
        private void AddPolyline(POLYLINE polyline)
        {
            if (polyline.Object_Id == -1)
            {
                _idlessPOLYLINEs.Add(polyline);
                return;
            }
            AddUsedId(polyline.Object_Id);
            _mapObjects.POLYLINEs.Add(polyline.Object_Id, polyline);
        }

        /// <summary>
        /// Rejects an ID already read from the file or already generated.
        /// </summary>
        private void AddUsedId(int id)
        {
            if (_usedIDs.ContainsKey(id))
            {
                throw new AssertException("ID = " + id + " has been added already!");
            }
            _usedIDs.Add(id, id);
        }

        /// <summary>
        /// Compares truncated percentages. For example, if the last value was 12 and the reader now
        /// reports 13.7, then 13 - 12 = 1, so a notification is queued and 13 is remembered; at
        /// 13.9 nothing happens. The remembered value is updated even when nobody subscribes.
        /// </summary>
        private void CheckProgressChange()
        {
            int currentProgressValue        = (int)_lineReader.ProgressPercentage;
            int newNotificationProgressCount = currentProgressValue - _progressLastNotificationCount;
            if (newNotificationProgressCount >= ProgressRateNotificationPerLine)
            {
                if (ProgressChanged != null)
                {
                    Action action = () => ProgressChanged(_lineReader.ProgressPercentage);
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, action);
                }
                _progressLastNotificationCount = currentProgressValue;
            }
        }
    }
}
