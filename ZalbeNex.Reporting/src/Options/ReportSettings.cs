/*
 * Per-report display settings and report parameters, kept together in one XML file.
 * ReportSettingsFile.Load reads the file with XmlSerializer, and Save writes it back to the same
 * path. FileName is not part of the XML, so Load sets it after reading, and Save does nothing
 * until it is set. Neither method lets an exception escape: Save shows the message in a message
 * box, and Load falls back to an empty settings object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Options
{
    public class ReportSettings : IReportSettings
    {
        public string ReportName { get; set; }

        public bool ShowInList { get; set; }
    }

    [Serializable]
    public class ReportSettingsFile
    {
        [XmlIgnore]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
            }
        }

        public List<ReportSettings> ReportSettingsCollection { get; set; }

        public TimeFormatType MotoHoursFormat { get; set; }

        public ReportParamsCollection ReportParameterCollection { get; set; }

        private string _fileName = "";

        public ReportSettingsFile()
        {
            ReportSettingsCollection = new List<ReportSettings>();
            ReportParameterCollection = new ReportParamsCollection();
            MotoHoursFormat = TimeFormatType.DefaultTimeView;
        }

        /// <summary>
        /// Load uses this constructor for its fallback result. It does not set MotoHoursFormat, so
        /// settings for a missing or unreadable file hold default(TimeFormatType). Settings read
        /// from XML start from the parameterless constructor's DefaultTimeView before the file's
        /// value is applied.
        /// </summary>
        public ReportSettingsFile(string fileName)
        {
            FileName = fileName;
            ReportSettingsCollection = new List<ReportSettings>();
            ReportParameterCollection = new ReportParamsCollection();
        }



        public void Save()
        {
            if (FileName != null && FileName != "")
            {
                try
                {
                    // FileMode.Create replaces any existing file, so the old content is gone as
                    // soon as the stream opens.
                    using (System.IO.FileStream fs =
                        new System.IO.FileStream(FileName, System.IO.FileMode.Create))
                    {
                        System.Xml.Serialization.XmlSerializer ser =
                            new System.Xml.Serialization.XmlSerializer(typeof (ReportSettingsFile));

                        ser.Serialize(fs, this);
                    }
                }
                catch (Exception ex)
                {
                    // The error is shown to the user and swallowed, so callers get no sign that
                    // saving failed.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        public static ReportSettingsFile Load(string fileName)
        {
            ReportSettingsFile rsf = new ReportSettingsFile(fileName);

            try
            {
                // A missing file is not an error. The empty settings built above are returned with
                // FileName set, so a later Save creates the file.
                if (System.IO.File.Exists(fileName))
                {
                    using (System.IO.FileStream fs =
                        new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        System.Xml.Serialization.XmlSerializer ser =
                            new System.Xml.Serialization.XmlSerializer(typeof(ReportSettingsFile));

                        // The reader rejects any DTD and resolves no external resources. A file
                        // containing a DTD makes Deserialize throw, and the catch then returns the
                        // empty settings.
                        System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings
                        {
                            DtdProcessing = System.Xml.DtdProcessing.Prohibit,
                            XmlResolver = null
                        };

                        using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs, readerSettings))
                        {
                            rsf = (ReportSettingsFile)ser.Deserialize(reader);
                        }
                        // FileName is XmlIgnore, so the deserialized object has an empty FileName
                        // until it is set here; without this step, Save would do nothing.
                        rsf.FileName = fileName;
                    }
                }

                rsf.FileName = fileName;

            }
            catch (Exception)
            {
                // If the exception came before or during Deserialize, rsf is still the object
                // built at the start, so any read failure yields empty settings that keep the
                // path.
                return rsf;
            }


            return rsf;
        }
    }
}
