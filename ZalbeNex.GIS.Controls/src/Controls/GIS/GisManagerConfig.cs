/*
 * Keeps one process-wide GisManagerConfig object that is read from and written to an XML file in
 * the application startup folder. Instance loads it lazily under a lock on first access and falls
 * back to a default object when the file is missing or cannot be deserialized. Save writes the
 * current object back, Reload drops it so the next Instance access reads the file again, and
 * NewConfig swaps in an object supplied by the caller.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ZalbeNex.Controls.GIS
{
    public class GisManagerConfig
    {
        private static GisManagerConfig _instance;
        private static readonly object LockFlag = new Object();
        /// <summary>
        /// Resolves to GisManagerConfig.xml inside the startup folder of the running Windows Forms
        /// application.
        /// </summary>
        private static readonly string FileName = string.Format("{0}\\GisManagerConfig.xml", System.Windows.Forms.Application.StartupPath);

        [XmlIgnore]
        public static GisManagerConfig Instance
        {
            get
            {
                lock (LockFlag)
                {
                    if (_instance == null)
                    {
                        try
                        {
                            Load();
                        }
                        catch (Exception)
                        {
                            _instance = new GisManagerConfig();
                        }
                    }
                }
                return _instance;
            }
        }

        public static GisManagerConfig GetClone()
        {
            // Shallow copy, so reference-type members stay shared with the live instance;
            // _instance is null until Instance or Load has run.
            return (GisManagerConfig)_instance.MemberwiseClone();
        }

        public static void NewConfig(GisManagerConfig cfg)
        {
            _instance = cfg;
        }

        public static void Load()
        {
            using (var stream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            {
                var serializer = new XmlSerializer(typeof(GisManagerConfig));
                _instance = (GisManagerConfig)serializer.Deserialize(stream);
            }
        }

        public static void Reload()
        {
            _instance = null;
        }

        public static void Save()
        {
            lock (LockFlag)
            {
                // FileMode.Create truncates an existing file, so the whole file is rewritten on
                // each save.
                using (var stream = new FileStream(FileName, FileMode.Create))
                {
                    var serializer = new XmlSerializer(typeof(GisManagerConfig));
                    serializer.Serialize(stream, _instance);
                }
            }
        }
    }
}
