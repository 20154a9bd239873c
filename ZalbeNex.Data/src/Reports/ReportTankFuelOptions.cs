using System;
using System.ComponentModel;

namespace ZalbeNex.Data.Reports
{
    /// <summary>
    /// Параметры для расчета заправок и сливов на основе сравнения уровней топлива
    /// </summary>
    [Serializable]
    public class ReportTankFuelOptions : ReportFuelOptions
    {
        private const string AlgoritmParametersTitle = "Параметры алгоритма";
        private const string AnalisParametersTitle = "Параметры оценки алгоритма";

        /// <summary>
        /// Временное окно поиска заправок и сливов
        /// </summary>
        [Description("Минимальное время между топливными событиями, минуты  {0-360}")]
        [Category(AlgoritmParametersTitle)]
        [DisplayName("1. Минимальное время между топливными событиями, мин")]
        public int MinDurationBetween { get; set; }

        /// <summary>
        /// Минимальное время топливного события 
        /// </summary>
        [Description("Минимальное допустимое время топливного события, минуты {0-360}")]
        [DisplayName("2. Минимальное время топливного события, мин")]
        [Category(AlgoritmParametersTitle)]
        public int MinFuelEventTime { get; set; }

        /// <summary>
        /// Допустимая погрешность в приросте/уменьшении топлива
        /// </summary>
        /// <remarks>Рекомендовано: между 1.01 - 1.05</remarks>
        [DisplayName("3. Минимальная заправка или слив, %")]
        [Description("Минимальная заправка или слив, % от полного бака  {0-20}")]
        [Category(AlgoritmParametersTitle)]
        public float PercentageError { get; set; }

        #region не используемые параметры

        /// <summary>
        /// Фильтр времени после старта двигателя, секунды
        /// </summary>
        /// <remarks>Игнорирует параметры в этом интервале</remarks>
        [Browsable(false)]
        public int EngineFilterSeconds { get; set; }

        /// <summary>
        /// Передискретизация - период, сек
        /// </summary>
        [DisplayName("4. Аппертура, сек")]
        [Category(AlgoritmParametersTitle)]
        [Browsable(false)]
        [Description("Аппертура, сек")]
        public int FillingAppertureFilter { get; set; }

        /// <summary>
        /// Передискретизация - период, сек
        /// </summary>
        [Browsable(false)]
        public int DrainingAppertureFilter { get; set; }

        /// <summary>
        /// Ширина окна анализа (АКР)
        /// </summary>
        [Browsable(false)]
        public int FillingAppertureKr { get; set; }

        /// <summary>
        /// Ширина окна анализа (АКР)
        /// </summary>
        [Browsable(false)]
        public int DrainingAppertureKr { get; set; }

        /// <summary>
        /// Минимальная заправка, % от полного бака
        /// </summary>
        [Browsable(false)]
        public double PorogUp { get; set; }

        /// <summary>
        /// Минимальный слив, % от полного бака
        /// </summary>
        [Browsable(false)]
        public double PorogDown { get; set; }

        /// <summary>
        /// Ширина окна усреднения (амф), сек
        /// </summary>
        [Browsable(false)]
        public int LapMf { get; set; }

        [Browsable(false)]
        public int StopTimeLimit { get; set; }

        [Browsable(false)]
        public double SpeedLimit { get; set; }

        [Browsable(false)]
        public double LozkMax { get; set; }

        [Browsable(false)]
        public double LozkMin { get; set; }

        [Browsable(false)]
        public int FillingRefineIntervalBegin { get; set; }

        [Browsable(false)]
        public int FillingRefineIntervalEnd { get; set; }

        [Browsable(false)]
        public int SPorogFilling { get; set; }

        [Browsable(false)]
        public int SPorogDraining { get; set; }

        [Browsable(false)]
        public FillingVolumeType FillingVolumeDetermine { get; set; }

        [Browsable(false)]
        public double FuelPorogUp { get; set; }

        [Browsable(false)]
        public double FuelPorogDown { get; set; }

        [Browsable(false)]
        public bool IgnoreFillingsAtMove { get; set; }

        [Browsable(false)]
        public bool IgnoreDrainingsAtMove { get; set; }

        /// <summary>
        /// Коэффициент при оценке отношения вертикальной составляющей к длине следа
        /// </summary>
        [Browsable(false)]
        public double LsOtnPorogOzk { get; set; }

        /// <summary>
        /// Коэффициент при оценке отношения вертикальных составляющих концевых точек следа
        /// </summary>
        [Browsable(false)]
        public double PrHPorog { get; set; }

        /// <summary>
        /// Коэффициент при оценке отношения расстояния между концевыми точками следа к длине следа
        /// </summary>
        [Browsable(false)]
        public double PrLPorog { get; set; }
        #endregion

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ReportTankFuelOptions()
        {
            SetDefaults();
        }

        /// <summary>
        /// Заполнить параметры настроек по умолчанию
        /// </summary>
        public override void SetDefaults()
        {
            // Minutes. MinFuelEventTime below is also in minutes.
            MinDurationBetween = 5;
            PercentageError = 1.05f;
            MinFuelEventTime = 1;
            EngineFilterSeconds = 30;
            FillingAppertureFilter = 120;
            FillingAppertureKr = 8;
            PorogUp = 4.0;
            PorogDown = 1.0;
            // 0 turns the median filter off for this algorithm.
            LapMf = 0;
            StopTimeLimit = 100;
            SpeedLimit = 5.0;
            LsOtnPorogOzk = 0.3;
            PrHPorog = 0.3;
            PrLPorog = 0.3;
            // The drain threshold (50) is set much lower than the filling threshold (400).
            SPorogDraining = 50;
            SPorogFilling = 400;
            LozkMin = 0.3;
            LozkMax = 2;
            PorogLslPseg1NormRkr = 1.2;
            PorogLslPseg2NormRkr = 1.2;
            PorogLslPseg3NormRkrMin = 0.8;
            PorogLslPseg3NormRkrMax = 1.3;
            PorogLslPseg4NormRkrMin = 0.8;
            PorogLslPseg4NormRkrMax = 1.3;
            PorogLslPsegH05NormRkrMin = 0.8;
            PorogLslPsegH05NormRkrMax = 1.1;
            IgnoreDrainingsAtMove = true;
            IgnoreFillingsAtMove = true;
            // Must stay last-but-one so that a full reset also restores the volume-refinement
            // settings.
            SetDefaultsForDetailedSpentReport();
            CalculateMoveAverageSpent = true;
        }

        /// <summary>
        /// Sets only the filling-refinement fields; this class has no draining refinement or
        /// stop-consumption fields.
        /// </summary>
        public override void SetDefaultsForDetailedSpentReport()
        {
            FillingVolumeDetermine = FillingVolumeType.Smoothed;
            FillingRefineIntervalBegin = 10;
            FillingRefineIntervalEnd = 5;
        }
    }
}
