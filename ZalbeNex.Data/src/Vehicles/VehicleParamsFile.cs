/*
 * Stores all vehicles' parameters, clients and mail settings in one XML file and keeps the
 * parameter list in step with the loaded vehicles. Load reads the file and upgrades each entry's
 * fuel options; CheckContants then drops entries for missing vehicles, attaches the rest to their
 * vehicles, creates entries for vehicles without one, and saves. Save does nothing without a file
 * name, and both Save and Load log errors instead of throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using NLog;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Reports;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleParamsFile
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private string _fileName = "";

        [XmlIgnore]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public VehicleParamsCollection VehicleParamsList = new VehicleParamsCollection();
        public VehicleClientCollection Clients = new VehicleClientCollection();

        public VehicleMailSettings MailSettings = new VehicleMailSettings();

        public VehicleParamsFile()
        {
        }

        public VehicleParamsFile(string fileName)
        {
            _fileName = fileName;
        }


        /// <summary>
        /// FileMode.Create replaces the whole file; failures are logged only.
        /// </summary>
        public void Save()
        {
            if (FileName != null && FileName != "")
            {
                try
                {
                    using (FileStream fs = new FileStream(FileName, FileMode.Create))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(VehicleParamsFile));
                        xs.Serialize(fs, this);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }


        public static VehicleParamsFile Load(string fileName)
        {
            // A missing file yields this empty object with FileName set, so a later Save creates
            // the file.
            VehicleParamsFile newFile = new VehicleParamsFile(fileName);
            try
            {

                if (File.Exists(fileName))
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(VehicleParamsFile));
                        // The deserialized object replaces the new one, so FileName has to be set
                        // again afterwards.
                        newFile = (VehicleParamsFile)xs.Deserialize(fs);
                        foreach (VehicleParams data in newFile.VehicleParamsList)
                        {
                            // Both fuel option sets of each entry are upgraded after reading.
                            Helpers.Common.UpdateOldProfile((ReportFuelOptions) data.ReportFuelParams);
                            Helpers.Common.UpdateOldProfile((ReportFuelOptions) data.ReportAdditionalFuelParams);
                        }
                        newFile.FileName = fileName;
                    }
                }

                newFile.FileName = fileName;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // On any failure FileName is cleared, so Save on the returned object writes
                // nothing; if the error came after deserializing, the returned object already
                // holds the file's data.
                newFile.FileName = "";
                return newFile;
            }

            return newFile;
        }

        /// <summary>
        /// Expects the vehicles already loaded, since entries are matched to them by VehicleID.
        /// </summary>
        public void CheckContants(VehicleCollection vehicles)
        {
            bool changed = false;

            VehicleParamsCollection forRemoveCollection = new VehicleParamsCollection();

            // Entries are collected here and removed in a second pass, because removing inside
            // this foreach would change the list being walked.
            foreach (VehicleParams param in VehicleParamsList)
            {
                Vehicle v = vehicles.GetById(param.VehicleID);
                if (v == null)
                {
                    forRemoveCollection.Add(param);
                    changed = true;
                }
            }

            foreach (VehicleParams param in forRemoveCollection)
            {
                VehicleParamsList.Remove(param);
            }

            foreach (VehicleParams param in VehicleParamsList)
            {
                var v = vehicles.GetById(param.VehicleID);

                if (v != null)
                {
                    // Attaching counts as a change, so any remaining entry leads to a save. If two
                    // entries share a VehicleID, the later one ends on the vehicle and both stay
                    // in the list.
                    v.Params = param;
                    changed = true;
                }
                else
                {
                    forRemoveCollection.Add(param);
                    changed = true;
                }
            }

            // Vehicles that still have no params get a new default entry with their id.
            foreach (Vehicle v in vehicles)
            {
                if (v.Params == null)
                {
                    VehicleParams param = new VehicleParams();

                    param.VehicleID = v.Id;

                    v.Params = param;

                    VehicleParamsList.Add(param);

                    changed = true;
                }
            }

            if (changed)
            {
                Save();
            }
        }
    }
}
