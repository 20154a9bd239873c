using System;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data
{
    /// <summary>
    /// Тревожное сообщение о событии транспортного средства
    /// </summary>
    public class AlarmMessage
    {
        /// <summary>
        /// Госномер транспортного средства
        /// </summary>
        public string VehicleGosNo { get; set; }

        public int VehicleId { get; set; }

        public DateTime DateTime { get; set; }

        public VehicleEventType EventType { get; set; }

        public string MessageText { get; set; }

        /// <summary>
        /// Адрес места события
        /// </summary>
        public string PlaceAddress { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// Показывать ли сообщение в окне
        /// </summary>
        public bool ShowDialog { get; set; }

        /// <summary>
        /// Точка маршрута, в которой произошло событие
        /// </summary>
        public RoutePoint Point { get; set; }
    }
}
