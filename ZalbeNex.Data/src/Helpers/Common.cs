/*
 * Shared helpers for forms and data files: keeping date pickers in order, formatting durations,
 * loading and saving objects as XML or binary, upgrading old fuel settings, finding rows in
 * XPTable tables and fading a form in. The serialization helpers log some failures through the
 * class logger and return a default value instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NLog;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Vehicles;
using XPTable.Models;

namespace ZalbeNex.Data.Helpers
{
    public static class Common
    {
        #region Fields                

        /// <summary>
        /// Receives the exceptions that LoadFromXml and the binary helpers catch and do not
        /// rethrow.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        /// <summary>
        /// Keeps begin &lt;= end by moving end forward; begin 10:00 and end 09:00 makes end 10:00.
        /// </summary>
        public static void BeginDateChanged(DateTimePicker begin, DateTimePicker end)
        {
            if (begin.Value > end.Value)
            {
                end.Value = begin.Value;
            }
        }

        /// <summary>
        /// Mirror of BeginDateChanged: an end earlier than begin pulls begin back to it.
        /// </summary>
        public static void EndDateChanged(DateTimePicker begin, DateTimePicker end)
        {
            if (end.Value < begin.Value)
            {
                begin.Value = end.Value;
            }
        }

        /// <summary>
        /// Takes the date from one picker and the time of day from the other; milliseconds are
        /// dropped.
        /// </summary>
        public static DateTime GetDateTime(DateTimePicker datePicker, DateTimePicker timePicker)
        {
            DateTime time = datePicker.Value;
            return new DateTime(time.Year, datePicker.Value.Month, datePicker.Value.Day, timePicker.Value.Hour, timePicker.Value.Minute, timePicker.Value.Second);
        }

        #region TimeSpan

        /// <summary>
        /// With totalHours, whole days roll into the hour field: 1 day 2 h 5 min gives "26:05",
        /// otherwise "02:05".
        /// </summary>
        public static string ToString(this TimeSpan span, bool totalHours, bool addSeconds)
        {
            if (totalHours)
            {
                if (addSeconds)
                {
                    return string.Format("{0}:{1}:{2}", ((int)span.TotalHours).ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
                }
                return string.Format("{0}:{1}", ((int)span.TotalHours).ToString("00"), span.Minutes.ToString("00"));
            }
            if (addSeconds)
            {
                return string.Format("{0}:{1}:{2}", span.Hours.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
            }
            return string.Format("{0}:{1}", span.Hours.ToString("00"), span.Minutes.ToString("00"));
        }

        #endregion TimeSpan

        #region Serialize

        /// <summary>
        /// Returns null when the file does not exist or when deserialization throws; the exception
        /// is logged.
        /// </summary>
        public static object LoadFromXml(Type type, string fileName)
        {
            object result = null;
            try
            {
                var ser = new XmlSerializer(type);
                var fi = new FileInfo(fileName);
                if (fi.Exists)
                {
                    var r = new StreamReader(fileName);
                    result = ser.Deserialize(r);
                    r.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// The stream is opened outside the try, so a missing file throws to the caller; only
        /// SerializationException is logged, and then a bare new object is returned.
        /// </summary>
        public static object DeserializeByBinaryFormatter(string fileName)
        {
            object obj = new object();
            var fs = new FileStream(fileName, FileMode.Open);
            var bf = new BinaryFormatter();

            try
            {
                obj = bf.Deserialize(fs);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                fs.Close();
            }

            return obj;
        }


        /// <summary>
        /// Upgrades only sensors that are FuelSensor; other sensor types are left alone.
        /// </summary>
        public static void UpdateOldProfile(DeviceProfile profile)
        {
            foreach (var sensor in profile.Sensors)
            {
                var fuelSensor = sensor as FuelSensor;
                if (fuelSensor != null)
                    UpdateOldProfile(fuelSensor.Options);
            }
        }

        public static void UpdateOldProfile(ReportFuelOptions reportFuelParams)
        {
            // An empty channel list is replaced by the default from InitAinCollection.
            if (reportFuelParams.AinCollection.Count == 0)
            {
                reportFuelParams.AinCollection = ReportFuelOptions.InitAinCollection();
            }

            var reportFuelSensorParams = reportFuelParams as ReportFuelSensorOptions;
            if (reportFuelSensorParams != null)
            {
                // LapMf 1 or 2 becomes 3, and other nonzero even values drop by one, so 6 becomes
                // 5; 0 and other odd values stay as they are.
                if (reportFuelSensorParams.LapMf == 1 || reportFuelSensorParams.LapMf == 2)
                    reportFuelSensorParams.LapMf = 3;
                else if (reportFuelSensorParams.LapMf != 0 && reportFuelSensorParams.LapMf % 2 == 0)
                    reportFuelSensorParams.LapMf -= 1;
            }
        }

        public static void SerializeByBinaryFormatter(string fileName, object obj)
        {
            // FileMode.Create truncates an existing file, so a caught SerializationException
            // leaves it empty or partial.
            var fs = new FileStream(fileName, FileMode.Create);
            var bf = new BinaryFormatter();
            try
            {
                bf.Serialize(fs, obj);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Overwrites the file; exceptions are not caught here.
        /// </summary>
        public static void SaveToXml<T>(T obj, string fileName)
        {
            XmlSerializer ser = new XmlSerializer(typeof(T));
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                ser.Serialize(writer, obj);
            }
        }

        [Obsolete("Use SaveToXml<T>")]
        public static void SaveToXml(Type type, object obj, string fileName)
        {
            var ser = new XmlSerializer(type);
            using (var writer = new StreamWriter(fileName))
            {
                ser.Serialize(writer, obj);
            }
        }
        #endregion

        /// <summary>
        /// Returns the index of the first row whose Tag compares == to the vehicle, or -1.
        /// </summary>
        public static int FindVehicleRow(Table table, Vehicle v)
        {
            int findIndex = -1;
            for (int i = 0; i < table.RowCount; i++)
            {
                if (table.TableModel.Rows[i].Tag as Vehicle == v)
                {
                    findIndex = i;
                    break;
                }
            }

            return findIndex;
        }

        /// <summary>
        /// Same search as FindVehicleRow, but the vehicle is read from the first cell's Tag.
        /// </summary>
        public static int FindChildVehicleRow(Table table, Vehicle v)
        {
            int findIndex = -1;
            for (int i = 0; i < table.RowCount; i++)
            {
                if (table.TableModel.Rows[i].Cells[0].Tag as Vehicle == v)
                {
                    findIndex = i;
                    break;
                }
            }

            return findIndex;
        }

        public static int SelectedRow(Table table)
        {
            int[] selectedRows = table.SelectedIndicies;
            // Only the first selected index is returned; -1 means nothing is selected.
            return selectedRows.Length > 0 ? selectedRows[0] : -1;
        }

        #region Form

        /// <summary>
        /// smooth fading
        /// </summary>
        /// <param name="form"></param>
        /// <param name="step"> 0...0.99</param>
        public static void FadeUpForm(Form form, double step)
        {
            double fadeCounter = 0;
            // Blocks the calling thread while it loops, sleeping about 10 ms per pass; step 0.1
            // takes ten passes because the last one overshoots and is clamped to 0.99.
            while (fadeCounter < 0.99)
            {
                // A step of zero or less jumps straight to 0.99; otherwise the loop would never
                // end.
                fadeCounter += step > 0 ? step : 0.99;
                if (fadeCounter > 0.99)
                {
                    fadeCounter = 0.99;
                }
                form.Opacity = fadeCounter;
                form.Refresh();
                System.Threading.Thread.Sleep(10);
            }
        }

        #endregion Form
    }
}
