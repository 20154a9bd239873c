using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Base;
using System.Xml.Serialization;
using ZalbeNex.Reports.Fuel;
using System.Drawing;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Objects
{
    /// <summary>
    /// Объект отчета по топливу (раздел "Топливо")
    /// </summary>
    public class FuelReportObject : ReportBaseObject
    {
        /// <summary>
        /// Имя объекта
        /// </summary>
        [XmlAttribute]
        public string ObjectName { get; set; }
        
        /// <summary>
        /// Результаты применения формул расчета
        /// </summary>
        public FuelReportResults Results { get; set; }

        /// <summary>
        /// Second result set, filled when a second fuel reading is reported alongside the main one;
        /// it has no default and may be null.
        /// </summary>
        public FuelReportResults AdditionalResults { get; set; }

        /// <summary>
        /// Отображать сводки по дополнительным показаниям
        /// </summary>
        public bool ShowAdditionalReport { get; set; }

        #region границы для вывода detections
        
        /// <summary>
        /// Controls whether SpentInfoAdditional is output.
        /// </summary>
        public bool IsNeedShowSpentInfoAdditional { get; set; }
        /// <summary>
        /// Параметры формирования отчета
        /// </summary>
        [XmlIgnore]
        public FuelReportParams Params { get; set; }

        #endregion

        /// <summary>
        /// Set when the main fuel sensor gave no data for the interval.
        /// </summary>
        public bool MainFuelSensorIsEmpty { get; set; }
    }

    /// <summary>
    /// Результат применения формулы расчета.
    /// Например, можно задать базовую формулу расчета - обработку показаний для одного бака.
    /// Можно задать комбинированную формулу - для нескольких баков.
    /// </summary>
    public class FuelReportResults
    {
        /// <summary>
        /// Базовый расход для движения
        /// </summary>
        public double MoveFuelRate { get; set; }

        /// <summary>
        /// Базовый норма расхода для стоянки (холостой ход)
        /// </summary>
        public double IdlingFuelRate { get; set; }


        /// <summary>
        /// Израсходовано топлива, сгенерированное с прирашением моточаcов, относящихся к движению
        /// </summary>
        public double MoveFuelSpent { get; set; }

        /// <summary>
        /// Израсходовано топлива, сгенерированное с прирашением моточасов, относящихся к стоянке
        /// </summary>
        public double IdlingFuelSpent { get; set; }

        /// <summary>
        /// Информация о заправках и сливах ГСМ.
        /// </summary>
        public List<FuelFillingFormular> FuelFillings { get; set; }

        /// <summary>
        /// Информация об отрезках, для которых были обнаружены неизвестные данные.
        /// </summary>
        public FuelSpentDetectionInfo SpentInfo { get; set; }

        /// <summary>
        /// Counterpart of SpentInfo for AdditionalResults; unlike SpentInfo it is not created by
        /// the constructor and may be null.
        /// </summary>
        public FuelSpentDetectionInfo SpentInfoAdditional { get; set; }

        /// <summary>
        /// Показание в начале интервала формирования отчета
        /// </summary>
        public double BeginVolume { get; set; }
        /// <summary>
        /// Показание в конце интервала формирования отчета
        /// </summary>
        public double EndVolume { get; set; }
        /// <summary>
        /// Минимальное показание на интервале формирования отчета
        /// </summary>
        public double MinVolume { get; set; }
        /// <summary>
        /// Максимальное показание на интервале формирования отчета
        /// </summary>
        public double MaxVolume { get; set; }
        /// <summary>
        /// Заправлено топлива
        /// </summary>
        public double FillingsUpVolume { get; set; }
        /// <summary>
        /// Сливов дизтоплива
        /// </summary>
        public double FillingsDownVolume { get; set; }

        /// <summary>
        /// Количество топлива, которое использовано за указанный период
        /// </summary>
        public double FuelSpent { get; set; }

        /// <summary>
        /// Среднее количество топлива, которое использовати за единицу отчетного периода
        /// </summary>
        public double FuelAverageSpent { get; set; }


        /// <summary>
        /// Результат применения формул к показаниям
        /// </summary>
        public string FuelSpentAtRates { get; set; }

        /// <summary>
        /// Результат является автоматическим
        /// </summary>
        public bool IsAuto { get; set; }

        /// <summary>
        /// Пробег
        /// </summary>
        public double Stage { get; set; }

        /// <summary>
        /// Моточасы работы основного двигателя
        /// </summary>
        [XmlAttribute("MotorWorkedTime")]
        public string MotorWorkedTimeXml { get; set; }

        /// <summary>
        /// Not serialized itself; the string MotorWorkedTimeXml is the stored form and is parsed on
        /// every read, so a malformed or null string makes this getter throw.
        /// </summary>
        [XmlIgnore]
        public TimeSpan MotorWorkedTime 
        {
            get
            {
                // TimeSpan.Parse accepts the output of TimeSpan.ToString, such as "1.02:30:00" for
                // one day, two hours and thirty minutes.
                return TimeSpan.Parse(MotorWorkedTimeXml);
            }
            set
            {
                MotorWorkedTimeXml = value.ToString();
            }
        }

        /// <summary>
        /// Время стоянки (часы / двигатель)
        /// </summary>
        [XmlAttribute("IddlingTime")]
        public string IddlingTimeXml { get; set; }
        /// <summary>
        /// Same string-backed pattern as MotorWorkedTime: the XML attribute holds the value and
        /// this getter parses it each time.
        /// </summary>
        [XmlIgnore]
        public TimeSpan IddlingTime
        {
            get
            {
                return TimeSpan.Parse(IddlingTimeXml);
            }
            set
            {
                IddlingTimeXml = value.ToString();
            }
        }


        /// <summary>
        /// Время движения
        /// </summary>
        [XmlIgnore]
        public TimeSpan MoveTime { get; set; }
        /// <summary>
        /// Reverse of the two properties above: the TimeSpan is stored and the string is computed,
        /// so reading XML with a malformed value throws during deserialization.
        /// </summary>
        [XmlAttribute("MoveTime")]
        public string MoveTimeXml
        {
            get { return MoveTime.ToString(); }
            set { MoveTime = TimeSpan.Parse(value); }
        }

        /// <summary>
        /// Средняя скорость, км/ч
        /// </summary>
        public double AverageSpeed { get; set; }


        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
        /// <summary>
        /// Формулы расчета ГСМ
        /// </summary>
        public List<string> TextFormulars { get; set; }

        /// <summary>
        /// Both time strings must be set before anything reads them, since TimeSpan.Parse fails on
        /// null; zero gives "00:00:00".
        /// </summary>
        public FuelReportResults()
        {
            IddlingTime = TimeSpan.Zero;
            MotorWorkedTime = TimeSpan.Zero;
            TextFormulars = new List<string>();
            FuelFillings = new List<FuelFillingFormular>();
            OzkFormulars = new List<OzkFormular>();
            Totals = new FuelReportTotals();
            SpentInfo = new FuelSpentDetectionInfo();
        }
        /// <summary>
        /// Images are not XML-serializable, so graphs are built per run and dropped when the
        /// results are saved.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Image TimeGraph { get; set; }
        [XmlIgnore]
        public System.Drawing.Image StageGraph { get; set; }


        public List<OzkFormular> OzkFormulars { get; set; }
        public FuelReportTotals Totals { get; set; }

    }

    /// <summary>
    /// One filling or draining event; the type is held as an enum while the string FillingType is
    /// what gets serialized.
    /// </summary>
    public class FuelFillingFormular
    {
        /// <summary>
        /// Дата заправки
        /// </summary>
        public DateTime BeginDateTime { get; set; }

        /// <summary>
        /// Уровень до заправки
        /// </summary>
        public double Before { get; set; }

        /// <summary>
        /// Попадает ли запрака в интервал
        /// </summary>
        public bool IsInInterval { get; set; }

        /// <summary>
        /// Тип (заправка / слив)
        /// </summary>
        internal AvozkType EnumFillingType { get; set; }

        /// <summary>
        /// Тип (заправка / слив)
        /// </summary>
        public string FillingType
        {
            // Any value other than Filling, including Draining or an unset default, reads back as
            // "Слив".
            get
            {
                if (EnumFillingType == AvozkType.Filling)
                    return "Заправка";
                else
                    return "Слив";
            }
            // Unrecognized strings leave EnumFillingType unchanged, so an unknown type read from
            // XML keeps the enum default.
            set
            {
                if (value == "Заправка")
                    EnumFillingType = AvozkType.Filling;
                if (value == "Слив")
                    EnumFillingType = AvozkType.Draining;
            }
        }
        /// <summary>
        /// Дата окончания заправки
        /// </summary>
        public DateTime Dt { get; set; }

        /// <summary>
        /// Уровень после заправки
        /// </summary>
        public double After { get; set; }

        /// <summary>
        /// Количество топлива, которое было добавлено либо удалено для данной заправки / слива.
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// Место заправки (если задано)
        /// </summary>
        public string Place { get; set; }

        /// <summary>
        /// Координаты места заправки
        /// </summary>
        internal RoutePoint TrackPoint { get; set; }

        /// <summary>
        /// Полная Заправка или слив из строки запавок
        /// </summary>
        internal bool IsFilling { get; set; }

        /// <summary>
        /// Shows only the start and end times, enough to tell events apart when debugging.
        /// </summary>
        public override string ToString()
        {
            return string.Format("BeginDateTime:{0}, Dt:{1}", BeginDateTime, Dt);
        }
    }

    /// <summary>
    /// Per-vehicle totals for the group report columns: spent fuel by mode plus filling and
    /// draining counts.
    /// </summary>
    public class FuelReportTotals
    {
        /// <summary>
        /// Израсходовано за время движения (норма / факт)
        /// </summary>
        public FuelSpentData MoveSpent { get; set; }

        /// <summary>
        /// Израсходовано за время стоянки / холостого хода (норма / факт)
        /// </summary>
        public FuelSpentData IdleSpent { get; set; }

        /// <summary>
        /// Израсходовано во время работ (норма / факт)
        /// </summary>
        public FuelSpentData WorkSpent { get; set; } 
        
        /// <summary>
        /// Израсходовано без gps (норма / факт)
        /// </summary>
        public FuelSpentData NoGpsSpent { get; set; } 

        /// <summary>
        /// Вывести вцелом по отчету
        /// </summary>
        public bool ShowNoGps { get; set; } 

        /// <summary>
        /// Units are not fixed by this class; the value is set by the report builder.
        /// </summary>
        public double TotalTime { get; set; }

        /// <summary>
        /// Всего израсходовано (норма / факт)
        /// </summary>
        public double TotalSpent { get; set; }

        /// <summary>
        /// Показывать информацию
        /// </summary>
        public bool ShowDetectionInfo { get; set; }

        /// <summary>
        /// Количество заправок
        /// </summary>
        public int TotalFillings { get; set; }

        /// <summary>
        /// Количество сливов
        /// </summary>
        public int TotalDrainigs { get; set; }

        /// <summary>
        /// Sum of normative spending across modes, compared with the actual TotalSpent.
        /// </summary>
        public double TotalNorms { get; set; }

        /// <summary>
        /// Spending relative to distance or time, in l/100km or l/h like the FuelSpent column.
        /// </summary>
        public double SpecificFuelSpent { get; set; }
    }

    /// <summary>
    /// Объект данных для отображения в отчете "Расход топлива 3"
    /// </summary>
    public class FuelSpentReportObject : ReportBaseObject
    {
        /// <summary>
        ///  Строить ли графики
        /// </summary>
        [XmlIgnore]
        public bool BuildGraphs { get; set; }

        /// <summary>
        /// Вывод по сводке
        /// </summary>
        public bool IsShowTotalData { get; set; }

        /// <summary>
        /// Вывод по дням
        /// </summary>
        public bool IsShowDailyData { get; set; }

        /// <summary>
        /// Информация о данных (дневной и месячной)
        /// </summary>
        public List<VehicleReportObj> VehicleReportObjects { get; set; }

        /// <summary>
        /// Месячная информация
        /// </summary>
        public List<TotalStatistic> TotalsInfo { get; set; }

        /// <summary>
        /// Таблица без данных
        /// </summary>
        public List<VehicleNoData> VehiclesNoData { get; set; }

        /// <summary>
        /// Lists are created up front so the report can loop over them with no data.
        /// </summary>
        public FuelSpentReportObject()
        {
            VehicleReportObjects = new List<VehicleReportObj>();
            TotalsInfo = new List<TotalStatistic>();
            VehiclesNoData = new List<VehicleNoData>();
        }
    }

    /// <summary>
    /// Информация о ТС без данных
    /// </summary>
    public class VehicleNoData
    {
        public string Info { get; set; }
    }

    /// <summary>
    /// Информация о месяце
    /// </summary>    
    public class TotalAllStatistic
    {
        public string GosNumber { get; set; }
        public double Stage { get; set; }
        public string IdleTime { get; set; }
        public string ActiveWork { get; set; }
        public int VehicleTypeCode { get; set; }
        public bool IsMotoSensor { get; set; }
        /// <summary>
        /// Датчик 1
        /// </summary>
        public DrtIInfo Drt1 { get; set; }
        /// <summary>
        /// Датчик 2
        /// </summary>
        public DrtIInfo Drt2 { get; set; }
        /// <summary>
        /// Датчик 3
        /// </summary>
        public DrtIInfo Drt3 { get; set; }
        /// <summary>
        /// Датчик 4
        /// </summary>
        public DrtIInfo Drt4 { get; set; }
        /// <summary>
        /// Датчик 5
        /// </summary>
        public DrtIInfo Drt5 { get; set; }
        /// <summary>
        /// Датчик 6
        /// </summary>
        public DrtIInfo Drt6 { get; set; }
        /// <summary>
        /// Датчик 7
        /// </summary>
        public DrtIInfo Drt7 { get; set; }
        /// <summary>
        /// Датчик 8
        /// </summary>
        public DrtIInfo Drt8 { get; set; }

        /// <summary>
        /// Maps a zero-based index to Drt1..Drt8: index 0 returns Drt1 and index 7 returns Drt8.
        /// Any other index returns a new empty DrtIInfo instead of throwing.
        /// </summary>
        public DrtIInfo this[int index]
        {
            get
            {
                // The default value is returned only for an index outside 0..7.
                DrtIInfo drtInfo = new DrtIInfo();
                switch (index)
                {
                    case 0: drtInfo = Drt1;
                        break;
                    case 1: drtInfo = Drt2;
                        break;
                    case 2: drtInfo = Drt3;
                        break;
                    case 3: drtInfo = Drt4;
                        break;
                    case 4: drtInfo = Drt5;
                        break;
                    case 5: drtInfo = Drt6;
                        break;
                    case 6: drtInfo = Drt7;
                        break;
                    case 7: drtInfo = Drt8;
                        break;

                }
                return drtInfo;
            }
        }

        /// <summary>
        /// All eight sensor slots exist from the start, so the indexer never returns null unless a
        /// slot is set to null later.
        /// </summary>
        public TotalAllStatistic()
        {
            Drt1 = new DrtIInfo();
            Drt2 = new DrtIInfo();
            Drt3 = new DrtIInfo();
            Drt4 = new DrtIInfo();
            Drt5 = new DrtIInfo();
            Drt6 = new DrtIInfo();
            Drt7 = new DrtIInfo();
            Drt8 = new DrtIInfo();
        }
    }

    /// <summary>
    /// Formatted, string-valued variant of DrtInfo used for month totals; spending is kept as
    /// display text.
    /// </summary>
    public class DrtIInfo
    {
        public bool Exist { get; set; }
        public string Name { get; set; }
        public string FactSpentL { get; set; }
        public string FactSpentKg { get; set; }
        public bool IsCalulateDensity { get; set; }
    }


    /// <summary>
    /// Информация о месяце
    /// </summary>    
    public class TotalStatistic
    {
        /// <summary>
        /// Гос номер
        /// </summary>
        public string GosNumber { get; set; }

        /// <summary>
        /// Id терминала
        /// </summary>
        public int TeriminalId { get; set; }

        /// <summary>
        /// Свой пробег
        /// </summary>
        public double Stage { get; set; }

        /// <summary>
        /// Тральный пробег
        /// </summary>
        public double TralStage { get; set; }

        /// <summary>
        /// Время простоя
        /// </summary>
        public TimeSpan IdleTime { get; set; }
        
        /// <summary>
        /// Активная работа
        /// </summary>
        public TimeSpan ActiveWork { get; set; }

        /// <summary>
        /// Код типа ТС
        /// </summary>
        public int VehicleTypeCode { get; set; }

        /// <summary>
        /// Норма простоя
        /// </summary>
        public string IdleNorm {get;set;}
        
        /// <summary>
        /// Норма в движении
        /// </summary>
        public string  MoveNorm {get;set;}

        /// <summary>
        /// Норма активной работы
        /// </summary>
        public string WorkNorm {get;set;}

        /// <summary>
        /// Норматив
        /// </summary>
        public double EstimatedSpentL { get; set; }
        /// <summary>
        /// Kept as text, unlike the litre figure, so it can hold an already formatted or empty
        /// value when density is unknown.
        /// </summary>
        public string EstimatedSpentKg { get; set; }

        /// <summary>
        /// Норматив в движении
        /// </summary>
        public double EstimatedMoveSpent { get; set; }
        /// <summary>
        /// Litre counterpart of EstimatedMoveSpent; the same pairing applies to the idle and active
        /// fields below.
        /// </summary>
        public double EstimatedMoveSpentL { get; set; }
        /// <summary>
        /// Норматив холостых
        /// </summary>
        public double EstimatedIdleSpent { get; set; }
        public double EstimatedIdleSpentL { get; set; }
        /// <summary>
        /// Норматив активный работы
        /// </summary>
        public double EstimatedActiveSpent { get; set; }
        public double EstimatedActiveSpentL { get; set; }

       

        /// <summary>
        /// Датчик 1
        /// </summary>
        public DrtInfo Drt1 { get; set; } 
        /// <summary>
        /// Датчик 2
        /// </summary>
        public DrtInfo Drt2 { get; set; }
        /// <summary>
        /// Датчик 3
        /// </summary>
        public DrtInfo Drt3 { get; set; }
        /// <summary>
        /// Датчик 4
        /// </summary>
        public DrtInfo Drt4 { get; set; }
        /// <summary>
        /// Датчик 5
        /// </summary>
        public DrtInfo Drt5 { get; set; }
        /// <summary>
        /// Датчик 6
        /// </summary>
        public DrtInfo Drt6 { get; set; }
        /// <summary>
        /// Датчик 7
        /// </summary>
        public DrtInfo Drt7 { get; set; }
        /// <summary>
        /// Датчик 8
        /// </summary>
        public DrtInfo Drt8 { get; set; }

        /// <summary>
        /// Same mapping as TotalAllStatistic: index 0..7 selects Drt1..Drt8, and any other index
        /// gives a new empty DrtInfo.
        /// </summary>
        public DrtInfo this[int index]
        {
            get 
            {
                DrtInfo drtInfo = new DrtInfo();
                switch (index)
                {
                    case 0: drtInfo = Drt1;
                        break;
                    case 1: drtInfo = Drt2;
                        break;
                    case 2: drtInfo = Drt3;
                        break;
                    case 3: drtInfo = Drt4;
                        break;
                    case 4: drtInfo = Drt5;
                        break;
                    case 5: drtInfo = Drt6;
                        break;
                    case 6: drtInfo = Drt7;
                        break;
                    case 7: drtInfo = Drt8;
                        break;

                }
                return drtInfo;
            }
        }

        /// <summary>
        /// Картинка с графиком
        /// </summary>
        public Image GraphEngImage { get; set; }

        /// <summary>
        /// Картинка с графиком
        /// </summary>
        public Image GraphSpeedImage { get; set; }

        /// <summary>
        /// Extra graph images for this vehicle, alongside the two named graphs.
        /// </summary>
        public List<MasterImage> Imags { get; set; }

        public TotalStatistic()
        {
            Drt1 = new DrtInfo();
            Drt2 = new DrtInfo();
            Drt3 = new DrtInfo();
            Drt4 = new DrtInfo();
            Drt5 = new DrtInfo();
            Drt6 = new DrtInfo();
            Drt7 = new DrtInfo();
            Drt8 = new DrtInfo();
            Imags = new List<MasterImage>();
        }
    }


    /// <summary>
    /// Точка отчета по топливу
    /// </summary>
    public class FuelReportPoint
    {
        /// <summary>
        /// Дата
        /// </summary>
        [XmlAttribute]
        public DateTime Time { get; set; }
        /// <summary>
        /// Дата
        /// </summary>
        [XmlAttribute]
        public double InputValue { get; set; }
        /// <summary>
        /// Скорость
        /// </summary>
        [XmlAttribute]
        public double Speed { get; set; }
        /// <summary>
        /// Уровень топлива
        /// </summary>
        [XmlAttribute]
        public double FuelValue { get; set; }
        /// <summary>
        /// Значение с датчика состояния двигателя
        /// </summary>
        [XmlAttribute]
        public int Engine { get; set; }
        /// <summary>
        /// Активная работа (если подрисована)
        /// </summary>
        [XmlAttribute]
        public int ActiveWork { get; set; }
    }
    /// <summary>
    /// Информация о месяце для отдниго ТС
    /// </summary>
    public class VehicleReportObj
    {
        /// <summary>
        /// Дата начала
        /// </summary>
        public DateTime BeginDateTime { get; set; }
        /// <summary>
        /// Дата окончания
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// id трерминала
        /// </summary>
        public int TeriminalId { get; set; }
        /// <summary>
        /// Гос номер
        /// </summary>
        public string GosNumber { get; set; }

        /// <summary>
        /// Дневная информация
        /// </summary>
        public List<DayInfo> DaysInfo { get; set; }

        /// <summary>
        /// Информация по месяцу
        /// </summary>
        public TotalAllStatistic TotalsAllInfo { get; set; }

        /// <summary>
        /// Mirrors TotalsAllInfo.IsMotoSensor; the two are not synchronized automatically.
        /// </summary>
        public bool IsMotoSensor { get; set; }

        /// <summary>
        /// DaysInfo is empty until the builder adds one entry per reported day.
        /// </summary>
        public VehicleReportObj()
        {
            DaysInfo = new List<DayInfo>();
            TotalsAllInfo = new TotalAllStatistic();
        }
    }

    /// <summary>
    /// Информация о дне
    /// </summary>
    public class DayInfo
    {
        /// <summary>
        /// Id терминала
        /// </summary>
        public int TeriminalId { get; set; }

        /// <summary>
        /// Дата
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Свой пробег
        /// </summary>
        public double Stage { get; set; }

        /// <summary>
        /// Тральный пробег
        /// </summary>
        public double TralStage { get; set; }

        /// <summary>
        /// Время простоя
        /// </summary>
        public TimeSpan IdleTime { get; set; }

        /// <summary>
        /// Активная работа
        /// </summary>
        public TimeSpan ActiveWork { get; set; }

        /// <summary>
        /// Код типа ТС
        /// </summary>
        public int VehicleTypeCode { get; set; }

        /// <summary>
        /// Список картинок
        /// </summary>
        public List<MasterImage> Imags { get; set; }

        /// <summary>
        /// Норматив
        /// </summary>
        public double EstimatedSpentL { get; set; }
        /// <summary>
        /// Text form of the kilogram norm, as in TotalStatistic.
        /// </summary>
        public string EstimatedSpentKg { get; set; }

        /// <summary>
        /// Норма простоя
        /// </summary>
        public string IdleNorm { get; set; }

        /// <summary>
        /// Норма в движении
        /// </summary>
        public string MoveNorm { get; set; }

        /// <summary>
        /// Норма активной работы
        /// </summary>
        public string WorkNorm { get; set; }

        /// <summary>
        /// Норматив в движении
        /// </summary>
        public double EstimatedMoveSpent { get; set; }
        public double EstimatedMoveSpentL { get; set; }
        /// <summary>
        /// Норматив холостых
        /// </summary>
        public double EstimatedIdleSpent { get; set; }
        public double EstimatedIdleSpentL { get; set; }
        /// <summary>
        /// Норматив активный работы
        /// </summary>
        public double EstimatedActiveSpent { get; set; }
        public double EstimatedActiveSpentL { get; set; }

        /// <summary>
        /// Датчик 1
        /// </summary>
        public DrtInfo Drt1 { get; set; }
        /// <summary>
        /// Датчик 2
        /// </summary>
        public DrtInfo Drt2 { get; set; }
        /// <summary>
        /// Датчик 3
        /// </summary>
        public DrtInfo Drt3 { get; set; }
        /// <summary>
        /// Датчик 4
        /// </summary>
        public DrtInfo Drt4 { get; set; }
        /// <summary>
        /// Датчик 5
        /// </summary>
        public DrtInfo Drt5 { get; set; }
        /// <summary>
        /// Датчик 6
        /// </summary>
        public DrtInfo Drt6 { get; set; }
        /// <summary>
        /// Датчик 7
        /// </summary>
        public DrtInfo Drt7 { get; set; }
        /// <summary>
        /// Датчик 8
        /// </summary>
        public DrtInfo Drt8 { get; set; }
        /// <summary>
        /// Index 0..7 selects Drt1..Drt8; other indices give a fresh empty DrtInfo.
        /// </summary>
        public DrtInfo this[int index]
        {
            get
            {
                DrtInfo drtInfo = new DrtInfo();
                switch (index)
                {
                    case 0: drtInfo = Drt1;
                        break;
                    case 1: drtInfo = Drt2;
                        break;
                    case 2: drtInfo = Drt3;
                        break;
                    case 3: drtInfo = Drt4;
                        break;
                    case 4: drtInfo = Drt5;
                        break;
                    case 5: drtInfo = Drt6;
                        break;
                    case 6: drtInfo = Drt7;
                        break;
                    case 7: drtInfo = Drt8;
                        break;

                }
                return drtInfo;
            }
        }

        /// <summary>
        /// Картинка с графиком
        /// </summary>
        public Image GraphEngImage { get; set; }

        /// <summary>
        /// Картинка с графиком
        /// </summary>
        public Image GraphSpeedImage { get; set; }

        /// <summary>
        /// Sensor slots and the image list are never null after construction, so summing days with
        /// + works without null checks.
        /// </summary>
        public DayInfo()
        {
            Imags = new List<MasterImage>();
            Drt1 = new DrtInfo();
            Drt2 = new DrtInfo();
            Drt3 = new DrtInfo();
            Drt4 = new DrtInfo();
            Drt5 = new DrtInfo();
            Drt6 = new DrtInfo();
            Drt7 = new DrtInfo();
            Drt8 = new DrtInfo();
        }
    }

    /// <summary>
    /// Информация о картинках
    /// </summary>
    public class MasterImage
    {
        /// <summary>
        /// Id Терминала ТС
        /// </summary>
        public int TeriminalId { get; set; }

        /// <summary>
        /// Дата
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Картинка
        /// </summary>
        public Image Image { get; set; }
    }

    /// <summary>
    /// Информация о выбранном показании расхода топлива 
    /// </summary>
    public class DrtInfo
    {
        /// <summary>
        /// Adds the amount fields only: Exist, Date, Name, IsCalulateDensity and FactSpentKlg are
        /// left at defaults in the result. For example, 10 L + 5 L gives FactSpentL 15 with Exist
        /// false. Throws if either operand is null.
        /// </summary>
        public static DrtInfo operator +(DrtInfo left, DrtInfo right)
        {
            return new DrtInfo()
            {
                FactSpentL = left.FactSpentL + right.FactSpentL,
                FactSpentKg = left.FactSpentKg + right.FactSpentKg,

                MoveSpent = left.MoveSpent + right.MoveSpent,
                MoveSpentL = left.MoveSpentL + right.MoveSpentL,

                IdleSpent = left.IdleSpent + right.IdleSpent,
                IdleSpentL = left.IdleSpentL + right.IdleSpentL,

                ActiveSpent = left.ActiveSpent + right.ActiveSpent,
                ActiveSpentL = left.ActiveSpentL + right.ActiveSpentL
            };
        } 
        /// <summary>
        /// Есть ли показания
        /// </summary>
        public bool Exist { get; set; }

        /// <summary>
        /// Дата
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Название выбранного значения расхода топлива
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Фактический расход L по данному значению за день
        /// </summary>
        public double FactSpentL { get; set; }

        /// <summary>
        /// Фактический расход кг по данному значению за день
        /// </summary>
        public double FactSpentKg { get; set; }
        /// <summary>
        /// Text form of the kilogram value; it is not carried over by the + operator.
        /// </summary>
        public string FactSpentKlg { get; set; }
        
        
        /// <summary>
        /// Израсходовано за время движения (норма / факт)
        /// </summary> 
        public double MoveSpent { get; set; }

        /// <summary>
        /// Израсходовано за время движения L
        /// </summary>
        public double MoveSpentL { get; set; }

        
        /// <summary>
        /// Израсходовано за время стоянки / холостого хода (норма / факт)
        /// </summary>
        public double IdleSpent { get; set; }

        /// <summary>
        /// Израсходовано за время стоянки / холостого хода L
        /// </summary>
        public double IdleSpentL { get; set; }

        
        /// <summary>
        /// Израсходовано во время работ (норма / факт)
        /// </summary>
        public double ActiveSpent { get; set; }

        /// <summary>
        /// Израсходовано во время работ L
        /// </summary>
        public double ActiveSpentL { get; set; }


        /// <summary>
        /// Посчитали плотность чтобы посчитать кг или не посчитали
        /// </summary>
        public bool IsCalulateDensity { get; set; }
    }

    /// <summary>
    /// Raw message list for a single object.
    /// </summary>
    public class MessagesReportObject : ReportBaseObject
    {
        /// <summary>
        /// Имя объекта
        /// </summary>
        [XmlAttribute]
        public string ObjectName { get; set; }

        /// <summary>
        /// Сообщения
        /// </summary>
        public List<RoutePoint> Messages { get; set; }

        /// <summary>
        /// Number of analog inputs to show as columns.
        /// </summary>
        public int AinCount { get; set; }
        [XmlIgnore]
        public ZalbeNex.Reporting.Options.Columns.ObjectReportColumns ReportColumns { get; internal set; }
    }
}
