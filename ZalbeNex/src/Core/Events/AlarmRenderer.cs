using System.Drawing;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Core.Events
{
    /// <summary>
    /// Draws an alarm on the map: its image at the alarm's point, and beside it the vehicle and the
    /// alarm's text.
    /// </summary>
    public static class AlarmRenderer
    {
        public static void DrawRendererLastMessageBitmap(Graphics g, AlarmMessage alarmMessage, IMapControl mapControl)
        {
            if (alarmMessage.Point == null)
                return;
            int x, y;
            mapControl.Geo2Dev(alarmMessage.Point.Lat, alarmMessage.Point.Lon, out x, out y);
            var image = Resources.alarm_message_24;
            if (image != null)
                g.DrawImage(image, x - image.Width / 2, y - image.Height / 2);
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
                g.DrawString(alarmMessage.VehicleGosNo + ": " + alarmMessage.MessageText, font, Brushes.Red, x + 12, y - 6);
        }
    }
}
