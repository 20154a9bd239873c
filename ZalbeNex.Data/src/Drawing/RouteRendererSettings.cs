#region Using Directives

using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;

#endregion

namespace ZalbeNex.Data.Drawing
{
    /// <summary>
    /// Настройки рендерера маршрутов
    /// </summary>
    [Serializable]
    public class RouteRendererSettings : IRouteRendererSettings
    {

        #region Declarations

        /// <summary>
        /// Режим отрисовки маршрута
        /// </summary>
        public RouteDrawMode DrawMode
        {
            get { return _drawMode; }
            set { _drawMode = value; }
        }

        /// <summary>
        /// Отображать ли время на маршруте
        /// </summary>
        public bool ViewTime
        {
            get { return _viewTime;}
            set { _viewTime = value; }
        }
        /// <summary>
        /// Отображать ли дату на маршруте
        /// </summary>
        public bool ViewDate { get; set; }
        /// <summary>
        /// Отображать ли секунды на маршруте
        /// </summary>
        public bool ViewSeconds { get; set; }
        /// <summary>
        /// Отображать ли кол-во спутников на маршруте
        /// </summary>
        public bool ViewSatteliteCount { get; set; }
        /// <summary>
        /// Отображать ли скорость на маршруте
        /// </summary>
        public bool ViewSpeed { get; set; }
        /// <summary>
        /// Отображать или нет температуру на маршруте
        /// </summary>
        public bool ViewTemperature { get; set; }
        /// <summary>
        /// Рисовать ли скорость в удвоенной форме
        /// </summary>
        public bool IsSpeedDouble { get; set; }

        /// <summary>
        /// DrawMode starts as Normal and ViewTime starts true. Every other display flag starts
        /// false, so only time labels show until settings say otherwise.
        /// </summary>
        private RouteDrawMode _drawMode = RouteDrawMode.Normal;
        /// <summary>
        /// These defaults also apply when a serialized copy omits a value, because deserialization
        /// starts from a new instance.
        /// </summary>
        private bool _viewTime = true;

        #endregion

    }
}
