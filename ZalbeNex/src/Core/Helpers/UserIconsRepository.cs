using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using NLog;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core
{
    /// <summary>
    /// The vehicles' own icons for moving and for stopping, chosen among the image files of the
    /// ICONES folder beside the program; the choices are kept in that folder's icons.xml. A vehicle
    /// with no choice has the default icons, which the map draws itself.
    /// </summary>
    public class UserIconsRepository : IUserIconsRepository
    {
        private const string FileName = "icons.xml";
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly List<VehicleIcon> _icons = new List<VehicleIcon>();

        public UserIconsRepository()
        {
            Path = Application.StartupPath;
            var file = System.IO.Path.Combine(IconsFolder, FileName);
            if (!File.Exists(file))
                return;
            try
            {
                using (var stream = File.OpenRead(file))
                    _icons = (List<VehicleIcon>)new XmlSerializer(typeof(List<VehicleIcon>)).Deserialize(stream);
                IsSuccessfulLoad = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot read the vehicles' icons from {0}", file);
            }
        }

        /// <summary>
        /// The folder that holds the icons' folder ICONES.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Whether the icons' choices were read.
        /// </summary>
        public bool IsSuccessfulLoad { get; private set; }

        public string IconsFolder
        {
            get { return System.IO.Path.Combine(Path, "ICONES"); }
        }

        public string DefaultMoveImageName
        {
            get { return "default_move"; }
        }

        public string DefaultStopImageName
        {
            get { return "default_stop"; }
        }

        public string GetVehicleMoveIconName(int vehicleId)
        {
            var icon = _icons.FirstOrDefault(i => i.Id == vehicleId);
            return icon == null || icon.MoveIconName == string.Empty ? DefaultMoveImageName : icon.MoveIconName;
        }

        public string GetVehicleStopIconName(int vehicleId)
        {
            var icon = _icons.FirstOrDefault(i => i.Id == vehicleId);
            return icon == null || icon.StopIconName == string.Empty ? DefaultStopImageName : icon.StopIconName;
        }

        public void UpdateVehicleIcon(int vehicleId, string iconName, bool isMoveIcon)
        {
            var icon = _icons.FirstOrDefault(i => i.Id == vehicleId);
            if (icon == null)
                _icons.Add(icon = new VehicleIcon { Id = vehicleId });
            if (isMoveIcon)
                icon.MoveIconName = iconName;
            else
                icon.StopIconName = iconName;
            Directory.CreateDirectory(IconsFolder);
            using (var stream = File.Create(System.IO.Path.Combine(IconsFolder, FileName)))
                new XmlSerializer(typeof(List<VehicleIcon>)).Serialize(stream, _icons);
        }

        /// <summary>
        /// The image of an icon of the ICONES folder; null for a default icon or a missing file.
        /// </summary>
        public Image GetIcon(string iconName)
        {
            var file = System.IO.Path.Combine(IconsFolder, iconName);
            return File.Exists(file) ? Image.FromFile(file) : null;
        }

        /// <summary>
        /// The image files of the ICONES folder, by their names.
        /// </summary>
        public IEnumerable<string> GetIconNames()
        {
            return Directory.Exists(IconsFolder)
                ? Directory.GetFiles(IconsFolder).Select(System.IO.Path.GetFileName).Where(f => new[] { ".gif", ".jpg", ".jpeg", ".png" }.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant()))
                : Enumerable.Empty<string>();
        }
    }
}
