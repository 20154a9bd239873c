/*
 * Static geographic helpers used by route, zone and map code. They cover turning coordinates into
 * screen points, reading and normalising map bounds, several distance, speed, bearing and
 * destination-point formulas, address and settlement lookups, and zooming the map onto a box.
 * Methods are stateless, and the only shared values are the EarthRad and Rad constants. Most
 * methods take an IMapControl and ask it for frames, measures, addresses or GIS rows. The distance
 * routines use different formulas and scalings, so a caller must pick the one whose result it
 * expects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Common;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Properties;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Data.Helpers
{
    /// <summary>
    /// Статический класс с вспомогательными функциями 
    /// </summary>
    public static class GisHelper
    {
        // --------------------- Функции для преобразования стандартных типов к SQL выражениям ---------
        private static string DoubleToSqlString(double aVal)
        {
            // Default ToString uses the current culture, so a comma decimal separator is replaced
            // with a dot for SQL text, e.g. 55,75 becomes 55.75.
            return (aVal.ToString().Replace(",", ".")); // преобразуем тип double в выражение для SQL
        }


        //------------------ Функции преобразования точек -------------------------
        public static System.Drawing.Point[] GetPoints(IList<Scout.SystemTables.BusinessObjects.GeoPoint> geoPointCollection,
                                                       GeoHelper.Geo2DevHandler geo2Dev)
        {
            // The result has one point per input in the same order, so an empty list gives an
            // empty array.
            var points = new Point[geoPointCollection.Count];
            for (int i = 0; i < geoPointCollection.Count; i++)
            {
                int x;
                int y;
                // geo2Dev maps latitude/longitude to device pixels; Point is a struct, but
                // indexing the array addresses the element itself, so setting X and Y updates it
                // in place.
                geo2Dev(geoPointCollection[i].Lat, geoPointCollection[i].Lon, out x, out y);
                points[i].X = x;
                points[i].Y = y;
            }

            return points;
        }


        //------------------ Функции работы с ГИС -------------------------
        /// <summary>
        /// Проверка, входит ли точка в границы карты таблицы FILE_UM_CANVAS
        /// </summary>
        /// <returns></returns>
        public static bool CheckPointInMap(IMapControl mapControl, double lat, double lon)
        {
            // Bounds are fetched from the control on every call and all four edges are inclusive;
            // a null control means there is no map, so the point counts as outside.
            if (mapControl != null)
            {
                GeoFrame gf = mapControl.GetGeoFrame();
                if ((lat >= gf.SouthLat) && (lat <= gf.NorthLat) && (lon >= gf.WestLon) && (lon <= gf.EastLon))
                {
                    return true;
                }
                
                return false;
            }

            return false;
        }

        /// <summary>
        /// Проверка, входит ли точка в границы карты таблицы FILE_UM_CANVAS
        /// </summary>
        /// <returns></returns>
        public static bool CheckPointInMap(IMapControl mapControl, GeoFrame gf, RoutePoint point)
        {
            // The same inclusive test runs against a frame the caller already holds, so a loop
            // over many points does not re-query the control; mapControl is only checked for null.
            if (mapControl != null)
            {
                if ((point.Lat >= gf.SouthLat) && (point.Lat <= gf.NorthLat) && (point.Lon >= gf.WestLon) && (point.Lon <= gf.EastLon))
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Возвращает границы карты в выбранной в данный момент проекции таблицы FILE_UM_CANVAS
        /// </summary>
        /// <returns></returns>
        public static GeoFrame GetGeoFrame(IMapControl gwControl)
        {
            object result1;
            int result2;
            object result3;
            object result4;
            var geoFrame = new GeoFrame();
            // The third GetMapInfo output is read as a double array ordered west, north, east,
            // south; the other outputs are not used here.
            gwControl.GetMapInfo(out result1, out result2, out result3, out result4);
            geoFrame.WestLon = ((double[])result3)[0];
            geoFrame.NorthLat = ((double[])result3)[1];
            geoFrame.EastLon = ((double[])result3)[2];
            geoFrame.SouthLat = ((double[])result3)[3];

            // Функция преобразует отрицательные значения в положительные
            geoFrame.WestLon = ConvertLon(geoFrame.WestLon);
            geoFrame.EastLon = ConvertLon(geoFrame.EastLon);
            geoFrame.SouthLat = ConvertLat(geoFrame.SouthLat);
            geoFrame.NorthLat = ConvertLat(geoFrame.NorthLat);

            // Converting negatives can reverse an edge pair, e.g. west -10 becomes 350 while east
            // 10 stays 10, so each pair is swapped when needed to keep WestLon ≤ EastLon and
            // SouthLat ≤ NorthLat for inclusive range checks.
            if (geoFrame.WestLon > geoFrame.EastLon)
            {
                double tmp = geoFrame.EastLon;
                geoFrame.EastLon = geoFrame.WestLon;
                geoFrame.WestLon = tmp;
            }
            if (geoFrame.SouthLat > geoFrame.NorthLat)
            {
                double tmp = geoFrame.NorthLat;
                geoFrame.NorthLat = geoFrame.SouthLat;
                geoFrame.SouthLat = tmp;
            }

            // The dot-decimal string copies are built after the swap, so they always match the
            // final numeric bounds.
            geoFrame.SouthLanString = DoubleToSqlString(geoFrame.SouthLat);
            geoFrame.NorthLatString = DoubleToSqlString(geoFrame.NorthLat);
            geoFrame.WestLonString = DoubleToSqlString(geoFrame.WestLon);
            geoFrame.EastLonString = DoubleToSqlString(geoFrame.EastLon);

            return geoFrame;
        }

        /// <summary>
        /// A negative latitude maps to 180 + value, e.g. -30 becomes 150; zero and positive values
        /// pass through unchanged.
        /// </summary>
        private static double ConvertLat(double value)
        {
            if (value < 0)
            {
                double fB = 90.0 + value; // вычисляем разницу от экватора до точки 
                return (90.0 + fB);  // отражаем относительно экватора и возвращаем значение
            }
            return (value);
        }

        /// <summary>
        /// A negative longitude maps to 360 + value, e.g. -30 becomes 330, so values from -360 up
        /// to 0 land in 0..360; others pass through.
        /// </summary>
        private static double ConvertLon(double value)
        {
            if (value < 0)
            {
                double fB = 180.0 + value; // вычисляем разницу от меридиана до точки 
                return (180.0 + fB);  // отражаем относительно меридиана и возвращаем значение
            }
            return (value);
        }

        /// <summary>
        /// The signature matches IMapControl.FindNearestAddress, so that lookup can be started with
        /// BeginInvoke and finished in Callback.
        /// </summary>
        public delegate string AsyncMethodCaller(double lat, double lon);

        /// <summary>
        /// Поиск названия точки в ГИС
        /// </summary>
        /// <param name="point">Координаты точки</param>
        /// <returns>Строка с адресом точки на русском языке</returns>
        public static string GetPointAddress(IMapControl mapControl, RoutePoint p, MapZoneCollection zones)
        {
            double lat = p.Lat;
            double lon = p.Lon;
            // The steps run in order: an unusable fix or a point outside the current map returns
            // the resource no-data text before any lookup, and a zone containing the point wins
            // over the map search.
            string sResult = Resources.GisHelper_NoData;
            if (!p.CheckFix()) return sResult;

            if (!CheckPointInMap(mapControl, p.Lat, p.Lon)) return sResult;
            sResult = zones.FindZoneName(p);
            if (sResult != "") return sResult;

            // The map is asked for the nearest address only when no zone matched, and that string
            // is what the method returns.
            sResult = mapControl.FindNearestAddress(lat, lon);

            double fLat, fLon;
            if ((sResult != "") && (mapControl.SearchAddress(sResult, out fLat, out fLon) > 0))
            {
                double[] result = new double[4];
                result[0] = lat;
                result[1] = lon;
                result[2] = fLat;
                result[3] = fLon;

                int len = (int)(mapControl.GetMeasure(result) / 10);
                if (len <= 500)
                    return sResult;
            }

            return sResult;
        }

        public static int CalcLengthToAddress(IMapControl mapControl, String address, double Lat, double Lon)
        {
            // Returns 0 when the address is empty or SearchAddress finds nothing; otherwise it
            // returns the control's measure from the point to the found location, divided by 10
            // and truncated to int.
            int length = 0;
            double geoX, geoY;
            if ((address != "") && (mapControl.SearchAddress(address, out geoX, out geoY) > 0))
            {
                // GetMeasure takes a flat array of two lat/lon pairs, with the start point first
                // and the found location second.
                double[] result = new double[4];
                result[0] = Lat;
                result[1] = Lon;
                result[2] = geoX;
                result[3] = geoY;

                length = (int)(mapControl.GetMeasure(result) / 10);
            }
            return length;
        }

        public static double CalcLengthToAddress2(IMapControl mapControl, String address, double Lat, double Lon)
        {
            double length;
            // Returns -1 when the address is empty or the rebuilt address is not found, so callers
            // can tell a failure from a zero distance.
            if (address != "")
            {
                double geoX, geoY;
                string strFound = "";
                // The query is rebuilt from the first three comma-separated parts and the rest is
                // dropped; e.g. 'Main, 12К3, x' yields 'Main,12, x', because the text before 'К'
                // parses as 12.
                string[] adrParts = address.Split(new char[]{','});
                if (adrParts.Length > 0)
                {
                    strFound = adrParts[0];
                }
                if (adrParts.Length > 1)
                {
                    string[] adrDoParts = adrParts[1].Split(new char[]{'К'});
                    if (adrDoParts.Length > 0)
                    {
                        // With a 'К' present, a numeric prefix replaces the whole second part, but
                        // a non-numeric prefix keeps the part as written; without 'К' the part is
                        // kept as is.
                        if (adrDoParts.Length > 1)
                        {
                            int numb;
                            bool bNumb = Int32.TryParse(adrDoParts[0], out numb);
                            if (bNumb)
                            {
                                strFound += string.Format(",{0}",numb);
                            }
                            else
                            {
                                strFound += string.Format(",{0}",adrParts[1]);
                            }
                        }
                        else
                        {
                            strFound += string.Format(",{0}",adrDoParts[0]);
                        }
                    }
                    
                }
                if (adrParts.Length > 2)
                {
                    strFound += string.Format(",{0}",adrParts[2]);
                }

                if (mapControl.SearchAddress(strFound, out geoX, out geoY) > 0)
                {
                    double[] result = new double[4];
                    result[0] = Lat;
                    result[1] = Lon;
                    result[2] = geoX;
                    result[3] = geoY;

                    // The distance comes from Scout GeoHelper.CalcStage between the given point
                    // and the found coordinates, not from the map control's measure.
                    length = Scout.Common.Geo.GeoHelper.CalcStage(Lat, Lon, geoX, geoY); 
                }
                else
                {
                    length = -1;
                }
            }
            else
            {
                length = -1;
            }
            return length;
        }


        public static double CalcStage(IMapControl mapControl, RoutePoint p1, RoutePoint p2)
        {
            // Returns the control's raw measure, without the division by 10 applied in
            // CalcLengthToAddress.
            double[] points = new double[4];
            points[0] = p1.Lat;
            points[1] = p1.Lon;
            points[2] = p2.Lat;
            points[3] = p2.Lon;
            return (mapControl.GetMeasure(points));
        }

        public static double CalcStage(RoutePoint p0, RoutePoint p1)
        {
            // Delegates to Scout GeoHelper.CalcStage; the List overload below sums this value per
            // segment.
            return Scout.Common.Geo.GeoHelper.CalcStage(p0.Lat, p0.Lon, p1.Lat, p1.Lon);
        }

        /// <summary>
        /// Метод для расчета скорости.
        /// </summary>
        /// <param name="stage">Расстояния между двумя соседними точками.</param>
        /// <param name="timeSpan">Промежуток времени между записями.</param>
        /// <returns>Скорость к точке.</returns>
        public static double CalcSpeed(double stage, TimeSpan timeSpan)
        {
            try
            {
                double hours = timeSpan.TotalHours; // кол-во часов между переходом из одной точки в другую
                
                double speed = 0;
                // Direction does not matter, so a negative distance is made positive; with zero
                // elapsed time the speed stays 0.
                if (stage < 0) stage = -stage;
                if (hours != 0)
                {
                    speed = (stage / hours);
                }
                
                // Values of 200 or more, or 5 or less, return 0; e.g. 10 over 0.5 h gives 20, 3
                // over 1 h gives 0 and 250 over 1 h gives 0.
                if ((speed >= 200) || (speed <= 5)) // если скорость больше 200 км/ч то что то не так 
                {
                    speed = 0;
                }
                
                // The fraction is dropped toward zero, so 19.9 becomes 19; any exception in the
                // calculation also yields 0.
                return (Math.Truncate(speed));
            }
            
            catch 
            {
                return 0;
            }
        }

        public static double CalcSpeed(double stage, TimeSpan timeSpan, double MinStopSpeed)
        {
            try
            {
                double hours = timeSpan.TotalHours; // кол-во часов между переходом из одной точки в другую

                double speed = 0;
                if (stage < 0) stage = -stage;
                if (hours != 0)
                {
                    // Speed is rounded before the limits are checked, so 4.6 becomes 5 and
                    // survives a MinStopSpeed of 5; Math.Round uses banker's rounding by default,
                    // so 4.5 becomes 4. Results below MinStopSpeed or at 200 or more give 0.
                    speed = Math.Round((stage / hours));
                }

                if ((speed >= 200) || (speed < MinStopSpeed)) // если скорость больше 200 км/ч то что то не так 
                {
                    speed = 0;
                }

                return (speed);
            }

            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Holds the result of CalcStageAngle: angle is a bearing in degrees in [0, 360) and stage
        /// a distance in kilometres; the default value is (0, 0).
        /// </summary>
        public struct StageAngle
        {
            public double angle, stage;
        }

        public static StageAngle CalcStageAngle(double lat1, double lon1, double lat2, double lon2)
        {
            try
            {


                // работа со сферической геометрией и тригонометрией

                // --> Инициализация
                double lat_0, lon_0;              // Координаты первой точки в Радианах
                double lat_1, lon_2;              // Координаты второй точки в Радианах
                double sin_lat0, cos_lat0;                // Синус и Косинус Широты первой точки в Радианах
                double sin_lat1, cos_lat1;                // Синус и Косинус Широты второй точки в Радианах
                double sin_lat0_sin_lat1;          // Синус Широты первой точки * Синус Широты второй точки
                double cos_lat1_sin_lon; // Косинус Широты второй точки * Синус разности Долгот
                double cos_lat0_cos_lat1_cos_lon; // Косинус Широты первой точки * Косинус Широты второй точки * Косинус разности Долгот
                double num, num2;
                double pi = Math.PI;

                double Result;

                // --> Основной код
                lat_0 = (double)lat1 * pi / 180;
                lat_1 = (double)lat2 * pi / 180;
                lon_0 = (double)lon1 * pi / 180;
                lon_2 = (double)lon2 * pi / 180;

                cos_lat0 = Math.Cos(lat_0);
                cos_lat1 = Math.Cos(lat_1);
                sin_lat0 = Math.Sin(lat_0);
                sin_lat1 = Math.Sin(lat_1);

                cos_lat1_sin_lon = cos_lat1 * Math.Sin(lon_2 - lon_0);
                cos_lat0_cos_lat1_cos_lon = cos_lat0 * cos_lat1 * Math.Cos(lon_2 - lon_0);

                // num is the sum of squares under the root; dividing its square root by sin·sin +
                // cos·cos·cos gives the tangent of the central angle between the points.
                num = Math.Pow(cos_lat1 * Math.Sin(lon_2 - lon_0), 2) +
                    Math.Pow((cos_lat0 * sin_lat1 - sin_lat0 * cos_lat1 * Math.Cos(lon_2 - lon_0)), 2);
                sin_lat0_sin_lat1 = sin_lat0 * sin_lat1;
	
                num = Math.Pow(num, .5) / (sin_lat0_sin_lat1 + cos_lat0_cos_lat1_cos_lon);


                // The central angle in radians times EarthRad gives metres, which are turned into
                // kilometres when the result is built.
                num = Math.Atan(num) * EarthRad;

                // --- Расчёт азимута
                num2 = cos_lat0 * sin_lat1 - sin_lat0 * cos_lat1 * Math.Cos(lon_2 - lon_0);
                Result = Math.Atan(-cos_lat1_sin_lon / num2) * (180 / Math.PI);
                if (num2 > 0)
                    Result = Result + 180;

                // перевод градусов в радианы
                Result = -(Result + 0 - 180) * pi / 180;

                // ------------------------
                // пересчитываем 360,75 градусов в 360.75 - ( 2 * pi * ROUND("360.75" / (2 * pi), 0 )) = 0.75
                // для N радиан
                Result = (Result - 2 * pi * Math.Floor((Result) / (2 * pi)));
                // Traced: for a point due north, Atan gives 0, num2 > 0 adds 180 and the flip
                // yields 0°; for a point due south, Atan gives 0, nothing is added and the flip
                // yields 180°.
                Result = Result * 180 / pi;

                // When the denominator is negative the arctangent is negative too, and only its
                // magnitude is kept.
                if (num < 0)
                {
                    num = -num;
                }

                StageAngle sa = new StageAngle() { angle = Result, stage = num/1000 };
                // Identical points give 0/0 in the bearing, which is NaN and is reported as 0°;
                // any exception returns (0, 0).
                if (Double.IsNaN(sa.angle))
                {
                    sa.angle = 0;
                }
                
                return sa;
            }
            catch
            {
                return new StageAngle();
            }
        }

        /// <summary>
        /// Расчет расстояния между двумя точками(метод преднозначен для замены CalcStage, но целесообразность этого не известна)
        /// </summary>
        /// <param name="Lat1">Latitude первой точки(Широта)</param>
        /// <param name="Lon1">Longitude первой точки(Долгота)</param>
        /// <param name="Lat2">Latitude второй точки(Широта)</param>
        /// <param name="Lon2">Longitude второй точки(Долгота)</param>
        /// <returns>Возвращает расстояние между точками</returns>
        public static double GetMeasure(double Lat1, double Lon1, double Lat2, double Lon2)
        {
            //формула для расчета расстояния между 2-мя географическими точками(широта и долгота)
            //источник: http://gis-lab.info/qa/great-circles.html
            Lat1 = Lat1 * Math.PI / 180;
            Lon1 = Lon1 * Math.PI / 180;
            Lat2 = Lat2 * Math.PI / 180;
            Lon2 = Lon2 * Math.PI / 180;
            // Haversine form: central angle = 2·asin(√(sin²(Δlat/2) + cos lat1·cos
            // lat2·sin²(Δlon/2))); Abs on Δlon does not change the squared term.
            double sig = 2.0 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin((Lat2 - Lat1) / 2.0), 2) +
                Math.Cos(Lat1) * Math.Cos(Lat2)
                            * Math.Pow(Math.Sin((Math.Abs(Lon2 - Lon1) / 2.0)), 2)));
            // The angle is scaled by a radius given in kilometres, so the result is in kilometres,
            // whereas EarthRad elsewhere in the class is in metres.
            return sig * 6378.135;
        }

        public static double GetMeasure2(double lat1, double lon1, double lat2, double lon2)
        {

            // Spherical law of cosines: Acos of the dot product gives the central angle, which is
            // then turned into degrees.
            double theta = lon1 - lon2;
            double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
            dist = Math.Acos(dist);
            dist = rad2deg(dist);
            // Degrees ×60 give nautical miles, ×1.1515 statute miles and ×1.609344 kilometres;
            // e.g. 1° of arc comes to about 111.2 km.
            dist = dist * 60 * 1.1515;
            dist = dist * 1.609344;

            return (dist);
        }

        // перевод степеней в радианы
    	private static double deg2rad(double deg)
        {
                return deg * Math.PI / 180;
        }

	// перевод радиан в градусы
        private static double rad2deg(double rad)
        {
                return rad / Math.PI * 180;
        }

        public static double CalcSpeed(RoutePoint Coord0, RoutePoint Coord1)
        {
            double stage = Scout.Common.Geo.GeoHelper.CalcStage(Coord0.Lat, Coord0.Lon, Coord1.Lat, Coord1.Lon);
            TimeSpan tp = (Coord1.DateTime - Coord0.DateTime);
            double speed = 0;
            // Unlike the other CalcSpeed overloads, no upper or lower cut-off applies; a zero or
            // negative span, as with points out of time order, returns 0.
            if (tp.TotalHours > 0)
            {
                speed = (stage/tp.TotalHours);
            }
            return (speed);
        }

        public static void FindNearestAddress(IMapControl map, double Lat, double Lon)
        {
            // BeginInvoke starts the lookup on a thread-pool thread and returns at once; the
            // delegate is passed as state so Callback can end the call.
            var caller = new AsyncMethodCaller(map.FindNearestAddress);
            caller.BeginInvoke(Lat, Lon, Callback, caller);
        }

        public static void Callback(IAsyncResult ar)
        {
            // Runs when the background lookup finishes; a lookup that throws is dropped silently,
            // otherwise the address is shown in a message box.
            var result = (AsyncMethodCaller)ar.AsyncState;
            string address;
            try
            {
                address = result.EndInvoke(ar);
            }
            catch (Exception)
            {
                return;
            }
            MessageBox.Show(string.Format(Resources.GisHelper_Callback_CallFinished, address));
        }

        /// <summary>
        /// Проверка определения координат (fix 6-7 биты)
        /// </summary>
        /// <param name="value">6-7 бит</param>
        /// <returns></returns>
        public static bool CheckFix(ushort value)
        {
            /*
             * биты fix
            00 -- координаты не определены
            01 -- координаты определены без дифференциальной коррекции (SPS)
            10 -- координаты определены с дифференциальной коррекцией (DGPS)
            11 -- координаты определены по PPS (неплохие значения)
             */
            return ((value & 0xC0) >> 6) > 0 ? true : false;
        }

        /// <summary>
        /// Масштабирование карты. Объект расположен по центру.
        /// </summary>
        /// <param name="ctrl">GW элемент управления.</param>
        /// <param name="SouthLat">Южная широта.</param>
        /// <param name="WestLon">Западная долгота.</param>
        /// <param name="NorthLat">Северная широта.</param>
        /// <param name="EastLon">Восточная долгота.</param>
        public static void ScaleMap(IMapControl ctrl, double SouthLat, double WestLon, double NorthLat, double EastLon)
        {
            // Dev2Geo on the bottom-left (0, Height) and top-right (Width, 0) pixels gives the
            // visible extent; the first output of each call feeds dLat and the second feeds dLon.
            double geoLeft, geoRight, geoBottom, geoTop;
            ctrl.Dev2Geo(0, ctrl.Height, out geoLeft, out geoBottom);
            ctrl.Dev2Geo(ctrl.Width, 0, out geoRight, out geoTop);
            double dLat = Math.Abs(geoRight - geoLeft);
            double dLon = Math.Abs(geoTop - geoBottom);

            double dLatObject = Math.Abs(SouthLat - NorthLat);
            double dLonObject = Math.Abs(WestLon - EastLon);

            // Each ratio says how many views the object spans along that axis, and the larger one
            // drives the zoom so the whole box fits.
            double attitudeLat = dLatObject / dLat;
            double attitudeLon = dLonObject / dLon;

            double centerLatObj = dLatObject / 2 + SouthLat;
            double centerLonObj = dLonObject / 2 + WestLon;

            double scale = (double)5000;
            if (attitudeLat > attitudeLon)
            {
                // E.g. CurScale 20000 with ratios 0.5 and 0.3 gives 20000·0.5·1.05 = 10500; the 5%
                // factor leaves a margin, and results below 5000 are raised to 5000.
                scale = (ctrl.CurScale * attitudeLat * 1.05);
            }
            else
            {
                scale = (ctrl.CurScale * attitudeLon * 1.05);
            }
            if (scale < 5000)
            {
                scale = 5000; 
            }
            // The new scale is applied first, then the map is centred on the midpoint of the given
            // box.
            ctrl.CurScale = scale;
            ctrl.SetGeoCenter(centerLatObj, centerLonObj);
        }

        public static void ScaleMap(IMapControl ctrl, double Km, double SouthLat, double WestLon, double NorthLat, double EastLon)
        {
            double geoLeft, geoRight, geoBottom, geoTop;
            ctrl.Dev2Geo(0, ctrl.Height, out geoLeft, out geoBottom);
            ctrl.Dev2Geo(ctrl.Width, 0, out geoRight, out geoTop);
            double dLat = Math.Abs(geoRight - geoLeft);
            double dLon = Math.Abs(geoTop - geoBottom);

            double dLatObject = Math.Abs(SouthLat - NorthLat);
            double dLonObject = Math.Abs(WestLon - EastLon);

            double attitudeLat = dLatObject / dLat;
            double attitudeLon = dLonObject / dLon;

            double centerLatObj = dLatObject / 2 + SouthLat;
            double centerLonObj = dLonObject / 2 + WestLon;

            double minScale = (double)5000;
            double scale = minScale;
            // Same as the overload above, except the caller's Km factor replaces the fixed 1.05;
            // e.g. Km 2 makes the box fill about half the view along the limiting axis.
            if (attitudeLat > attitudeLon)
            {
                scale = (ctrl.CurScale * attitudeLat * Km);
            }
            else
            {
                scale = (ctrl.CurScale * attitudeLon * Km);
            }
            if (scale < minScale)
            {
                scale = minScale;
            }
            ctrl.CurScale = scale;
            ctrl.SetGeoCenter(centerLatObj, centerLonObj);
        }

        public static double CalcStage(List<RoutePoint> points)
        {
            // Sums consecutive segment lengths in list order, e.g. A, B, C gives AB + BC; fewer
            // than two points gives 0.
            if (points.Count < 2) return 0;
            double stage = 0;
            for (int i = 0; i <= points.Count - 2; i++)
            {
                stage += CalcStage(points[i], points[i + 1]);
            }
            return stage;
        }

        public static double CalcStage(ZalbeNex.Routes.RouteTrackPointCollection points)
        {
            if (points.Count < 2) return 0;
            double stage = 0;
            for (int i = 0; i <= points.Count - 2; i++)
            {
                // Besides summing, each point except the last gets its outgoing segment length
                // written to Stage, and the last point's Stage is left as it was.
                points[i].Stage = Scout.Common.Geo.GeoHelper.CalcStage(points[i].Lat, points[i].Lon, points[i + 1].Lat, points[i + 1].Lon);
                stage += points[i].Stage;
            }
            return stage;
        }

        /// <summary>
        /// Осуществляет поиск названия населенного пункта
        /// </summary>
        /// <param name="mapControl"></param>
        /// <param name="Lat"></param>
        /// <param name="Lon"></param>
        /// <returns></returns>
        public static string FindSettlement(IMapControl mapControl, double Lat, double Lon)
        {
            string sResult = "";
            // выделяем регион ГИС
            DataTable result = mapControl.GetInfo(Lat, Lon);
            if (result != null)
            {
                // Column 2 holds the classification code, column 3 the name and column 0 the
                // object id; rows with a null code are skipped.
                DataTableReader reader = result.CreateDataReader();

                while (reader.Read())
                {
                    if (!reader.IsDBNull(2))
                    {
                        //Это Node_1 из ГИС таблицы SCOUT_ALL00
                        string node1 = reader.GetString(2);

                        //Это Name из ГИС таблицы SCOUT_ALL00
                        string name = reader.GetString(3);

                        // если по коду нашли что-то  
                        if (node1.Substring(0, 2) == "CT" || node1 == "41100000 - Города" || node1 == "41200000 - Поселки городского типа (ПГТ)" || node1 == "42100000 - Поселки сельского типа")
                        {
                            // The first row in reader order whose code starts with CT or equals
                            // one of the three fixed category strings wins, and its name is
                            // returned; with no match or a null table the result is empty.
                            IGisObject o = mapControl.GetObject((int)reader.GetValue(0));
                            
                            return name;
                        }
                    }
                }
            }

            return sResult;
        }

        public static string FindNearestSettlement(IMapControl mapControl, double lat, double lon, out double stageTo)
        {
            string sResult = "";
            // формируем прямоугольник расширенной ГИС-базы
            double x1, x2, y1, y2;
            // The search box spans ±0.1° of latitude and ±0.3° of longitude around the point,
            // three times wider in degrees than tall.
            x1 = lat - 0.1;
            y1 = lon - 0.3;
            x2 = lat + 0.1;
            y2 = lon + 0.3;
            double minStage = 0;
            // выделяем регион ГИС
            DataTable result = mapControl.GetInfoRect(x1, y1, x2, y2);
            if (result != null)
            {
                DataTableReader reader = result.CreateDataReader();

                // With a table, stageTo starts at double.MaxValue and keeps it if nothing matches;
                // with a null table it is 0, and the name is empty in both cases.
                minStage = double.MaxValue;
                string node1 = "", minName = "";
                while (reader.Read())
                {
                    if (!reader.IsDBNull(2))
                    {
                        //Это Node_1 из ГИС таблицы SCOUT_ALL00
                        node1 = reader.GetString(2);

                        // если по коду нашли что-то  
                        if (node1.Substring(0, 2) == "CT" || node1 == "41100000 - Города" || node1 == "41200000 - Поселки городского типа (ПГТ)" || node1 == "42100000 - Поселки сельского типа")
                        {
                            int ID = (int)reader.GetValue(0);
                            //Это Name из ГИС таблицы SCOUT_ALL00
                            minName = reader.GetString(3);
                            IGisObject gisObject = mapControl.GetObject((int)reader.GetValue(0));
                            // Distance is measured to the coordinates of the object from
                            // GetObject, and only a strictly smaller distance replaces the best,
                            // so ties keep the earlier row.
                            double stage = Scout.Common.Geo.GeoHelper.CalcStage(lat, lon, gisObject.Lat, gisObject.Lon);
                            if (stage < minStage)
                            {
                                sResult = minName;
                                minStage = stage;
                                
                            }
                        }
                    }
                }
            }
            stageTo = minStage;

            return sResult;
        }


        /// <summary>
        /// Создает форму для вывода и отображения объектов геоданных.
        /// </summary>
        /// <param name="table">Выходной объект.</param>
        public static void ShowObjectTable(DataTable table)
        {
            // Show opens the form modelessly, so the call returns at once; the grid fills the
            // 700-pixel-wide form and sizes columns to their content.
            Form grid = new Form(); // Row Data Gridx
            DataGridView dataGridView1 = new DataGridView();
            grid.Width = 700;
            grid.Controls.Add(dataGridView1);
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.DataSource = table;
            dataGridView1.AutoResizeColumns();
            grid.Show();
        }

        public static double CalcStage(List<RoutePoint> points, TimeSpan begin, TimeSpan end)
        {
            // Keeps points whose time of day lies in [begin, end] inclusive, ignoring the date; a
            // window with begin after end matches nothing and gives 0.
            List<RoutePoint> points1 = new List<RoutePoint>();
            for (int i = 0; i < points.Count; i++)
			{
                RoutePoint p = points[i];
                DateTime d = p.DateTime;
                if (d.TimeOfDay >= begin && p.DateTime.TimeOfDay <= end)
                {
                    points1.Add(p);
                }
			}
            // Segments are summed only over the kept points, joined in list order.
            return (CalcStage(points1));
        }

        public static LatLon GetPoint(this RoutePoint point, double distance, double bearing)
        {
            // Wraps the route point's coordinates in a LatLon and reuses the LatLon overload.
            LatLon p = new LatLon() {Lat = point.Lat, Lon = point.Lon};
            return p.GetPoint(distance, bearing);
        }

        public static LatLon GetPoint(this LatLon point, double distance, double bearing)
        {
            //https://ru.wikipedia.org/wiki/%D0%A1%D0%BB%D0%B5%D0%BF%D0%BE%D0%B9_%D1%88%D0%B0%D1%80

            //φ2 = asin( sin φ1 ⋅ cos δ + cos φ1 ⋅ sin δ ⋅ cos θ ), где
            //φ1,λ1 — координаты (широта и долгота) начальной точки,
            //φ2,λ2 — координаты конечной точки,
            //Δ = δ/R — угловое расстояние (где R — радиус сферы),
            //θ — азимут (в радианах, направление на восток от севера).
            //λ2 = λ1 + atan2(sin θ ⋅ sin δ ⋅ cos φ1, cos δ − sin φ1 ⋅ sin φ2)
            bearing = bearing.ToRad();
            // Bearing is taken in degrees and distance in metres, since dividing by EarthRad in
            // metres gives the angular distance in radians.
            distance = distance/EarthRad;

            double lat1 = point.Lat.ToRad();
            double lon1 = point.Lon.ToRad();

            // This is the destination-point formula on a sphere, and Atan2 keeps the longitude
            // change in the correct quadrant.
            double lat2 = Math.Asin(Math.Sin(lat1)*Math.Cos(distance) + Math.Cos(lat1)*Math.Sin(distance)*Math.Cos(bearing));
            double lon2 = lon1 + Math.Atan2(Math.Sin(bearing)*Math.Sin(distance)*Math.Cos(lat1),
                                            Math.Cos(distance) - Math.Sin(lat1)*Math.Sin(lat2));
            // E.g. a raw longitude of 190° becomes (190 + 540) mod 360 − 180 = −170°; the 3π
            // offset keeps the dividend positive for raw values above −540°, so % returns a
            // non-negative remainder.
            lon2 = (lon2 + Math.PI*3)%(Math.PI*2) - Math.PI; // нормализация к -180..+180 градусам
            LatLon latLon  = new LatLon() {Lat = lat2.ToDeg(), Lon = lon2.ToDeg()};

            return latLon;
        }

        #region Константы

        /// <summary>
        /// CalcStageAngle and GetPoint both use this radius, so their internal distances are in
        /// metres, and CalcStageAngle divides by 1000 for kilometres.
        /// </summary>
        private const double EarthRad = 6372795.0; // радиус Земли в метрах, для приближённых расчётов расстояний на поверхности Земли.

        /// <summary>
        /// This is π/180, the factor that the degree conversions in this class also write out
        /// inline.
        /// </summary>
        private const double Rad = 0.017453292519943295; // число радиан в одном градусе.

        #endregion
    }
}
