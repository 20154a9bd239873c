namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using ZalbeNex.Data.DeviceProfiles.Sensors;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.Reporting.Options.Params;
    using ZalbeNex.Reporting.Properties;

    /// <summary>
    /// температурный отчет
    /// </summary>
    public class TemperatureReportObject : ReportBaseObject
    {
        /// <summary>
        /// имя объекта
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string ObjectName { get; set; }

        /// <summary>
        /// Максимальная температура 
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public double MaxTemperature { get; set; }

        /// <summary>
        /// Минимальная температура
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public double MinTemperature { get; set; }

        /// <summary>
        /// группированные формуляры
        /// </summary>
        public GroupedPeriodFormulars GroupedPeriodFormulars { get; set; }

        /// <summary>
        /// инфомация о маршруте - в нем содержится информация о периодах - базируясь на артибутах каждого из них и на опциях отчета производим заполнение
        /// </summary>
        /// <param name="route">маршрут с периодами</param>
        /// <param name="reportParams">опции отчета</param>
        public void ResolvePeriods(Route route, TemperatureReportParams reportParams)
        {
            // A null route leaves GroupedPeriodFormulars unset rather than empty, so templates
            // must cope with a missing grouping.
            if (route == null)
            {
                return;
            }

            // The sensor is looked up by the type's short name; the cast is safe only if the
            // profile stores a TemperatureSensor under that key.
            var temperatureSensor = (TemperatureSensor)route.Terminal.Profile.Sensors[typeof(TemperatureSensor).Name];
            if (temperatureSensor != null)
            {
              // AIN0 is used as an index into each point's AnalogValues array, not as a sensor
              // identity.
              int id = temperatureSensor.AIN0;
              // A fresh grouping is built on every call, so calling twice replaces earlier results
              // instead of appending.
              GroupedPeriodFormulars = new GroupedPeriodFormulars();
              foreach (RoutePeriodBase period in route.Periods)
              {
                PeriodFormular formular = this.GetPeriodFormular(period, id);
                GroupedPeriodFormulars.Add(formular);
              }
            }
            else
            {
                // A route whose terminal has no temperature sensor is an error for this report,
                // not an empty report.
                string exceptionMessage = Resources.TemperatureReportObject_ResolvePeriods_NoTemperatureSensor;
                throw new Exception(exceptionMessage);
            }
        }

        /// <summary>
        /// формирование формуляра по периоду
        /// </summary>
        /// <param name="period">период</param>
        /// <param name="sensorId">идентификатор датчика</param>
        /// <returns>формуляр по периоду</returns>
        private PeriodFormular GetPeriodFormular(RoutePeriodBase period, int sensorId)
        {
            PeriodFormular formular = new PeriodFormular
           {
               PeriodName = this.GetPeriodName(period),
               BeginDate = period.BeginDateTime,
               EndDate = period.EndDateTime,
               Duration = period.Duration
           };

            // Temperatures are filled before AdditionalInfo, but neither step depends on the
            // other.
            this.ResolveSensorsValues(formular, period, sensorId);
            formular.AdditionalInfo = this.GetAdditionalInfo(period);
            return formular;
        }

        /// <summary>
        /// получить доп. информацию в зависимости от типа период
        /// </summary>
        /// <param name="period">период</param>
        /// <returns>адрес или расстояние</returns>
        private string GetAdditionalInfo(RoutePeriodBase period)
        {
            if (period is RouteStopPeriod)
            {
                return ((RouteStopPeriod)period).Address;
            }

            // Distance is written with one decimal, e.g. 12.345 becomes "12.3"; break periods and
            // unknown kinds get the "нет данных" placeholder.
            return period is RouteMovePeriod ? ((RouteMovePeriod)period).Distance.ToString("0.0") : "нет данных";
        }

        /// <summary>
        /// по точкам заполняем информацию о максимальной и минимальной температуре и вычисляем среднюю
        /// </summary>
        /// <param name="formular">формуляр</param>
        /// <param name="period">период</param>
        /// <param name="sensorId">идентификатор датчика</param>
        private void ResolveSensorsValues(PeriodFormular formular, RoutePeriodBase period, int sensorId)
        {
            // Seeding with int extremes makes the first point win both comparisons, so with one
            // point at 5.0 max, min and mid are all 5.0.
            formular.MaxTemperature = int.MinValue;
            formular.MinTemperature = int.MaxValue;
            double sumTemperature = 0;
            int readingCount = 0;

            period.Points.ForEach(point =>
            {
                // A point whose analog array is too short for the index has no reading and is
                // skipped.
                if (sensorId >= point.AnalogValues.Length)
                {
                    return;
                }

                double temperature = point.AnalogValues[sensorId];

                // Strict comparison keeps the earliest point when several share the maximum; the
                // same holds for the minimum below.
                if (formular.MaxTemperature < temperature)
                {
                    formular.MaxTemperature = temperature;
                    formular.MaxTemperatureLon = (float)point.Lon;
                    formular.MaxTemperatureLat = (float)point.Lat;
                    formular.MaxTPointDateTime = point.DateTime;
                }

                if (formular.MinTemperature > temperature)
                {
                    formular.MinTemperature = temperature;
                    formular.MinTemperatureLon = (float)point.Lon;
                    formular.MinTemperatureLat = (float)point.Lat;
                    formular.MinTPointDateTime = point.DateTime;
                }

                sumTemperature += temperature;
                readingCount++;
            });

            // With no readings the division is 0/0, giving NaN, and max and min stay at their int
            // seeds.
            formular.MidTemperature = sumTemperature / readingCount;
        }

        /// <summary>
        /// получить название периода
        /// </summary>
        /// <param name="period">период</param>
        /// <returns>название периода</returns>
        private string GetPeriodName(RoutePeriodBase period)
        {
            switch (period.PeriodType)
            {
                case RoutePeriodType.Move:
                    return "Движение";

                case RoutePeriodType.Stop:
                    // Stop periods carry a number so several stops in one day can be told apart.
                    return string.Format("Стоянка №{0}", ((RouteStopPeriod)period).StopNumber);

                case RoutePeriodType.Break:
                    return "Разрыв";

                default:
                    // Unknown period types get an empty name rather than an error.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets ReportRoute.
        /// </summary>
        internal Route ReportRoute { get; set; }
    }
}
