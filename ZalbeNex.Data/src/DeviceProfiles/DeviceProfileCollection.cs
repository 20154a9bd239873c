/*
 * Keeps the device profiles as an XML file and, on load, rebuilds it from the first source that
 * exists: the file itself, its .backup copy, or profiles.xml beside the application. Every
 * successful load passes through LoadFromFileAndSave, which upgrades each profile, keeps just the
 * profiles whose terminal serial matches a given terminal, and writes the result straight back
 * through Save. Save writes a .new file first and copies the previous target to .backup before
 * copying over it. The Path set at load is what the instance Save later writes to, and neither
 * Path nor Guid is serialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Terminals;

namespace ZalbeNex.Data.DeviceProfiles
{
    [Serializable]
    public class DeviceProfileCollection : CollectionBase, IEnumerable<DeviceProfile>
    {
        [XmlIgnore]
        public string Path { get; set; }

        [XmlIgnore]
        public Guid Guid { get; set; }

        public DeviceProfileCollection()
        {
            // Each instance gets a new Guid, including each one XmlSerializer creates while
            // reading.
            Guid = Guid.NewGuid();
        }

        public DeviceProfileCollection(string setPath)
        {
            Path = setPath;
            Guid = Guid.NewGuid();
        }

        public void Add(DeviceProfile profile)
        {
            List.Add(profile);
        }

        public DeviceProfile this[int index]
        {
            get { return List[index] as DeviceProfile; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Tries the file, then its .backup copy, then profiles.xml in the application folder; an
        /// error the .backup copy cannot recover gives an empty collection at fileName.
        /// </summary>
        public static DeviceProfileCollection Load(string fileName, TerminalCollection terminals)
        {
            DeviceProfileCollection p;

            try
            {
                if (File.Exists(fileName))
                {
                    return LoadFromFileAndSave(fileName, fileName, terminals);
                }
                else if (File.Exists(String.Format("{0}.backup", fileName)))
                {
                    return LoadFromFileAndSave(String.Format("{0}.backup", fileName), fileName, terminals);
                }
                else
                {
                    // With no terminals an empty file is made here, so the next Load finds
                    // fileName present and takes the first branch.
                    if (terminals.Count == 0)
                    {
                        File.Create(fileName).Close();
                    }

                    // Last source: a profiles.xml in the application folder, read and then saved
                    // under fileName.
                    string startProfileFilePath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "profiles.xml";
                    if (File.Exists(startProfileFilePath))
                    {
                        return LoadFromFileAndSave(startProfileFilePath, fileName, terminals);
                    }


                    // With no source at all, the result is an empty collection whose Save writes
                    // to fileName.
                    p = new DeviceProfileCollection(fileName);
                }
            }
            catch (Exception)
            {
                // Any failure above, such as an unreadable file, gets one retry from the .backup
                // copy; a failure there too is swallowed and ends in an empty collection.
                try
                {
                    if (File.Exists(String.Format("{0}.backup", fileName)))
                    {
                        return LoadFromFileAndSave(String.Format("{0}.backup", fileName), fileName, terminals);
                    }
                }
                catch (Exception)
                {
                }

                p = new DeviceProfileCollection(fileName);
            }

            return p;
        }

        private static DeviceProfileCollection LoadFromFileAndSave(string saveFromPath, string saveToPath, IEnumerable<Terminal> terminals)
        {
            DeviceProfileCollection newCollection = new DeviceProfileCollection();

            using (FileStream fs = new FileStream(saveFromPath, FileMode.Open))
            {
                XmlSerializer xs = new XmlSerializer(typeof(DeviceProfileCollection));
                var collection = (DeviceProfileCollection)xs.Deserialize(fs);

                foreach (DeviceProfile profile in collection)
                {
                    // Each deserialized profile is upgraded before matching.
                    Helpers.Common.UpdateOldProfile(profile);
                }

                // Output follows terminal order with at most one profile per terminal, the first
                // whose TerminalSerial equals its SerialNo; profiles with no matching terminal are
                // dropped, and no terminals gives an empty result. Example: terminals "A","B" and
                // profiles B, A, A2 (also "A") give A, B.
                foreach (Terminal terminal in terminals)
                {
                    foreach (DeviceProfile profile in collection)
                    {
                        if (profile.TerminalSerial == terminal.SerialNo)
                        {
                            newCollection.Add(profile);
                            break;
                        }
                    }
                }
            }

            // Written back at once, so afterwards the file at saveToPath holds only the matched
            // profiles.
            Save(saveFromPath, saveToPath, newCollection);

            newCollection.Path = saveToPath;
            return newCollection;
        }

        public void Save()
        {
            Save(Path, Path, this);
        }

        /// <summary>
        /// When saveFromPath exists, the data is serialized to saveFromPath plus ".new", the
        /// current saveToPath file, if any, is copied to its .backup, and the .new file is then
        /// copied over saveToPath. Otherwise saveToPath is serialized to directly and no backup is
        /// made. For the instance Save both paths are Path.
        /// </summary>
        public static void Save(string saveFromPath, string saveToPath, DeviceProfileCollection profiles)
        {
            if (File.Exists(saveFromPath))
            {
                string newPath = saveFromPath + ".new";

                using (FileStream fs = new FileStream(newPath, FileMode.Create))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(DeviceProfileCollection));
                    xs.Serialize(fs, profiles);
                }

                if (File.Exists(saveToPath))
                    File.Copy(saveToPath, String.Format("{0}.backup", saveToPath), true);

                File.Copy(newPath, saveToPath, true);
            }
            else
            {
                using (FileStream fs = new FileStream(saveToPath, FileMode.Create))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(DeviceProfileCollection));
                    xs.Serialize(fs, profiles);
                }
            }
        }

        /// <summary>
        /// Linear search on the serial text; returns the first match, or null.
        /// </summary>
        public DeviceProfile FindProfile(string serial)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].TerminalSerial == serial)
                {
                    return this[i];
                }
            }
            
            return null;
        }

        /// <summary>
        /// Удаляет профиль из коллекции
        /// </summary>
        /// <param name="deviceProfile">профиль устройства</param>
        public void Remove(DeviceProfile deviceProfile)
        {
            List.Remove(deviceProfile);
        }

        /// <summary>
        /// Удаляет профиль из коллекции по серийнику
        /// </summary>
        /// <param name="serial">серийник</param>
        public void RemoveBySerial(int serial)
        {
            // Matches are copied into a list first, because removing while enumerating the
            // collection itself would change it mid-loop.
            var removed = (from o in this where o.Serial == serial select o).ToList();
            foreach (DeviceProfile deviceProfile in removed)
            {
                Remove(deviceProfile);
            }
        }

        /// <summary>
        /// Удаляет профиль из коллекции по серийнику
        /// </summary>
        /// <param name="serial">серийник</param>
        public void RemoveBySerial(string serial)
        {
            // Same two-step removal, matched on the serial text, which falls back to Serial when
            // unset.
            var removed = (from o in this where o.TerminalSerial == serial select o).ToList();
            foreach (DeviceProfile deviceProfile in removed)
            {
                Remove(deviceProfile);
            }
        }

        /// <summary>
        /// Содержит ли устройство с серийным номером serial
        /// </summary>
        /// <param name="serial">серийник</param>
        /// <returns>true - содержит, false - нет</returns>
        public bool Contains(string serial)
        {
            return (from o in this where o.TerminalSerial == serial select o).Count() > 0;
        }

        /// <summary>
        /// Hides CollectionBase's non-generic enumerator so foreach and LINQ see typed profiles;
        /// each stored item is cast to DeviceProfile.
        /// </summary>
        public new IEnumerator<DeviceProfile> GetEnumerator()
        {
            foreach (var profile in List)
                yield return (DeviceProfile)profile;
        }
    }
}
