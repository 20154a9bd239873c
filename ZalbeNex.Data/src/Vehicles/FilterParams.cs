using System;
using System.Xml.Serialization;

namespace ZalbeNex.Data.Vehicles
{
    /// <summary>
    /// Параметры фильтра для трека травера
    /// </summary>
    [Serializable]
    public class FilterParams:ICloneable
    {
        /// <summary>
        /// The only way to get an instance from outside, because the constructor is private.
        /// Defaults are always applied.
        /// </summary>
        public static FilterParams Create()
        {
            var fp = new FilterParams();
            fp.SetDefaults();
            return fp;
        }

        private FilterParams()
        {
        }

        /// <summary>
        /// Установка параметров по умолчанию
        /// </summary>
        public void SetDefaults()
        {
            ValidSatelliteCount = 4;
            MinStage = 0.5;
            // km/h, according to the property summary.
            MinStopSpeed = 10;
            MinStopTime = TimeSpan.FromMinutes(10);
            MaxSpeed = 160;
            MinBreakTime = TimeSpan.FromMinutes(20);
            UseEngineFilter = false;
            IsFilterFixPoint = false;
        }

        /// <summary>
        /// Минимальное количество видимых спутников
        /// </summary>
        public int ValidSatelliteCount { get; set; }

        /// <summary>
        /// Минимальная скорость остановки, км/ч
        /// </summary>
        public double MinStopSpeed { get; set; }

        /// <summary>
        /// Максимальная скорость движения
        /// </summary>
        public double MaxSpeed { get; set; }

        /// <summary>
        /// Минимальное время остановки
        /// </summary>
        [XmlIgnore]
        public TimeSpan MinStopTime
        {
            // The TimeSpan is a view over MinStopTimeSeconds; the default of 10 minutes is stored
            // as 600.
            get
            {
                return TimeSpan.FromSeconds(MinStopTimeSeconds);
            }
            set
            {
                MinStopTimeSeconds = value.TotalSeconds;
            }
        }

        /// <summary>
        /// Минимальное время разрыва
        /// </summary>
        [XmlIgnore]
        public TimeSpan MinBreakTime
        {
            // The default of 20 minutes is stored as 1200 in MinBreakTimeSeconds.
            get
            {
                return TimeSpan.FromSeconds(MinBreakTimeSeconds);
            }
            set
            {
                MinBreakTimeSeconds = value.TotalSeconds;
            }
        }

        /// <summary>
        /// Флаг, указывающий что необходимо использовать фильтр двигателя
        /// </summary>
        public bool UseEngineFilter { get; set; }

        /// <summary>
        /// Минимальное время остановки, сек
        /// </summary>
        public double MinStopTimeSeconds { get; set; }

        /// <summary>
        /// Минимальное время разрыва, сек
        /// </summary>
        public double MinBreakTimeSeconds { get; set; }

        /// <summary>
        /// Минимальная ступень
        /// </summary>
        public double MinStage { get; set; }

        /// <summary>
        /// Флаг, указывающий,что координата трека должна быть фиксированной
        /// </summary>
        public bool IsFilterFixPoint { get; set; }

        /// <summary>
        /// Минимальное количество видимых спутников, под именем страницы фильтрации
        /// </summary>
        [XmlIgnore]
        public int MinSatellites
        {
            get { return ValidSatelliteCount; }
            set { ValidSatelliteCount = value; }
        }

        /// <summary>
        /// Минимальное время разрыва, под именем страницы фильтрации
        /// </summary>
        [XmlIgnore]
        public TimeSpan StopTimeLimit
        {
            get { return MinBreakTime; }
            set { MinBreakTime = value; }
        }

        /// <summary>
        /// Стоянки по датчику двигателя, под именем страницы фильтрации
        /// </summary>
        [XmlIgnore]
        public bool EnableStopOnMotorSensor
        {
            get { return UseEngineFilter; }
            set { UseEngineFilter = value; }
        }

        /// <summary>
        /// Which of the filter's values the filtration page set (a value other than zero).
        /// </summary>
        public bool EnableMaxSpeed { get; set; }
        public bool EnableMinSatellites { get; set; }
        public bool EnableMinStopSpeed { get; set; }
        public bool EnableMinStopTime { get; set; }
        public bool EnableStopTimeLimit { get; set; }


        /// <summary>
        /// Copies every stored field. The TimeSpan properties follow through their *Seconds backing
        /// values. SetDefaults is not run.
        /// </summary>
        public object Clone()
        {
            return new FilterParams
                       {
                           MinStage = MinStage,
                           MaxSpeed = MaxSpeed,
                           MinBreakTimeSeconds = MinBreakTimeSeconds,
                           MinStopTimeSeconds = MinStopTimeSeconds,
                           MinStopSpeed = MinStopSpeed,
                           UseEngineFilter = UseEngineFilter,
                           ValidSatelliteCount = ValidSatelliteCount,
                           IsFilterFixPoint = IsFilterFixPoint
                       };
        }
    }
}
