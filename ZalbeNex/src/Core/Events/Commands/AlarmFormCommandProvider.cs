/*
 * Draws an alarm message on a map by wrapping the request in a command and running it at once.
 * RendererCommand holds the Graphics, map control and message, and Execute hands them to
 * AlarmRenderer.DrawRendererLastMessageBitmap.
 */
using System.Drawing;

using ZalbeNex.GIS.Interface;

using Telerik.WinControls;
using ZalbeNex.Wpf.Controls;
using ZalbeNex.Data;

namespace ZalbeNex.Core.Events.Commands
{
    public class AlarmFormCommandProvider
    {
        public void DrawOnMap(Graphics g, IMapControl currentMapControl, AlarmMessage alarmMessage)
        {
            // A new command is built for each call, so nothing is kept between draws.
            RendererCommand renderConverter = new RendererCommand(g, currentMapControl, alarmMessage);

            // Выполнение операции (через посредника).
            renderConverter.Execute();
        }
    }

    public abstract class Command
    {
        public abstract void Execute();
        /// <summary>
        /// Does nothing by default; subclasses override it only if they can be undone.
        /// </summary>
        public virtual void UnExecute()
        {
        }
    }

    public class RendererCommand : Command
    {
        // Получатели.
        private readonly Graphics _g;
        private readonly IMapControl _currentMapControl;
        private readonly AlarmMessage _alarmMessage;

        // Полный конструктор.
        public RendererCommand(Graphics g, IMapControl currentMapControl, AlarmMessage alarmMessage )
        {
            _g = g;
            _currentMapControl = currentMapControl;
            _alarmMessage = alarmMessage;
        }

        // Реализация команды.

        public override void Execute()
        {
            // Arguments go in the order graphics, message, map control, which differs from the
            // constructor's order.
            AlarmRenderer.DrawRendererLastMessageBitmap(_g, _alarmMessage, _currentMapControl);
        }
    }
}
