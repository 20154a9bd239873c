/*
 * Holds the tunable parameters of the fuel sensor analysis that finds fillings and drains and
 * refines consumption at stops, arranged for a property grid in three numbered categories.
 * Constructing an instance runs SetDefaults, which fills the first two groups and the inherited
 * thresholds and then calls SetDefaultsForDetailedSpentReport for the third group, so either
 * method can reset settings later. The ranges written in the Description texts are only shown to
 * the user; no setter here checks them.
 */
using System.ComponentModel;

namespace ZalbeNex.Data.Reports
{
    public class ReportFuelSensorOptions : ReportFuelOptions
    {
        /// <summary>
        /// Protected so subclasses can reuse the same category names; the leading digits keep the
        /// groups in order where categories are sorted by name.
        /// </summary>
        protected const string AlgoritmParametersTitle = "1.Поиск кандидатов на заправки и сливы ";
        protected const string AnalisParametersTitle = "2.Отбор из кандидатов";
        protected const string StopFuelSpentParamsTitle = "3.Уточнение заправок и расхода";
        /// <summary>
        /// Backs MinStopTime; the initializer gives 10 before the constructor runs, and
        /// SetDefaultsForDetailedSpentReport assigns the same 10 again.
        /// </summary>
        private double _minStopTime = 10;

        [DisplayName("1. Время переходного процесса по зажиганию, c")]
        [Category(AlgoritmParametersTitle)]
        [Description("Время переходного процесса по зажиганию, с {0-60}")]
        public int EngineFilterSeconds { get; set; }

        [Description("Период передискретизации, сек {60-300}")]
        [Category(AlgoritmParametersTitle)]
        [DisplayName("2. Период передискретизации, сек")]
        public int AppertureFilter { get; set; }

        [Description("Значение апертуры конечной разности {5-10}")]
        [Category(AlgoritmParametersTitle)]
        [DisplayName("3. Ширина окна анализа (АКР)")]
        public int AppertureKr { get; set; }

        /// <summary>
        /// With the defaults, AppertureKr 8 and LFragm 40 meet the rule in the description of at
        /// least four window widths: 40 &gt;= 32.
        /// </summary>
        [Category(AlgoritmParametersTitle)]
        [Description("Период оценки центрирования (>= 4 АКР) (интервал временной сегментации)")]
        [DisplayName("4. Период оценки центрирования")]
        public int LFragm { get; set; }

        /// <summary>
        /// The description allows 3, 5 or 7, with 0 turning the filter off; the default is 5.
        /// </summary>
        [Description("Величина апертуры медианного фильтра {3, 5, 7} (0 - фильтр отключен)")]
        [TypeConverter(typeof(IntTypeConverter))]
        [DisplayName("5. Ширина окна усреднения  (АМФ)")]
        [Category(AlgoritmParametersTitle)]
        public int LapMf { get; set; }

        /// <summary>
        /// A percentage of a full tank, not a volume: with the default 5 and a 400 litre tank, for
        /// example, the smallest filling is 20 litres.
        /// </summary>
        [Description("Минимальная заправка, % {5-20} от полного бака")]
        [DisplayName("6. Минимальная заправка, %")]
        [Category(AlgoritmParametersTitle)]
        public double PorogUp { get; set; }

        [Description("Минимальный слив, % {1-20} от полного бака")]
        [Category(AlgoritmParametersTitle)]
        [DisplayName("7. Минимальный слив, %")]
        public double PorogDown { get; set; }

        /// <summary>
        /// Hidden from the grid and not assigned by SetDefaults, so a new instance has 0 here and
        /// in FuelPorogDown.
        /// </summary>
        [Browsable(false)]
        public double FuelPorogUp { get; set; }

        [Browsable(false)]
        public double FuelPorogDown { get; set; }

        [Category(AnalisParametersTitle)]
        [Description("Порог площади однознаковых кластеров (ОЗК) для заправки")]
        [DisplayName("1. Порог площади ОЗК для заправки")]
        public int SPorog { get; set; }

