using System;
using Scout.Common.Data;

namespace ZalbeNex.Data.Routes.Validation
{
    /// <summary>
    /// Фабрика для создания валидаторов трека
    /// </summary>
    public static class ValidatorFactory
    {
        /// <summary>
        /// Создает валидатор gps трека на основе настроек
        /// </summary>
        /// <param name="validSatelliteCount">Минимальное количество действующих спутников</param>
        /// <param name="isFilterFixPoint">Флаг, указывающий, что координата трека должна быть с флагом Fixed</param>
        /// <returns>Возвращает валидатор трека</returns>
        public static IRouteValidator CreateGpsValidator(int validSatelliteCount, bool isFilterFixPoint)
        {
            // A new validator is built on every call; its settings are copied at creation time.
            return new GpsRouteValidator(validSatelliteCount, isFilterFixPoint);
        }

        /// <summary>
        /// Создает кастомный валидатор на основе предиката
        /// </summary>
        /// <param name="predicate">Предикат точки трека</param>
        /// <returns>Кастомный валидатор трека</returns>
        public static IRouteValidator CreateCustomValidator(Func<RoutePoint, bool> predicate)
        {
            // The returned validator accepts only List<RoutePoint> tracks.
            return new CustomRouteValidator(predicate);
        }

        public static IRouteValidator CreateCustomValidator2(Func<DatabasePack, bool> predicate)
        {
            // The returned validator accepts only List<DatabasePack> tracks; the RoutePoint
            // overload would invoke a null predicate.
            return new CustomRouteValidator(predicate);
        }

        public static IRouteValidator CreateSensorsValidator()
        {
            // Filters by timestamp only and ignores coordinates and satellites.
            return new SensorsRouteValidator();
        }
    }
}
