using System.Drawing;
using System.Linq;
using NLog;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// The message client on the map: the messages and tasks checked in its lists are drawn at their places over the map,
    /// the task chosen in its own colour, and a message chosen is brought to the map's centre.
    /// </summary>
    public static class WorkWithMap
    {
        private static readonly Logger Logger = LogManager.GetLogger("WorkWithMap");
        private static IGisManager _gisManager;
        private static bool _canUpdateVisibilityObjects = true;

        /// <summary>
        /// False while many marks change at once: the map is redrawn once, when it is set back.
        /// </summary>
        public static bool CanUpdateVisibilityObjects
        {
            get { return _canUpdateVisibilityObjects; }
            set { _canUpdateVisibilityObjects = value; }
        }

        /// <summary>
        /// The task chosen in the tasks' list (null for none).
        /// </summary>
        public static TaskViewInfo CurrentTask { get; set; }

        private static IGisManager GisManager
        {
            get
            {
                if (_gisManager == null)
                {
                    _gisManager = IoC.Container.Resolve<IGisManager>();
                    _gisManager.SelfDraw += MapSelfDraw;
                }
                return _gisManager;
            }
        }

        /// <summary>
        /// Centres the map on a message (or a message with its task) that has a place.
        /// </summary>
        public static void ShowMessageOnMap(object param)
        {
            var message = param as MessageViewInfo;
            var withTask = param as MessageViewInfoWhithTask;
            if (withTask != null)
                message = withTask.MessageInfo;
            if (message == null || (message.Latitude == 0 && message.Longitude == 0))
                return;
            var map = GisManager.CurrentMapControl;
            if (map == null)
                return;
            map.SetGeoCenter(message.Latitude, message.Longitude);
            map.Refresh();
        }

        /// <summary>
        /// Redraws the map with the marks checked now.
        /// </summary>
        public static void UpdateVisibleObjects(object param)
        {
            if (!CanUpdateVisibilityObjects)
                return;
            var map = GisManager.CurrentMapControl;
            if (map != null)
                map.Refresh();
        }

        private static void MapSelfDraw(object sender, SelfDrawEventArgs e)
        {
            var manager = MessageClientManager.Instance;
            var map = sender as IMapControl ?? GisManager.CurrentMapControl;
            if (manager == null || map == null)
                return;
            try
            {
                foreach (var message in manager.MessagesToMessageList.Where(m => m.IsChecked).Select(m => m.MessageInfo))
                {
                    DrawMark(e.Graphics, map, message, Brushes.Blue);
                }
                foreach (var task in manager.Tasks.Where(t => t.IsChecked || t == CurrentTask))
                {
                    DrawMark(e.Graphics, map, task.TaskMessageInfo, task == CurrentTask ? Brushes.Red : Brushes.DarkGreen);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static void DrawMark(Graphics graphics, IMapControl map, MessageViewInfo message, Brush brush)
        {
            if (message.Latitude == 0 && message.Longitude == 0)
                return;
            int x, y;
            map.Geo2Dev(message.Latitude, message.Longitude, out x, out y);
            graphics.FillEllipse(brush, x - 5, y - 5, 10, 10);
            graphics.DrawString(message.Text ?? string.Empty, SystemFonts.DefaultFont, brush, x + 7, y - 7);
        }
    }
}