        [Category(AnalisParametersTitle)]
        [DisplayName("2. Порог площади ОЗК для слива")]
        [Description("Порог площади однознаковых кластеров (ОЗК) для слива")]
        public int SPorogDrain { get; set; }

        [Category(AnalisParametersTitle)]
        [Description("Максимальное значение Lсл ОЗК {2}")]
        [DisplayName("3. L следа MAX")]
        public double LozkMax { get; set; }

        [Category(AnalisParametersTitle)]
        [Description("Минимальное значение Lсл ОЗК {0.3}")]
        [DisplayName("4. L следа MIN")]
        public double LozkMin { get; set; }

        [Description("Порог средней относительной длины следа {0.3}")]
        [DisplayName("5. Порог 1")]
        [Category(AnalisParametersTitle)]
        public double LsOtnPorogOzk { get; set; }

        [Description("Признак соотношения высот {0.3}")]
        [Category(AnalisParametersTitle)]
        [DisplayName("6. Порог 2")]
        public double PrHPorog { get; set; }

        [Category(AnalisParametersTitle)]
        [Description("Признак соотношения длин {0.3}")]
        [DisplayName("7. Порог 3")]
        public double PrLPorog { get; set; }

        [Category(AnalisParametersTitle)]
        [DisplayName("8. Пороговая скорость, км/ч")]
        [Description("Пороговая скорость, км/ч")]
        public double SpeedLimit { get; set; }

        [Category(AnalisParametersTitle)]
        [DisplayName("9. Минимальное время стоянки, cек")]
        [Description("Минимальное время стоянки на заправке/сливе, c {30-300}")]
        public int StopTimeLimit { get; set; }

