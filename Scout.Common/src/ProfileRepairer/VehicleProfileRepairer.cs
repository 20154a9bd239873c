/*
 * Applies the same 16-channel AinCollection trim to a single profile, given either as a file path
 * ending in "profile" or as inline XML starting with "<". A file is saved back in place and Repair
 * returns an empty string, while inline XML is returned as the repaired text.
 */
using System.Linq;
using System.Xml.Linq;

namespace Scout.Common.ProfileRepairer
{
    internal class VehicleProfileRepairer : Repairer
    {
        private readonly string _path = string.Empty;
        private readonly string _xml = string.Empty;

        /// <summary>
        /// If criterion passes both tests, both fields are set, and Repair uses the inline XML
        /// because _xml is non-empty.
        /// </summary>
        public VehicleProfileRepairer(string criterion)
        {
            if (criterion.EndsWith("profile"))
            {
                _path = criterion;
            }

            if (criterion.StartsWith("<"))
            {
                _xml = criterion;
            }
        }

        public override string Repair()
        {
            var result = string.Empty;

            var xDoc = _xml == string.Empty ? XDocument.Load(_path) : XDocument.Parse(_xml);

            if (xDoc.Root != null)
            {
                ParseProfile(xDoc);
            }

            if (_xml == string.Empty)
            {
                xDoc.Save(_path);
            }
            else
            {
                result = xDoc.ToString();
            }
            
            return result;
        }

        private void ParseProfile(XDocument file)
        {
            var sensors = file.Root.Element("Sensors").Descendants("SensorBase").Where(xElement => xElement.Element("Options") != null).ToList();

            foreach (var sensor in sensors)
            {
                // The Where filter above guarantees that Options exists here.
                var ainCollection = sensor.Element("Options").Element("AinCollection");

                if (ainCollection == null) continue;

                var elements = ainCollection.Elements("AinChannelInfo");
                // For example, a sensor with 18 channels keeps the first 16 and loses 2.
                var except = elements.Skip(16).ToList();
                except.ForEach(i => i.Remove());
            }
        }
    }
}
