namespace ZalbeNex.Reporting.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalbeNex.Reporting.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет показывает все выработки с группировкой по ТС. .
        /// </summary>
        internal static string AgriculturalReportBuilder_Description {
            get {
                return ResourceManager.GetString("AgriculturalReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Двигатель.
        /// </summary>
        internal static string AgriculturalReportBuilder_Engine {
            get {
                return ResourceManager.GetString("AgriculturalReportBuilder_Engine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Техника.
        /// </summary>
        internal static string AgriculturalReportBuilder_equipment {
            get {
                return ResourceManager.GetString("AgriculturalReportBuilder_equipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчета по выработке с группировкой по ТС.
        /// </summary>
        internal static string AgriculturalReportBuilder_Grouped {
            get {
                return ResourceManager.GetString("AgriculturalReportBuilder_Grouped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по выработке.
        /// </summary>
        internal static string AgriculturalReportBuilder_Name {
            get {
                return ResourceManager.GetString("AgriculturalReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На {0} нет датчика таймера двигателя.
        /// </summary>
        internal static string AgriculturalReportBuilder_NoEngineSensor {
            get {
                return ResourceManager.GetString("AgriculturalReportBuilder_NoEngineSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Или.
        /// </summary>
        internal static string AgriculturalReportBuilder_Or {
            get {
                return ResourceManager.GetString("AgriculturalReportBuilder_Or", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый сигнал.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_AnalogInput {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_AnalogInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диаграммы указанных датчиков.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_ChartAnalisys {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_ChartAnalisys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата и время.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_DateTime {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет представляет собой таблицу, отображаюшую зафиксированные системой значения показаны выбранных датчиков. Для датчиков не данного типа будет показано &quot;нет данных&quot;..
        /// </summary>
        internal static string AnalogSensorsReportBuilder_Description {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таблица значений показаний датчиков.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_Name {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сводка по датчикам.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_SensorSumm {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_SensorSumm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сводная диаграмма.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_SummaryShart {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_SummaryShart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_Time {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_Usint {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_Usint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект системы мониторинга.
        /// </summary>
        internal static string AnalogSensorsReportBuilder_Vehicle {
            get {
                return ResourceManager.GetString("AnalogSensorsReportBuilder_Vehicle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по работе оборудования мойки колес на выезде. Основан на анализе датчиков мойки колес. .
        /// </summary>
        internal static string CleaningEquipmentReportBuilder_Description {
            get {
                return ResourceManager.GetString("CleaningEquipmentReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по работе оборудования мойки колес.
        /// </summary>
        internal static string CleaningEquipmentReportBuilder_Name {
            get {
                return ResourceManager.GetString("CleaningEquipmentReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный отчет показывает случай, когда открывалась не штатно колпак объекта. Основан на анализе сообщений датчика сигнализации от колпака об&apos;екта. .
        /// </summary>
        internal static string CoverOpeningReport_Description {
            get {
                return ResourceManager.GetString("CoverOpeningReport_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет об открывании крышек трюмов.
        /// </summary>
        internal static string CoverOpeningReport_Name {
            get {
                return ResourceManager.GetString("CoverOpeningReport_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Суммарный отчет содержит общие сведения по ТС за прошедшие сутки, в том числе: пробег, отработанное время, расход топлива, максимальная скорость и т.д. .
        /// </summary>
        internal static string DailyStatisticsReportBuilder_Description {
            get {
                return ResourceManager.GetString("DailyStatisticsReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Суммарный отчет.
        /// </summary>
        internal static string DailyStatisticsReportBuilder_Name {
            get {
                return ResourceManager.GetString("DailyStatisticsReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный отчет по истории выполнения поручений. Основан на анализе сообщений о включении/выключении системы. .
        /// </summary>
        internal static string DetailedClientMessageReportBuilder_Description {
            get {
                return ResourceManager.GetString("DetailedClientMessageReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный отчет по истории выполнения поручений.
        /// </summary>
        internal static string DetailedClientMessageReportBuilder_Name {
            get {
                return ResourceManager.GetString("DetailedClientMessageReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет отображает поездки по объекту со скоростями движения на каждом отдельном отрезке, времени начала и окончания движения. Основан на анализе датчиков неисправности. .
        /// </summary>
        internal static string DetailedMovesReportBuilder_Description {
            get {
                return ResourceManager.GetString("DetailedMovesReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Привязывать к адресу.
        /// </summary>
        internal static string DetailedMovesReportBuilder_HandleAddresses {
            get {
                return ResourceManager.GetString("DetailedMovesReportBuilder_HandleAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный путевой лист.
        /// </summary>
        internal static string DetailedMovesReportBuilder_Name {
            get {
                return ResourceManager.GetString("DetailedMovesReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет отображает состояния выбранных дискретных датчиков за указанный период. Неоднократные переходы в одном направлении в течение секунды отображаются всего один раз. .
        /// </summary>
        internal static string DiscreteSensorsReportBuilder_Description {
            get {
                return ResourceManager.GetString("DiscreteSensorsReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неисправность.
        /// </summary>
        internal static string DiscreteSensorsReportBuilder_Fault {
            get {
                return ResourceManager.GetString("DiscreteSensorsReportBuilder_Fault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ID Сообщения.
        /// </summary>
        internal static string DiscreteSensorsReportBuilder_Message {
            get {
                return ResourceManager.GetString("DiscreteSensorsReportBuilder_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по дискретным датчикам.
        /// </summary>
        internal static string DiscreteSensorsReportBuilder_Name {
            get {
                return ResourceManager.GetString("DiscreteSensorsReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переход в выключение.
        /// </summary>
        internal static string DiscreteSensorsReportBuilder_StandlyPower {
            get {
                return ResourceManager.GetString("DiscreteSensorsReportBuilder_StandlyPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по суточному пробегу содержит сводную информацию по пробегу ТС. Показывает информацию о количестве пробега за каждый желательный интервал времени..
        /// </summary>
        internal static string DistanceReportBuilder_Description {
            get {
                return ResourceManager.GetString("DistanceReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Суточный пробег.
        /// </summary>
        internal static string DistanceReportBuilder_Name {
            get {
                return ResourceManager.GetString("DistanceReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стиль вождения.
        /// </summary>
        internal static string DrivingStyle_DefaultProfileName {
            get {
                return ResourceManager.GetString("DrivingStyle_DefaultProfileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Итоговое событие.
        /// </summary>
        internal static string DrivingStyle_TotalProfile {
            get {
                return ResourceManager.GetString("DrivingStyle_TotalProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет выводит номер перегруза за период, время перегруза, скорость при перегрузе и координаты перегруза.  Основан на анализе сообщений датчика перегрузки.  .
        /// </summary>
        internal static string DrivingStyleDetailedReport_Description {
            get {
                return ResourceManager.GetString("DrivingStyleDetailedReport_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный отчет по стилю вождения.
        /// </summary>
        internal static string DrivingStyleDetailedReport_Name {
            get {
                return ResourceManager.GetString("DrivingStyleDetailedReport_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Резкое ускорение.
        /// </summary>
        internal static string DrivingStyleEvent_Acceleration {
            get {
                return ResourceManager.GetString("DrivingStyleEvent_Acceleration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Превышение допустимой скорости.
        /// </summary>
        internal static string DrivingStyleEvent_AllowedSpeed {
            get {
                return ResourceManager.GetString("DrivingStyleEvent_AllowedSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Резкое торможение.
        /// </summary>
        internal static string DrivingStyleEvent_Braking {
            get {
                return ResourceManager.GetString("DrivingStyleEvent_Braking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Превышение критической скорости.
        /// </summary>
        internal static string DrivingStyleEvent_CriticalSpeed {
            get {
                return ResourceManager.GetString("DrivingStyleEvent_CriticalSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по пробегу, развитой скорости и количеству резких ускорений и торможений. Определяет непрерывное вождение. На графике отлично значений пробега, скорости, стиля движения.     .
        /// </summary>
        internal static string DrivingStyleReport_Description {
            get {
                return ResourceManager.GetString("DrivingStyleReport_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по стилю вождения.
        /// </summary>
        internal static string DrivingStyleReport_Name {
            get {
                return ResourceManager.GetString("DrivingStyleReport_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка данных.
        /// </summary>
        internal static string DrivingStyleReport_ProcessingData {
            get {
                return ResourceManager.GetString("DrivingStyleReport_ProcessingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отрисовка графиков.
        /// </summary>
        internal static string DrivingStyleReport_Rendering {
            get {
                return ResourceManager.GetString("DrivingStyleReport_Rendering", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Балласт.
        /// </summary>
        internal static string DumpersReport_Ballast {
            get {
                return ResourceManager.GetString("DumpersReport_Ballast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укрытие.
        /// </summary>
        internal static string DumpersReport_Capping {
            get {
                return ResourceManager.GetString("DumpersReport_Capping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Погрузка.
        /// </summary>
        internal static string DumpersReport_Loading {
            get {
                return ResourceManager.GetString("DumpersReport_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка и разгрузка.
        /// </summary>
        internal static string DumpersReport_LoadingAndUnloading {
            get {
                return ResourceManager.GetString("DumpersReport_LoadingAndUnloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Руда.
        /// </summary>
        internal static string DumpersReport_Ore {
            get {
                return ResourceManager.GetString("DumpersReport_Ore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Позиция.
        /// </summary>
        internal static string DumpersReport_Shift {
            get {
                return ResourceManager.GetString("DumpersReport_Shift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неопределенно.
        /// </summary>
        internal static string DumpersReport_Undefined {
            get {
                return ResourceManager.GetString("DumpersReport_Undefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разгрузка.
        /// </summary>
        internal static string DumpersReport_Unloading {
            get {
                return ResourceManager.GetString("DumpersReport_Unloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет отображает по рейсам нагрузку ТС. Основан на анализе показаний датчиков нагрузки. .
        /// </summary>
        internal static string DumpersReportBuilder_Description {
            get {
                return ResourceManager.GetString("DumpersReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по нагрузке.
        /// </summary>
        internal static string DumpersReportBuilder_Name {
            get {
                return ResourceManager.GetString("DumpersReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по нагрузке.
        /// </summary>
        internal static string DumpersReportParams_Name {
            get {
                return ResourceManager.GetString("DumpersReportParams_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет отображает перевозку грузов по рейсам. Для самосвалов показывается отдельно движение с грузом и без него. Для трубовозов, панелевозов, лесовозов, снегоочистителей и т.п. так же вычисляется нагрузка. .
        /// </summary>
        internal static string DumpersVoyagesReportBuilder_Description {
            get {
                return ResourceManager.GetString("DumpersVoyagesReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по рейсам.
        /// </summary>
        internal static string DumpersVoyagesReportBuilder_Name {
            get {
                return ResourceManager.GetString("DumpersVoyagesReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по подсчету моточасов техники. .
        /// </summary>
        internal static string EngineWorkReportBuilder_Description {
            get {
                return ResourceManager.GetString("EngineWorkReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по моточасам.
        /// </summary>
        internal static string EngineWorkReportBuilder_Name {
            get {
                return ResourceManager.GetString("EngineWorkReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет расчитывает пробег грузового и легкового автотранспорта, работающего в сельском хозяйстве. .
        /// </summary>
        internal static string FieldSquareReportBuilder_Description {
            get {
                return ResourceManager.GetString("FieldSquareReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по пробегу грузового и легкового автотранспорта, работающего в сельском хозяйстве.
        /// </summary>
        internal static string FieldSquareReportBuilder_Name {
            get {
                return ResourceManager.GetString("FieldSquareReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на слив.
        /// </summary>
        internal static string FuelDrain {
            get {
                return ResourceManager.GetString("FuelDrain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на заправка.
        /// </summary>
        internal static string FuelFillings {
            get {
                return ResourceManager.GetString("FuelFillings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет выводит таблицы для отображения заправок по группам транспорта. Исключает из списка заправки вычисленные топливомером. .
        /// </summary>
        internal static string FuelGroupReportBuilder_Description {
            get {
                return ResourceManager.GetString("FuelGroupReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} сливов - {1} литров.
        /// </summary>
        internal static string FuelGroupReportBuilder_MakeResultReport_Drain {
            get {
                return ResourceManager.GetString("FuelGroupReportBuilder_MakeResultReport_Drain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} заправок - {1} литров.
        /// </summary>
        internal static string FuelGroupReportBuilder_MakeResultReport_Filling {
            get {
                return ResourceManager.GetString("FuelGroupReportBuilder_MakeResultReport_Filling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заправки по машинам.
        /// </summary>
        internal static string FuelGroupReportBuilder_Name {
            get {
                return ResourceManager.GetString("FuelGroupReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет расчетов по датчику &quot;{0}&quot;. Необходима настройка параметров топливного датчика в Шаблонах датчиков. .
        /// </summary>
        internal static string FuelReportBuilder_Build_CanNotBuild {
            get {
                return ResourceManager.GetString("FuelReportBuilder_Build_CanNotBuild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет подсчитывает расход топлива и показывает график его расхода, скорости, фактического значения топливного датчика (линеаризированное в литры) для указанного ТС. Текущий пробег вычисляется для каждой секунды, в отличии от стандартного. .
        /// </summary>
        internal static string FuelReportBuilder_Description {
            get {
                return ResourceManager.GetString("FuelReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Анализ расхода топлива.
        /// </summary>
        internal static string FuelReportBuilder_Name {
            get {
                return ResourceManager.GetString("FuelReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный тип периода отсутствует. .
        /// </summary>
        internal static string FuelReportTotalsBuilder_RebuildPeriods_Данный_тип_периода_отсутствует_ {
            get {
                return ResourceManager.GetString("FuelReportTotalsBuilder_RebuildPeriods_Данный_тип_периода_отсутствует_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка приведения типа.
        /// </summary>
        internal static string FuelReportTotalsBuilder_RebuildPeriods_Ошибка_приведения_типа_ {
            get {
                return ResourceManager.GetString("FuelReportTotalsBuilder_RebuildPeriods_Ошибка_приведения_типа_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная работа.
        /// </summary>
        internal static string FuelSpentReportBuilder_ActiveWork {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_ActiveWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый сигнал.
        /// </summary>
        internal static string FuelSpentReportBuilder_AnalogInput {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_AnalogInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диаграммы указанных датчиков.
        /// </summary>
        internal static string FuelSpentReportBuilder_ChartAnalisys {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_ChartAnalisys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диаграммы.
        /// </summary>
        internal static string FuelSpentReportBuilder_Charts {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_Charts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата и время.
        /// </summary>
        internal static string FuelSpentReportBuilder_DateTime {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таблица значений расхода топлива.
        /// </summary>
        internal static string FuelSpentReportBuilder_Description {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Двигатель.
        /// </summary>
        internal static string FuelSpentReportBuilder_Engine {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_Engine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Топливный сигнал.
        /// </summary>
        internal static string FuelSpentReportBuilder_fuel {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_fuel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о расходе топлива с группировкой по ТС.
        /// </summary>
        internal static string FuelSpentReportBuilder_Grouped {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_Grouped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по расходу топлива.
        /// </summary>
        internal static string FuelSpentReportBuilder_Name {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        internal static string FuelSpentReportBuilder_Speed {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время.
        /// </summary>
        internal static string FuelSpentReportBuilder_Time {
            get {
                return ResourceManager.GetString("FuelSpentReportBuilder_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет позволяет видеть историю отгрузки топлива с топливозаправщиков.  Показываются таблицы с координатами, временем и объемом слива/залива плюс заливочная ведомость. .
        /// </summary>
        internal static string FuelTankerReportBuilder_Description {
            get {
                return ResourceManager.GetString("FuelTankerReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент турбины.
        /// </summary>
        internal static string FuelTankerReportBuilder_KException {
            get {
                return ResourceManager.GetString("FuelTankerReportBuilder_KException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет движения топливозаправщиков.
        /// </summary>
        internal static string FuelTankerReportBuilder_Name {
            get {
                return ResourceManager.GetString("FuelTankerReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отгрузка.
        /// </summary>
        internal static string FuelTankerReportBuilder_Shipping {
            get {
                return ResourceManager.GetString("FuelTankerReportBuilder_Shipping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на группировка.
        /// </summary>
        internal static string GroupedReport {
            get {
                return ResourceManager.GetString("GroupedReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет отображает поездки по объекту с расходом топлива, временем простоя, срабатывания двигателя и средней скоростью. Основан на анализе только соответствующих датчиков. .
        /// </summary>
        internal static string MovesWithFuelReport_Description {
            get {
                return ResourceManager.GetString("MovesWithFuelReport_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный отчет древнего.
        /// </summary>
        internal static string MovesWithFuelReport_Name {
            get {
                return ResourceManager.GetString("MovesWithFuelReport_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на За выбраные сутки не данных.
        /// </summary>
        internal static string MoviesAndStopsReportBuilder_Build_NoData {
            get {
                return ResourceManager.GetString("MoviesAndStopsReportBuilder_Build_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка треков объекта.
        /// </summary>
        internal static string MoviesAndStopsReportBuilder_Build_Progress {
            get {
                return ResourceManager.GetString("MoviesAndStopsReportBuilder_Build_Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет показывает остановки и поездки объекта мониторинга. Основан на анализе данных GPS траектории, показаний скорости и признака наличия спутников. .
        /// </summary>
        internal static string MoviesAndStopsReportBuilder_Description {
            get {
                return ResourceManager.GetString("MoviesAndStopsReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поездки и остановки.
        /// </summary>
        internal static string MoviesAndStopsReportBuilder_Name {
            get {
                return ResourceManager.GetString("MoviesAndStopsReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные отсутствуют.
        /// </summary>
        internal static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккумуляторная батарея.
        /// </summary>
        internal static string ObjectCurrentStateReportBuilder_PowerSensorState_Battery {
            get {
                return ResourceManager.GetString("ObjectCurrentStateReportBuilder_PowerSensorState_Battery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Бортовое питание.
        /// </summary>
        internal static string ObjectCurrentStateReportBuilder_PowerSensorState_Main {
            get {
                return ResourceManager.GetString("ObjectCurrentStateReportBuilder_PowerSensorState_Main", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:0}.
        /// </summary>
        internal static string ObjectCurrentStateReportBuilder_TankFuelLevel_Format {
            get {
                return ResourceManager.GetString("ObjectCurrentStateReportBuilder_TankFuelLevel_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет об объекте.
        /// </summary>
        internal static string ObjectReportBuilder_Description {
            get {
                return ResourceManager.GetString("ObjectReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на I_W_Object_nm.
        /// </summary>
        internal static string ObjectReportBuilder_Name {
            get {
                return ResourceManager.GetString("ObjectReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по пассажирским перевозкам. Показывает сколько раз двери транспорта открывались, количество входящих/выходящих человек, сколько всего человек ездило в транспорте и время срабатывания датчика. .
        /// </summary>
        internal static string PassengersFlowReportBuilder_Description {
            get {
                return ResourceManager.GetString("PassengersFlowReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по пассажирским перевозкам.
        /// </summary>
        internal static string PassengersFlowReportBuilder_Name {
            get {
                return ResourceManager.GetString("PassengersFlowReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет сформирован.
        /// </summary>
        internal static string Reports_Completed {
            get {
                return ResourceManager.GetString("Reports_Completed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка треков объекта.
        /// </summary>
        internal static string Reports_DataProcess {
            get {
                return ResourceManager.GetString("Reports_DataProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка остановок и поездок.
        /// </summary>
        internal static string Reports_HandleStopsAndMovies {
            get {
                return ResourceManager.GetString("Reports_HandleStopsAndMovies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение данных.
        /// </summary>
        internal static string Reports_LoadingData {
            get {
                return ResourceManager.GetString("Reports_LoadingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные отсутствуют.
        /// </summary>
        internal static string Reports_NoData {
            get {
                return ResourceManager.GetString("Reports_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отъездов из депо для выезда.
        /// </summary>
        internal static string RouteControlReportBuilder_AddReportFormular_DescentWithRoute {
            get {
                return ResourceManager.GetString("RouteControlReportBuilder_AddReportFormular_DescentWithRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обеденных перерывов.
        /// </summary>
        internal static string RouteControlReportBuilder_AddReportFormular_Lunch {
            get {
                return ResourceManager.GetString("RouteControlReportBuilder_AddReportFormular_Lunch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет, для анализа и контроля работы городского транспорта, отображает информацию о выходе ТС на маршрут.  .
        /// </summary>
        internal static string RouteControlReportBuilder_Description {
            get {
                return ResourceManager.GetString("RouteControlReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет выходе ТС на маршрут с группировкой по ТС.
        /// </summary>
        internal static string RouteControlReportBuilder_MakeVehiclesReport_Grouped {
            get {
                return ResourceManager.GetString("RouteControlReportBuilder_MakeVehiclesReport_Grouped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет выход ТС на маршрут.
        /// </summary>
        internal static string RouteControlReportBuilder_Name {
            get {
                return ResourceManager.GetString("RouteControlReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет с группировкой по спецтехнике. Для спецтехники только единицы слежения.  .
        /// </summary>
        internal static string SpecialEquipmentGroupReportBuilder_Description {
            get {
                return ResourceManager.GetString("SpecialEquipmentGroupReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по спецтехнике с группировкой по спецтехнике.
        /// </summary>
        internal static string SpecialEquipmentGroupReportBuilder_Name {
            get {
                return ResourceManager.GetString("SpecialEquipmentGroupReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка треков объекта {0}.
        /// </summary>
        internal static string SpecialEquipmentReportBuilder_Build_ {
            get {
                return ResourceManager.GetString("SpecialEquipmentReportBuilder_Build_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка простоя и активной работы.
        /// </summary>
        internal static string SpecialEquipmentReportBuilder_Build_ProcessStandsMoving {
            get {
                return ResourceManager.GetString("SpecialEquipmentReportBuilder_Build_ProcessStandsMoving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по спецтехнике. Для спецтехники только единицы слежения. .
        /// </summary>
        internal static string SpecialEquipmentReportBuilder_Description {
            get {
                return ResourceManager.GetString("SpecialEquipmentReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по спецтехнике (специфический).
        /// </summary>
        internal static string SpecialEquipmentReportBuilder_Name {
            get {
                return ResourceManager.GetString("SpecialEquipmentReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет позволяет отследить историю скоростей объекта в заданном интервале времени. Основан на анализе GPS треков. .
        /// </summary>
        internal static string SpeedReportBuilder_Description {
            get {
                return ResourceManager.GetString("SpeedReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о соблюдении скоростного режима.
        /// </summary>
        internal static string SpeedReportBuilder_Name {
            get {
                return ResourceManager.GetString("SpeedReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общая работа.
        /// </summary>
        internal static string TechObjectsWorkReportBuilder_AllOutside {
            get {
                return ResourceManager.GetString("TechObjectsWorkReportBuilder_AllOutside", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет, для контроля работы техники в зоне. Показывает время и места где техника заходила в зоны и выходила из них. .
        /// </summary>
        internal static string TechObjectsWorkReportBuilder_Description {
            get {
                return ResourceManager.GetString("TechObjectsWorkReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет в зонах.
        /// </summary>
        internal static string TechObjectsWorkReportBuilder_Name {
            get {
                return ResourceManager.GetString("TechObjectsWorkReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вне зон.
        /// </summary>
        internal static string TechObjectsWorkReportBuilder_OutOfZone {
            get {
                return ResourceManager.GetString("TechObjectsWorkReportBuilder_OutOfZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Итого.
        /// </summary>
        internal static string TechObjectsWorkReportBuilder_Total {
            get {
                return ResourceManager.GetString("TechObjectsWorkReportBuilder_Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего в пределах.
        /// </summary>
        internal static string TechObjectsWorkReportBuilder_TotalIn {
            get {
                return ResourceManager.GetString("TechObjectsWorkReportBuilder_TotalIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Общее время.
        /// </summary>
        internal static string TechObjectsWorkReportBuilder_TotalTime {
            get {
                return ResourceManager.GetString("TechObjectsWorkReportBuilder_TotalTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет температурного режима содержит информацию о температурном режиме и текущих координатах объекта. Увеличение/уменьшение температурного режима выводится в красном цвете, понижение зеленым. .
        /// </summary>
        internal static string TemperatureReportBuilder_Description {
            get {
                return ResourceManager.GetString("TemperatureReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет температурного режима.
        /// </summary>
        internal static string TemperatureReportBuilder_Name {
            get {
                return ResourceManager.GetString("TemperatureReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не подключены датчики температуры..
        /// </summary>
        internal static string TemperatureReportObject_ResolvePeriods_NoTemperatureSensor {
            get {
                return ResourceManager.GetString("TemperatureReportObject_ResolvePeriods_NoTemperatureSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет направлен на выявление нарушений для специального транспорта, обеспечивающего подвоз бетона. Основан на анализе показаний датчиков зажигания. .
        /// </summary>
        internal static string UnloadingConcreteReportBuilder_Description {
            get {
                return ResourceManager.GetString("UnloadingConcreteReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет об автобетоносмесителе.
        /// </summary>
        internal static string UnloadingConcreteReportBuilder_Name {
            get {
                return ResourceManager.GetString("UnloadingConcreteReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный отчет по пробегу.
        /// </summary>
        internal static string UnloadingTruckReportBuilder_Description {
            get {
                return ResourceManager.GetString("UnloadingTruckReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный отчет.
        /// </summary>
        internal static string UnloadingTruckReportBuilder_Name {
            get {
                return ResourceManager.GetString("UnloadingTruckReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет об текущем состоянии отображает последние переданные значения с датчиков с группировкой по ТС. .
        /// </summary>
        internal static string VehicleCurrentStateReportBuilder_Descriptoin {
            get {
                return ResourceManager.GetString("VehicleCurrentStateReportBuilder_Descriptoin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о текущем состоянии.
        /// </summary>
        internal static string VehicleCurrentStateReportBuilder_Name {
            get {
                return ResourceManager.GetString("VehicleCurrentStateReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанные в отчете ТС, не имеют карт обзоров территории.  Необходимо добавить все необходимые карты в папку Карты.
        ///Причина: {0}.
        /// </summary>
        internal static string VehicleParkStateReportBuilder_ArgumentException {
            get {
                return ResourceManager.GetString("VehicleParkStateReportBuilder_ArgumentException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет показывает текущее местоположение ТС на карте. Для больших автопарков необходимо выбирать ограниченное количество машин. .
        /// </summary>
        internal static string VehicleParkStateReportBuilder_Description {
            get {
                return ResourceManager.GetString("VehicleParkStateReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для всей территории России необходимо добавить дополнительно 10 карт. .
        /// </summary>
        internal static string VehicleParkStateReportBuilder_MapConfigException {
            get {
                return ResourceManager.GetString("VehicleParkStateReportBuilder_MapConfigException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о дислокации транспорта.
        /// </summary>
        internal static string VehicleParkStateReportBuilder_Name {
            get {
                return ResourceManager.GetString("VehicleParkStateReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТС не передавало данные в период {0} {1}.
        /// </summary>
        internal static string VoyagesReportBuilder_Build_NoDataInInterval {
            get {
                return ResourceManager.GetString("VoyagesReportBuilder_Build_NoDataInInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет отображает сведения о рейсах автотранспорта (выезд/возврат), путь, пройденный с груженным и порожним кузовом. .
        /// </summary>
        internal static string VoyagesReportBuilder_Description {
            get {
                return ResourceManager.GetString("VoyagesReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детализированный отчет по ходкам самосвала.
        /// </summary>
        internal static string VoyagesReportBuilder_Name {
            get {
                return ResourceManager.GetString("VoyagesReportBuilder_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный отчет показывает сводную информацию по заходу ТС в зоны и выходу из них. .
        /// </summary>
        internal static string ZonesReportBuilder_Description {
            get {
                return ResourceManager.GetString("ZonesReportBuilder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчеты по ТС сформированы.
        /// </summary>
        internal static string ZonesReportBuilder_MakeReportGroupByZones_Success {
            get {
                return ResourceManager.GetString("ZonesReportBuilder_MakeReportGroupByZones_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет о вождении по зонам.
        /// </summary>
        internal static string ZonesReportBuilder_Name {
            get {
                return ResourceManager.GetString("ZonesReportBuilder_Name", resourceCulture);
            }
        }
    }
}