        /// <summary>
        /// Neither this flag nor IgnoreDrainingsAtMove is assigned in SetDefaults, so both are
        /// false on a new instance.
        /// </summary>
        [DisplayName("10. Игнорировать заправки в движении")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [Category(AnalisParametersTitle)]
        [Description("Если заправка определена во время движения (или стоянки, короче минимально допустимой), она будет проигнорирована")]
        public bool IgnoreFillingsAtMove { get; set; }

        [TypeConverter(typeof(BooleanTypeConverter))]
        [Category(AnalisParametersTitle)]
        [DisplayName("11. Игнорировать сливы в движении")]
        [Description("Если слив определен во время движения (или стоянки, короче минимально допустимой), он будет проигнорирован")]
        public bool IgnoreDrainingsAtMove { get; set; }

        [Description("Способ определения объема заправок: по первичным данным (точный ДУТ), по сглаженному графику")]
        [Category(StopFuelSpentParamsTitle)]
        [TypeConverter(typeof(EnumTypeConverter))]
        [DisplayName("1. Способ определения объема")]
        public FillingVolumeType FillingVolumeDetermine { get; set; }

        /// <summary>
        /// Measured in resampling periods, per the description: with AppertureFilter at 120 s, the
        /// default begin of 10 spans 1200 s and the end of 5 spans 600 s; the draining pair uses
        /// the same defaults.
        /// </summary>
        [DisplayName("2. Начало интервала уточнения  для заправок")]
        [Description("Начало интервала уточнения для заправок (в интервалах передискретизации, рекомендуемое значение - 10.")]
        [Category(StopFuelSpentParamsTitle)]
        public int FillingRefineIntervalBegin { get; set; }

        [Category(StopFuelSpentParamsTitle)]
        [Description("Окончание интервала уточнения для заправок (в интервалах передискретизации, рекомендуемое значение - 5.")]
        [DisplayName("3. Окончание интервала уточнения  для заправок")]
        public int FillingRefineIntervalEnd { get; set; }

        [Category(StopFuelSpentParamsTitle)]
        [DisplayName("4. Начало интервала уточнения для сливов")]
        [Description("Начало интервала уточнения для сливов (в интервалах передискретизации, рекомендуемое значение - 10.")]
        public int DrainingRefineIntervalBegin { get; set; }

        [Category(StopFuelSpentParamsTitle)]
        [Description("Окончание интервала уточнения для сливов (в интервалах передискретизации, рекомендуемое значение - 5.")]
        [DisplayName("5. Окончание интервала уточнения для сливов")]
        public int DrainingRefineIntervalEnd { get; set; }

        /// <summary>
        /// Per its description, the weighted method weighs sensor consumption against sensor
        /// precision, which is the Precision property below.
        /// </summary>
        [Category(StopFuelSpentParamsTitle)]
        [TypeConverter(typeof(EnumTypeConverter))]
        [Description("Укажите метод расчета расхода на стоянках: \"По показаниям ДУТ\" - расход просто расчитывается по значениям ДУТ, \"По нормам расхода\" - расчет расхода по указанным нормам расхода на х.х / при нагрузке, \"Взвешенный метод\" подразумевает расчет расхода топлива за стоянку с учетом показаний ДУТа и норм расхода топлива. При этом вес показаний ДУТа тем больше, чем больше отношение расхода по показаниям ДУТа к точности ДУТа и, соответственно, тем меньше вклад расхода по нормам.")]
        [DisplayName("6. Метод расчета расхода на стоянках")]
        public StopFuelSpentType Type { get; set; }

        /// <summary>
        /// Given in minutes by its display name, unlike StopTimeLimit, which is in seconds.
        /// </summary>
        [Category(StopFuelSpentParamsTitle)]
        [DisplayName("7. Минимальная продолжительность стоянки (мин)")]
        [Description("Укажите минимальную продолжительность стоянки, для которой необходимо применить отдельный метод расчета расхода топлива на стоянках.")]
        public double MinStopTime
        {
            get { return _minStopTime; }
            set { _minStopTime = value; }
        }

        /// <summary>
        /// The filter attribute names the Type property and its WeightedMethod value, the one
        /// method whose description uses sensor precision; the default is 5.
        /// </summary>
        [DisplayName("Точность мгновенных показаний ДУТ")]
        [DynamicPropertyFilter("Type", "WeightedMethod")]
        [Description("Точность мгновенных показаний ДУТ")]
        [Category(StopFuelSpentParamsTitle)]
        public double Precision { get; set; }
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public ReportFuelSensorOptions()
        {
            // A virtual call, so a subclass's SetDefaults override runs here before that
            // subclass's own constructor body.
            SetDefaults();
        }

        /// <summary>
        /// Resets only the third category (volume method, refine intervals, stop consumption method
        /// and its settings), leaving the detection thresholds as they are.
        /// </summary>
        public override void SetDefaultsForDetailedSpentReport()
        {
            MinStopTime = 10;
            Precision = 5;
            FillingVolumeDetermine = FillingVolumeType.Smoothed;
            FillingRefineIntervalBegin = 10;
            FillingRefineIntervalEnd = 5;
            DrainingRefineIntervalBegin = 10;
            DrainingRefineIntervalEnd = 5;
            Type = StopFuelSpentType.SensorValues;
        }

        /// <summary>
        /// Assigns the detection and selection thresholds and the inherited PorogLslPseg values
        /// first, then delegates the third category to SetDefaultsForDetailedSpentReport before
        /// enabling CalculateMoveAverageSpent; a further override of the detail method in a
        /// subclass would also run here.
        /// </summary>
        public override void SetDefaults()
        {
            EngineFilterSeconds = 10;
            AppertureFilter = 120;
            AppertureKr = 8;
            LFragm = 40;
            PorogUp = 5.0;
            PorogDown = 3.0;
            LapMf = 5;
            StopTimeLimit = 100;
            SpeedLimit = 5.0;
            LsOtnPorogOzk = 0.3;
            PrHPorog = 0.3;
            PrLPorog = 0.3;
            SPorog = 200;
            SPorogDrain = 200;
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
            SetDefaultsForDetailedSpentReport();
            CalculateMoveAverageSpent = true;
        }
    }
}
