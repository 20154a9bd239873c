/*
 * Trims a collection file in place. Under every DeviceProfile at any depth, each SensorBase in its
 * Sensors element that has Options and an AinCollection keeps only its first 16 AinChannelInfo
 * entries. The file is loaded from and saved back to the same path, and Repair returns an empty
 * string.
 */
using System.Linq;
using System.Xml.Linq;

namespace Scout.Common.ProfileRepairer
{
    internal class VehicleProfileCollectionRepairer : Repairer
    {
        private readonly string _path;

        public VehicleProfileCollectionRepairer(string path)
        {
            _path = path;
        }

        public override string Repair()
        {
            var xDoc = XDocument.Load(_path);

            if (xDoc.Root != null)
            {
                var items = xDoc.Root.Descendants("DeviceProfile").Select(item => item).ToList();

                foreach (var item in items)
                {
                    var sensors = item.Element("Sensors").Descendants("SensorBase").Where(xElement => xElement.Element("Options") != null).ToList();

                    foreach (var sensor in sensors)
                    {
                        if (sensor != null)
                        {
                            var options = sensor.Element("Options");

                            if (options == null)
                            {
                                continue;
                            }

                            var ainCollection = options.Element("AinCollection");

                            if (ainCollection == null) continue;

                            var elements = ainCollection.Elements("AinChannelInfo");   
                            // Keeps the first 16 channels: with 20, the last 4 are removed, and
                            // with 16 or fewer none are. ToList collects the extras before removal
                            // so removing them does not change the sequence being enumerated.
                            var except = elements.Skip(16).ToList();
                            except.ForEach(i => i.Remove());
                        }
                    }
                }
            }

            // The file is saved even when the root is null or nothing changed.
            xDoc.Save(_path);

            return string.Empty;
        }
    }
}
