/*
 * Holds the settings of the fuel-consumption report: which analog and digital inputs feed it, the
 * filter and threshold values of the detection algorithm, and how fuel spent at stops is
 * calculated. The constructor builds a 16-channel AinCollection and sets the algorithm defaults.
 * It then calls SetDefaultsForDetailedSpentReport, which can also be called later to reset only
 * that group. System.ComponentModel attributes control how the object appears in a property grid:
 * Browsable(false) hides internal members, while Category, DisplayName and Description group and
 * label the editable ones. Clone returns a copy whose channel list is separate from the source's.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace ZalbeNex.Data.Reports
{
    /// <summary>
    /// Serializable lets runtime serialization include every instance field, including the backing
    /// fields of auto-properties. DefaultProperty makes AppertureFilter the property a grid selects
    /// first.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DefaultProperty( "AppertureFilter" )]
    public class ReportFuelParams : FilterablePropertyBase, ICloneable
    {
        /// <summary>
        /// Starts as true, unlike the other flags, which keep the bool default of false until
        /// assigned.
        /// </summary>
        private bool _useDigitalSensors = true;
 
        /// <summary>
        /// индекс 
        /// </summary>
        [Browsable( false )]
        public int FuelDigitalSensorIndex
        {
            get;
            set;
        }
        /// <summary>
        /// Если false, то уровень 0 - тревога, 1 - норма 
        /// если true, то уровень 0 - норма, 1 - тревога
        /// </summary>
        [Browsable(false)]
        public bool FuelDigitalSensorInverse
        {
            get;
            set;
        }
        /// <summary>
        /// если true, то используется прямой дискретный канал топливного бака, номер канала определяется свойством
        /// FuelDigitalSensorIndex, а соответствие 0 - норма/1 - тревога определяется свойством FuelDigitalSensorInverse
        /// В этом же случае свойство UseDigitalSensors - всегда false  
        /// </summary>
        [Browsable(false)]
        public bool UseFuelDigitalSensor
        {
            get;
            set;
        }
        /// <summary>
        /// Использовать сигнал Дискретная 2 для обнаружения зажигания/выключения двигателя
        /// </summary>
        [Browsable(false)]
        public bool UseDigitalSensors
        {
            get { return _useDigitalSensors; }
            set { _useDigitalSensors = value; }
        }
        /// <summary>
        /// Использовать сигнал "Наличие питания" для обнаружения зажигания/выключения двигателя
        /// </summary>
        [Browsable(false)]
        public bool UsePowerStateSignal
        {
            get;
            set;
        }
        
        /// <summary>
        /// The setters perform no range checks, so the ranges written in the Description texts are
        /// guidance for the user only.
        /// </summary>
        public ReportFuelParams()
        {
            // The list starts with sixteen entries for channel numbers 0 through 15, each with Ain
            // left at its default.
            AinCollection = new List<AinChannelInfo>();
            for(int i=0; i < 16;i++)
            {
                // After construction, AinCollection[5].AinChannel is 5, so list index and channel
                // number match until the list is changed or replaced.
                AinCollection.Add( new AinChannelInfo { AinChannel = i } );
            }

            // These defaults agree with the description ranges. For example, AppertureFilter 120 s
            // lies within 60–300, and LFragm 40 is 5 × AppertureKr 8, which meets the rule of at
            // least 4 АКР (32).
            EngineFilterSeconds = 10;
            AppertureFilter = 120;
            AppertureKr = 8;
            LFragm = 40;
            PorogUp = 5;
            PorogDown = 3;
            LapMf = 5;
            StopTimeLimit = 100;
            SpeedLimit = 5;

            // All three thresholds in the "Параметры оценки алгоритма" category start at 0.3, the
            // value their descriptions show.
            LsOtnPorogOzk = 0.3;
            PrHPorog = 0.3;
            PrLPorog = 0.3;

            SPorog = 200;

            LozkMin = 0.3;
            LozkMax = 2;

            // PorogLslPseg1NormRkr and PorogLslPseg2NormRkr get single values of 1.2. The Pseg3,
            // Pseg4 and PsegH05 pairs get Min/Max windows of 0.8–1.3, 0.8–1.3 and 0.8–1.1, each
            // Min below its Max.
            PorogLslPseg1NormRkr = 1.2;
            PorogLslPseg2NormRkr = 1.2;

            PorogLslPseg3NormRkrMin = 0.8;
            PorogLslPseg3NormRkrMax = 1.3;

            PorogLslPseg4NormRkrMin = 0.8;
            PorogLslPseg4NormRkrMax = 1.3;

            PorogLslPsegH05NormRkrMin = 0.8;
            PorogLslPsegH05NormRkrMax = 1.1;

            // Set last, through the same method used for later resets, so the defaults of this
            // group are defined in one place.
            SetDefaultsForDetailedSpentReport();
            
            // Besides UseDigitalSensors, this is the only bool flag that starts true; every other
            // flag in the class starts false.
            CalculateMoveAverageSpent = true;
        }

        /// <summary>
        /// Resets six settings and leaves every other property untouched, so it can restore this
        /// group on an existing instance. The six are MinStopTime, Precision and Type from the
        /// stop-spending category, plus FillingVolumeDetermine and the two refine-interval bounds
        /// from the algorithm category.
        /// </summary>
        public void SetDefaultsForDetailedSpentReport()
        {
            // MinStopTime is also initialized to 10 by its backing field, so on a new instance
            // this assignment keeps the same value.
            MinStopTime = 10;
            Precision = 5f;
            
            FillingVolumeDetermine = FillingVolumeType.Staff;
            
            // Begin 10 and End 5 are counted in resampling intervals, per their descriptions. With
            // the default AppertureFilter of 120 s, they span 1200 s and 600 s.
            FillingRefineIntervalBegin = 10;
            FillingRefineIntervalEnd = 5;
            
            Type = StopFuelSpentType.SensorValues;
        }

        /// <summary>
        /// These are constants because attribute arguments must be compile-time values. Every
        /// Category attribute below uses one of these three titles, so properties sharing a title
        /// appear in the same grid group.
        /// </summary>
        private const string AlgoritmParametersTitle = "Параметры алгоритма";
        private const string AnalisParametersTitle = "Параметры оценки алгоритма";
        private const string StopFuelSpentParamsTitle = "Параметры расчета расхода на стоянках";

        /// <summary>
        /// индекс аналоговго входа датчика объема топлива
        /// </summary>
        [Browsable( false )]
        public int FuelAnalogInputIndex
        {
            // A plain wrapper over _fuelAnalogInputIndex, so the getter returns -1 until a value
            // is assigned.
            get
            {
                return _fuelAnalogInputIndex;
            }
            set
            {
                _fuelAnalogInputIndex = value;
            }
        }
    
        /// <summary>
        /// Собрание информации об АИН-каналах Основных и Дополнительных АИНов,
        /// используемых для построения отчета по расходу топлива
        /// </summary>
        [Browsable(false)]
        public List<AinChannelInfo> AinCollection
        {
            // The public setter lets callers replace the whole list, including with null, a case
            // Clone handles.
            get;
            set;
        }
        [Browsable(false)]
        public bool IsProfileObsolete
        {
            get;
            set;
        }

        /// <summary>
        /// Field initializers run before the constructor body regardless of where they are
        /// declared, so -1 is in place before any code reads the index.
        /// </summary>
        private int _fuelAnalogInputIndex = -1;

        /// <summary>
        /// Используется первый аналоговый вход
        /// </summary>
        [Browsable( false )]
        public bool Ain1
        {
            get;
            set;
        }
        /// <summary>
        /// Номер канала для первого аналогового датчика
        /// </summary>
        [Browsable( false )]
        public int Ain1Channel
        {
            get;
            set;
        }
        /// <summary>
        /// Используется второй аналоговый выход
        /// </summary>
        [Browsable( false )]
        public bool Ain2
        {
            get;
            set;
        }
        /// <summary>
        /// Номер канала для второго аналогового датчика
        /// </summary>
        [Browsable( false )]
        public int Ain2Channel
        {
            get;
            set;
        }
        /// <summary>
        /// Используется график суммы показаний первого и второго датчика
        /// </summary>
        [Browsable( false )]
        public bool AinSumm
        {
            get;
            set;
        }

        [Browsable(false)]
        public bool BuildDetailedWorkModesReport
        {
            get;
            set;
        }

        /// <summary>
        /// Флаг отвечает за построение дополнительных графиков "Выбранный датчик" и
        /// "Дискретный датчик", обычно он установлен в false
        /// </summary>
        [Browsable(false)]
        public bool BuildExtraGraphs
        {
            get;
            set;
        }
        /// <summary>
        /// Включать в отчет о расходе топлива информацию по работе алгоритма в промежутках между рассчитанными
        /// режимами работы
        /// </summary>
        [Browsable(false)]
        public bool IncludeExtraOzkFormulars
        {
            get;
            set;
        }
        /// <summary>
        /// Расчитывать слив/заправки между результатами работы алгоритма
        /// </summary>
        [Browsable(false)]
        public bool IncludeAdditionalExtraOzkFormulars
        {
            get;
            set;
        }
        /// <summary>
        /// Определять расход в стоянках, по каждой стоянке отдельно
        /// </summary>
        [Browsable( false )]
        public bool DetectDetailedFuelSpent
        {
            get;
            set;
        }

        [Browsable( false )]
        public bool CalculateMoveAverageSpent
        {
            get;
            set;
        }

        /// <summary>
        /// The number prefixes in DisplayName make the alphabetically sorted grid list these
        /// parameters in numbered order, with unnumbered names following them.
        /// </summary>
        [DisplayName( "1. Время переходного процесса по зажиганию, c" )]
        [Category( AlgoritmParametersTitle )]
        [Description( "Время переходного процесса по зажиганию, с {0-60}" )]
        public int EngineFilterSeconds
        {
            get;
            set;
        }        

        [DisplayName( "2. Интервал передискретизации, c" )]
        [Category( AlgoritmParametersTitle )]
        [Description( "Интервал передескиритизации, c {60-300}" )]
        public int AppertureFilter
        {
            get;
            set;
        }

        [Category( AlgoritmParametersTitle )]
        [DisplayName( "3. АКР" )]
        [Description( "Значение аппертуры конечной разности {5-10}" )]
        public int AppertureKr
        {
            get;
            set;
        }

        [DisplayName( "4. Период оценки центрирования" )]
        [Category( AlgoritmParametersTitle )]
        [Description("Период оценки центрирования (>= 4 АКР) (интервал временной сегментации)")]
        public int LFragm
        {
            get;
            set;
        }

        /// <summary>
        /// Number 7 sits here even though LapMf is declared right after item 4; grid order follows
        /// the prefixes, not declaration order.
        /// </summary>
        [DisplayName( "7. АМФ" )]
        [Category( AlgoritmParametersTitle )]
        [Description( "Величина апертуры медианного фильтра {3, 5, 7} (0 - фильтр отключен)" )]
        public int LapMf
        {
            get;
            set;
        }

        /// <summary>
        /// минимальный порог для обнаружения режима стоянка
        /// </summary>
        [Browsable( false )]
        public int MinFuelUp = 5;
        /// <summary>
        /// минимальный пост для обнаружения режима сток
        /// </summary>
        [Browsable( false )]
        public int MinFuelDown = 5;
        /// <summary>
        /// Пороговая заправка, % от бака
        /// </summary>
        [DisplayName( "5. Минимальная заправка, %" )]
        [Category( AlgoritmParametersTitle )]
        [Description( "Минимальная заправка, % {5-20} от полного бака" )]
        public double PorogUp
        {
            get;
            set;
        }
        /// <summary>
        /// Пороговый слив, % от бака
        /// </summary>
        [Category( AlgoritmParametersTitle )]
        [Description( "Минимальный слив, % {1-20} от полного бака" )]
        [DisplayName( "6. Минимальный слив, %" )]
        public double PorogDown
        {
            get;
            set;
        }
        
        
        /// <summary>
        /// FuelPorogUp and FuelPorogDown are hidden and get no default, so they stay 0 until
        /// assigned.
        /// </summary>
        [Browsable(false)]
        public double FuelPorogUp
        {
            get;
            set;
        }

        [Browsable(false)]
        public double FuelPorogDown
        {
            get;
            set;
        }

        /// <summary>
        /// SPorog's DisplayName has no number prefix, so in the sorted grid it comes after the
        /// numbered entries of its category.
        /// </summary>
        [Category( AlgoritmParametersTitle )]
        [Description("Порог площади однознаковых кластеров (ОЗК)")]
        [DisplayName("Порог площади ОЗК")]
        public int SPorog
        {
            get;
            set;
        }

        [Description("Минимальное значение Lсл ОЗК {0.3}")]
        [Category(AlgoritmParametersTitle)]
        [DisplayName("Минимальное значение Lсл ОЗК")]
        public double LozkMin
        {
            get;
            set;
        }

        [DisplayName("Максимальное значение Lсл ОЗК")]
        [Category(AlgoritmParametersTitle)]
        [Description("Максимальное значение Lсл ОЗК {2}")]
        public double LozkMax
        {
            get;
            set;
        }

        /// <summary>
        /// пороговая скорость
        /// </summary>
        [Category( AlgoritmParametersTitle )]
        [Description( "Пороговая скорость, км/ч" )]
        [DisplayName( "9. Пороговая скорость, км/ч" )]
        public double SpeedLimit
        {
            get;
            set;
        }

        [DisplayName( "8. Минимальное время стоянки на заправке/сливе, c" )]
        [Category( AlgoritmParametersTitle )]
        [Description( "Минимальное время стоянки на заправке/сливе, c {30-300}" )]
        public int StopTimeLimit
        {
            get;
            set;
        }

        [Category( AnalisParametersTitle )]
        [DisplayName( "Порог 1" )]
        [Description( "Порог средней относительной длины следа {0.3}" )]
        public double LsOtnPorogOzk
        {
            get;
            set;
        }

        /// <summary>
        /// The TypeConverter attribute names the converter the grid uses to show and parse this
        /// value as text. The two Ignore flags below use BooleanTypeConverter in the same way.
        /// </summary>
        [Category( AlgoritmParametersTitle )]
        [Description( "Способ определения объема заправок: по первичным данным (точный ДУТ), по сглаженному графику, с дополнительным усреднением (штатный ДУТ)." )]
        [DisplayName( "Способ определения объема заправок" )]
        [TypeConverter( typeof( EnumTypeConverter ) )]
        public FillingVolumeType FillingVolumeDetermine
        {
            get;
            set;
        }

        [DisplayName("Начало интервала уточнения")]
        [Category(AlgoritmParametersTitle)]
        [Description("Начало интервала уточнения (в интервалах передискретизации, рекомендуемое значение - 10.")]
        public int FillingRefineIntervalBegin
        {
            get;
            set;
        }

        [Category(AlgoritmParametersTitle)]
        [DisplayName("Окончание интервала уточнения")]
        [Description("Окончание интервала уточнения (в интервалах передискретизации, рекомендуемое значение - 5.")]
        public int FillingRefineIntervalEnd
        {
            get;
            set;
        }

        /// <summary>
        /// This is an explicit backing field with the same default of 10 that
        /// SetDefaultsForDetailedSpentReport assigns. The setter stores any value without checks.
        /// </summary>
        private double _minStopTime = 10;
        [Description( "Укажите минимальную продолжительность стоянки, для которой необходимо применить отдельный метод расчета расхода топлива на стоянках." )]
        [DisplayName( "Минимальная продолжительность стоянки (мин)" )]
        [Category( StopFuelSpentParamsTitle )]
        public double MinStopTime
        {
            get { return _minStopTime; }
            set
            {
                _minStopTime = value;
            }
        }        
        /// <summary>
        /// Defaults to SensorValues through SetDefaultsForDetailedSpentReport.
        /// </summary>
        [Category( StopFuelSpentParamsTitle )]
        [TypeConverter( typeof( EnumTypeConverter ) )]
        [Description( "Укажите метод расчета расхода на стоянках: \"По показаниям ДУТ\" - расход просто расчитывается по значениям ДУТ, \"По нормам расхода\"" +
                      " - расчет расхода по указанным нормам расхода на х.х / при нагрузке, \"Взвешенный метод\" подразумевает расчет расхода топлива за стоянку" +
                      " с учетом показаний ДУТа и норм расхода топлива. При этом вес показаний ДУТа тем больше, чем больше отношение расхода по показаниям ДУТа" +
                      " к точности ДУТа и, соответственно, тем меньше вклад расхода по нормам." )]
        [DisplayName( "Метод расчета расхода на стоянках" )]
        public StopFuelSpentType Type
        {
            get;
            set;
        }

        /// <summary>
        /// DynamicPropertyFilter ties Precision to the Type property and its value WeightedMethod.
        /// Precision defaults to 5 through SetDefaultsForDetailedSpentReport.
        /// </summary>
        [Category( StopFuelSpentParamsTitle )]
        [DisplayName( "Точность мгновенных показаний ДУТ" )]
        [DynamicPropertyFilter( "Type", "WeightedMethod" )]
        [Description( "Точность мгновенных показаний ДУТ" )]
        public double Precision
        {
            get;
            set;
        }

        [DisplayName( "Порог 2" )]
        [Category( AnalisParametersTitle )]
        [Description( "Признак соотношения высот {0.3}" )]
        public double PrHPorog
        {
            get;
            set;
        }
        
        [Description("Признак соотношения длин {0.3}")]
        [Category(AnalisParametersTitle)]
        [DisplayName("Порог 3")]
        public double PrLPorog
        {
            get;
            set;
        }

        /// <summary>
        /// Both Ignore flags start false, because the constructor does not assign them.
        /// </summary>
        [DisplayName( "Игнорировать заправки в движении" )]
        [TypeConverter( typeof( BooleanTypeConverter ) )]
        [Description( "Если заправка определена во время движения (или стоянки, короче минимально допустимой), она будет проигнорирована" )]
        [Category( AnalisParametersTitle )]
        public bool IgnoreFillingsAtMove
        {
            get;
            set;
        }

        [Description( "Если слив определен во время движения (или стоянки, короче минимально допустимой), он будет проигнорирован" )]
        [DisplayName( "Игнорировать сливы в движении" )]
        [Category( AnalisParametersTitle )]
        [TypeConverter( typeof( BooleanTypeConverter ) )]
        public bool IgnoreDrainingsAtMove
        {
            get;
            set;
        }

        /// <summary>
        /// These hidden thresholds cannot be edited in the grid; only the constructor or code
        /// assigns them.
        /// </summary>
        [Browsable( false )]
        public double PorogLslPseg1NormRkr
        {
            get; 
            set;
        }
        [Browsable( false )]
        public double PorogLslPseg2NormRkr
        {
            get; 
            set;
        }
        [Browsable( false )]
        public double PorogLslPseg3NormRkrMin
        {
            get; 
            set;
        }
        [Browsable( false )]
        public double PorogLslPseg3NormRkrMax
        {
            get; 
            set;
        }
        [Browsable( false )]
        public double PorogLslPseg4NormRkrMin
        {
            get; 
            set;
        }
        [Browsable( false )]
        public double PorogLslPseg4NormRkrMax
        {
            get; 
            set;
        }
        [Browsable( false )]
        public double PorogLslPsegH05NormRkrMin
        {
            get; 
            set;
        }
        [Browsable( false )]
        public double PorogLslPsegH05NormRkrMax
        {
            get; 
            set;
        }


        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies fields one by one; the AinCollection list and its channels are
        /// then copied separately, so adding or changing channels in one is not visible in the other.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone already gives independent copies of value-typed members such as the
            // bool, int and double properties. The AinCollection reference would still be shared,
            // so it is replaced below.
            var clone = (ReportFuelParams)MemberwiseClone();
            // When AinCollection is null, the clone keeps the null it got from MemberwiseClone.
            if( AinCollection != null )
            {
                clone.AinCollection = new List<AinChannelInfo>();
                foreach( AinChannelInfo channel in AinCollection )
                {
                    // Only Ain and AinChannel are copied into each new channel object.
                    clone.AinCollection.Add( new AinChannelInfo { Ain = channel.Ain, AinChannel = channel.AinChannel } );
                }
            }
            return clone;
        }

        #endregion
    }
}
