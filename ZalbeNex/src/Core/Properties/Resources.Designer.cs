namespace ZalbeNex.Core.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalbeNex.Core.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap _081 {
            get {
                object obj = ResourceManager.GetObject("_081", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _082 {
            get {
                object obj = ResourceManager.GetObject("_082", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _18284 {
            get {
                object obj = ResourceManager.GetObject("_18284", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _18285 {
            get {
                object obj = ResourceManager.GetObject("_18285", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap about {
            get {
                object obj = ResourceManager.GetObject("about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add {
            get {
                object obj = ResourceManager.GetObject("add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add_16x16 {
            get {
                object obj = ResourceManager.GetObject("add_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add2_16x16 {
            get {
                object obj = ResourceManager.GetObject("add2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap addd {
            get {
                object obj = ResourceManager.GetObject("addd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap address_search_24x24 {
            get {
                object obj = ResourceManager.GetObject("address_search_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нам нужна форма зоны в виде квадрата.
        /// </summary>
        internal static string AddZoneForm_SquareError {
            get {
                return ResourceManager.GetString("AddZoneForm_SquareError", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream alarm {
            get {
                return ResourceManager.GetStream("alarm", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap alarm_message_24 {
            get {
                object obj = ResourceManager.GetObject("alarm_message_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение тревоги.
        /// </summary>
        internal static string AlarmForm_ShowAlarmMessage {
            get {
                return ResourceManager.GetString("AlarmForm_ShowAlarmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщений тревоги в списке: {0}.
        /// </summary>
        internal static string AlarmForm_UpdateMessageCount {
            get {
                return ResourceManager.GetString("AlarmForm_UpdateMessageCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string AnalogSensorSettings_btnCalibration_Click_Error {
            get {
                return ResourceManager.GetString("AnalogSensorSettings_btnCalibration_Click_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таблица калибровки.
        /// </summary>
        internal static string AnalogSensorSettings_btnCalibration_Click_FormName {
            get {
                return ResourceManager.GetString("AnalogSensorSettings_btnCalibration_Click_FormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет информации о калибровке.
        /// </summary>
        internal static string AnalogSensorSettings_btnCalibration_Click_NoInformation {
            get {
                return ResourceManager.GetString("AnalogSensorSettings_btnCalibration_Click_NoInformation", resourceCulture);
            }
        }
        
        internal static string AnErrorAccured {
            get {
                return ResourceManager.GetString("AnErrorAccured", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap applications {
            get {
                object obj = ResourceManager.GetObject("applications", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap applications_16 {
            get {
                object obj = ResourceManager.GetObject("applications_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap apply {
            get {
                object obj = ResourceManager.GetObject("apply", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap atlas_16x16 {
            get {
                object obj = ResourceManager.GetObject("atlas_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Attention {
            get {
                return ResourceManager.GetString("Attention", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap autostop {
            get {
                object obj = ResourceManager.GetObject("autostop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление прервано, таймаут..
        /// </summary>
        internal static string AutoUpdate_DownloadBreakTimeout {
            get {
                return ResourceManager.GetString("AutoUpdate_DownloadBreakTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление прервано пользователем.
        /// </summary>
        internal static string AutoUpdate_DownloadBreakUser {
            get {
                return ResourceManager.GetString("AutoUpdate_DownloadBreakUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при установке обновления..
        /// </summary>
        internal static string AutoUpdate_Error2 {
            get {
                return ResourceManager.GetString("AutoUpdate_Error2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке обновления.
        /// </summary>
        internal static string AutoUpdate_Error3 {
            get {
                return ResourceManager.GetString("AutoUpdate_Error3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при запуске программы на выполнение.
        /// </summary>
        internal static string AutoUpdate_Run_Error {
            get {
                return ResourceManager.GetString("AutoUpdate_Run_Error", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap aye_16 {
            get {
                object obj = ResourceManager.GetObject("aye_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AZS3 {
            get {
                object obj = ResourceManager.GetObject("AZS3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Учетная информация по простоям.
        /// </summary>
        internal static string BaseReportView_DRTIsAbsent {
            get {
                return ResourceManager.GetString("BaseReportView_DRTIsAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр не выбран.
        /// </summary>
        internal static string BaseReportView_NoParameterSelected {
            get {
                return ResourceManager.GetString("BaseReportView_NoParameterSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Датчик не выбран.
        /// </summary>
        internal static string BaseReportView_NoSensorSelected {
            get {
                return ResourceManager.GetString("BaseReportView_NoSensorSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Машина не выбрана.
        /// </summary>
        internal static string BaseReportView_NoVehicleSelected {
            get {
                return ResourceManager.GetString("BaseReportView_NoVehicleSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для устройства с номером {0} в базе данных нет соответствующего терминала.
        /// </summary>
        internal static string BaseReportView_NullTerminal {
            get {
                return ResourceManager.GetString("BaseReportView_NullTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рекомендуемое значение расстояния между двумя точками - не менее 100 метров.
        /// </summary>
        internal static string BaseReportView_WrongDistance {
            get {
                return ResourceManager.GetString("BaseReportView_WrongDistance", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap black_server_16 {
            get {
                object obj = ResourceManager.GetObject("black_server_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap block1 {
            get {
                object obj = ResourceManager.GetObject("block1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bt_ff {
            get {
                object obj = ResourceManager.GetObject("bt_ff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bt_pause {
            get {
                object obj = ResourceManager.GetObject("bt_pause", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bt_play {
            get {
                object obj = ResourceManager.GetObject("bt_play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bt_rev {
            get {
                object obj = ResourceManager.GetObject("bt_rev", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bt_skip_bk {
            get {
                object obj = ResourceManager.GetObject("bt_skip_bk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bt_skip_sw {
            get {
                object obj = ResourceManager.GetObject("bt_skip_sw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bt_stop {
            get {
                object obj = ResourceManager.GetObject("bt_stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bw {
            get {
                object obj = ResourceManager.GetObject("bw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap calc_route {
            get {
                object obj = ResourceManager.GetObject("calc_route", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения АЦП [X, Mlit литр].
        /// </summary>
        internal static string CalibrationForm_AdcValues {
            get {
                return ResourceManager.GetString("CalibrationForm_AdcValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на График калибровки.
        /// </summary>
        internal static string CalibrationForm_CalChart {
            get {
                return ResourceManager.GetString("CalibrationForm_CalChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата/время.
        /// </summary>
        internal static string CalibrationForm_DateTime {
            get {
                return ResourceManager.GetString("CalibrationForm_DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных для калибровки.
        /// </summary>
        internal static string CalibrationForm_NoData {
            get {
                return ResourceManager.GetString("CalibrationForm_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных для калибровки.
        /// </summary>
        internal static string CalibrationForm_NoData2 {
            get {
                return ResourceManager.GetString("CalibrationForm_NoData2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начальное значение.
        /// </summary>
        internal static string CalibrationForm_Time {
            get {
                return ResourceManager.GetString("CalibrationForm_Time", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap camera_image {
            get {
                object obj = ResourceManager.GetObject("camera_image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_blue {
            get {
                object obj = ResourceManager.GetObject("car_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_green {
            get {
                object obj = ResourceManager.GetObject("car_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_red {
            get {
                object obj = ResourceManager.GetObject("car_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cargroups_16 {
            get {
                object obj = ResourceManager.GetObject("cargroups_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтвердите***.
        /// </summary>
        internal static string CarsIconForm_RemoveIconToolStripButtonClick_CinfirmHeader {
            get {
                return ResourceManager.GetString("CarsIconForm_RemoveIconToolStripButtonClick_CinfirmHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить все иконки?.
        /// </summary>
        internal static string CarsIconForm_RemoveIconToolStripButtonClick_Confirm {
            get {
                return ResourceManager.GetString("CarsIconForm_RemoveIconToolStripButtonClick_Confirm", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap chart {
            get {
                object obj = ResourceManager.GetObject("chart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chart_titlebar {
            get {
                object obj = ResourceManager.GetObject("chart_titlebar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CheckRepeatNotificationTimerValue {
            get {
                return ResourceManager.GetString("CheckRepeatNotificationTimerValue", resourceCulture);
            }
        }
        
        internal static string CheckSensorRuleSettings {
            get {
                return ResourceManager.GetString("CheckSensorRuleSettings", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap cog_16x16_32 {
            get {
                object obj = ResourceManager.GetObject("cog_16x16_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap concreteTruck_16 {
            get {
                object obj = ResourceManager.GetObject("concreteTruck_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap contact_list_16x16 {
            get {
                object obj = ResourceManager.GetObject("contact_list_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap contact_list_48 {
            get {
                object obj = ResourceManager.GetObject("contact_list_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap copy_24x24 {
            get {
                object obj = ResourceManager.GetObject("copy_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap currentDataForm {
            get {
                object obj = ResourceManager.GetObject("currentDataForm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string CurrentDataForm_Error {
            get {
                return ResourceManager.GetString("CurrentDataForm_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке данных. Данные отсутствуют..
        /// </summary>
        internal static string CurrentDataForm_ErrorWhileLoad {
            get {
                return ResourceManager.GetString("CurrentDataForm_ErrorWhileLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все.
        /// </summary>
        internal static string CurrentDataForm_GroupAll {
            get {
                return ResourceManager.GetString("CurrentDataForm_GroupAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа не определена.
        /// </summary>
        internal static string CurrentDataForm_GroupUndefined {
            get {
                return ResourceManager.GetString("CurrentDataForm_GroupUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция невозможна.
        /// </summary>
        internal static string CurrentDataForm_InvalidOperation {
            get {
                return ResourceManager.GetString("CurrentDataForm_InvalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка данных..
        /// </summary>
        internal static string CurrentDataForm_Loading {
            get {
                return ResourceManager.GetString("CurrentDataForm_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недостаточно прав доступа.
        /// </summary>
        internal static string CurrentDataForm_NoAccess {
            get {
                return ResourceManager.GetString("CurrentDataForm_NoAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для машины {0} нет свзяанного терминала.
        /// </summary>
        internal static string CurrentDataForm_NoTerminal {
            get {
                return ResourceManager.GetString("CurrentDataForm_NoTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка сохранения данных в файл.
        /// </summary>
        internal static string CurrentDataForm_SaveError {
            get {
                return ResourceManager.GetString("CurrentDataForm_SaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на вездеход, среднегабаритный самосвал (13-32 т), крупногабаритный самосвал (>32 т), автобетоновоз.
        /// </summary>
        internal static string CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick__DeviceNoType {
            get {
                return ResourceManager.GetString("CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick__DeviceNoType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет привязанного мобильного устройства к мобильнику {0}. Обратитесь к разработчику ПО..
        /// </summary>
        internal static string CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_NoTerminalAskDeveloper {
            get {
                return ResourceManager.GetString("CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_NoTerminalAskDeveloper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранная машина не имеет сконфигурированного устройства связи Скайвэйв.
        /// </summary>
        internal static string CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_NotSkywave {
            get {
                return ResourceManager.GetString("CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_NotSkywave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствуют выбранные машины для отправки сообщения..
        /// </summary>
        internal static string CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_ThereIsNoSelectedVehicles {
            get {
                return ResourceManager.GetString("CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_ThereIsNoSelectedVehicles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Успешно загружено {0} записей.
        /// </summary>
        internal static string CurrentDataForm_SuccessLoad {
            get {
                return ResourceManager.GetString("CurrentDataForm_SuccessLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно обновить местоположение. Нет последних данных для машин {0}..
        /// </summary>
        internal static string CurrentDataForm_UpdatePlaceToolStripMenuItemClick_InvalidLastData {
            get {
                return ResourceManager.GetString("CurrentDataForm_UpdatePlaceToolStripMenuItemClick_InvalidLastData", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap currentDataForm1 {
            get {
                object obj = ResourceManager.GetObject("currentDataForm1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap data_24x24 {
            get {
                object obj = ResourceManager.GetObject("data_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление данных из базы завершено..
        /// </summary>
        internal static string DatabaseCleanForm_bwDeleteProcess_RunWorkerCompleted_DeleteSuccess {
            get {
                return ResourceManager.GetString("DatabaseCleanForm_bwDeleteProcess_RunWorkerCompleted_DeleteSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные за период с {0} по {1} успешно удалены..
        /// </summary>
        internal static string DatabaseCleanForm_bwDeleteProcess_RunWorkerCompleted_DeleteSuccessMsg {
            get {
                return ResourceManager.GetString("DatabaseCleanForm_bwDeleteProcess_RunWorkerCompleted_DeleteSuccessMsg", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon DB {
            get {
                object obj = ResourceManager.GetObject("DB", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DB1 {
            get {
                object obj = ResourceManager.GetObject("DB1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на База данных (.s3db)|*.s3db.
        /// </summary>
        internal static string DbExt_Filter {
            get {
                return ResourceManager.GetString("DbExt_Filter", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap del_16x16 {
            get {
                object obj = ResourceManager.GetObject("del_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete_16x16 {
            get {
                object obj = ResourceManager.GetObject("delete_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete_16x16_32 {
            get {
                object obj = ResourceManager.GetObject("delete_16x16_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete_24x24 {
            get {
                object obj = ResourceManager.GetObject("delete_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete_all_24x24 {
            get {
                object obj = ResourceManager.GetObject("delete_all_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Deletes {
            get {
                return ResourceManager.GetString("Deletes", resourceCulture);
            }
        }
        
        internal static string Delite {
            get {
                return ResourceManager.GetString("Delite", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap delivery {
            get {
                object obj = ResourceManager.GetObject("delivery", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delivery_16x16 {
            get {
                object obj = ResourceManager.GetObject("delivery_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delivery_48 {
            get {
                object obj = ResourceManager.GetObject("delivery_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан правильный параметр.
        /// </summary>
        internal static string DetailedMovesReportView_WrongParametr {
            get {
                return ResourceManager.GetString("DetailedMovesReportView_WrongParametr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ничего не делать.
        /// </summary>
        internal static string DoNotUseSensor {
            get {
                return ResourceManager.GetString("DoNotUseSensor", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap down {
            get {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap download_16x16 {
            get {
                object obj = ResourceManager.GetObject("download_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap download_all_16x16 {
            get {
                object obj = ResourceManager.GetObject("download_all_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный профиль уже существует!.
        /// </summary>
        internal static string DrivingStyle_ProfileExists {
            get {
                return ResourceManager.GetString("DrivingStyle_ProfileExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВНИМАНИЕ!!!.
        /// </summary>
        internal static string DrivingStyle_ProfileExistsCaption {
            get {
                return ResourceManager.GetString("DrivingStyle_ProfileExistsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для анализа стиля вождения нужны зоны!
        ///Начните создание зон и профиля стиля вождения первой зоны.
        ///.
        /// </summary>
        internal static string DrivingStyle_ProfileNoZones {
            get {
                return ResourceManager.GetString("DrivingStyle_ProfileNoZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требуется указать зоны!.
        /// </summary>
        internal static string DrivingStyle_ProfileNoZonesCaption {
            get {
                return ResourceManager.GetString("DrivingStyle_ProfileNoZonesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        internal static string DrivingStyle_Speed {
            get {
                return ResourceManager.GetString("DrivingStyle_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный профиль добавлен..
        /// </summary>
        internal static string DrivingStyleProfile_Adding {
            get {
                return ResourceManager.GetString("DrivingStyleProfile_Adding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный профиль изменен..
        /// </summary>
        internal static string DrivingStyleProfile_Editing {
            get {
                return ResourceManager.GetString("DrivingStyleProfile_Editing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Смена.
        /// </summary>
        internal static string Dumpers_Shift {
            get {
                return ResourceManager.GetString("Dumpers_Shift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Динамическая зона.
        /// </summary>
        internal static string DYNAMIC_ZONE_STR {
            get {
                return ResourceManager.GetString("DYNAMIC_ZONE_STR", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap edit {
            get {
                object obj = ResourceManager.GetObject("edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap edit1 {
            get {
                object obj = ResourceManager.GetObject("edit1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap edit2 {
            get {
                object obj = ResourceManager.GetObject("edit2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ellow_message_16 {
            get {
                object obj = ResourceManager.GetObject("ellow_message_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap evaluationwindowpic {
            get {
                object obj = ResourceManager.GetObject("evaluationwindowpic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при проверке через Шлюз, изменения могут не быть применены до перезагрузки.
        /// </summary>
        internal static string EventManager_CheckGeoZoneRule {
            get {
                return ResourceManager.GetString("EventManager_CheckGeoZoneRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на машина находится вне зоны {0}.
        /// </summary>
        internal static string EventManager_CheckGeoZoneRule_OutOfZone {
            get {
                return ResourceManager.GetString("EventManager_CheckGeoZoneRule_OutOfZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в объект на: {0}.
        /// </summary>
        internal static string EventManager_CheckSensorRule_Object_SpeedUp {
            get {
                return ResourceManager.GetString("EventManager_CheckSensorRule_Object_SpeedUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на на {0}.
        /// </summary>
        internal static string EventManager_CheckSensorRule_SpeedDown {
            get {
                return ResourceManager.GetString("EventManager_CheckSensorRule_SpeedDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на упала до {0}.
        /// </summary>
        internal static string EventManager_CheckSensorRule_TempDown {
            get {
                return ResourceManager.GetString("EventManager_CheckSensorRule_TempDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Температура:.
        /// </summary>
        internal static string EventManager_CheckSensorRule_Temperature {
            get {
                return ResourceManager.GetString("EventManager_CheckSensorRule_Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на остановилась в зоне {0}.
        /// </summary>
        internal static string EventManager_CheckStopControlRule_inZone {
            get {
                return ResourceManager.GetString("EventManager_CheckStopControlRule_inZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на остановилась в зонах: {0}.
        /// </summary>
        internal static string EventManager_CheckStopControlRule_inZones {
            get {
                return ResourceManager.GetString("EventManager_CheckStopControlRule_inZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на повтор.
        /// </summary>
        internal static string EventManager_CheckStopControlRule_repeat {
            get {
                return ResourceManager.GetString("EventManager_CheckStopControlRule_repeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на повтор через {0} минут.
        /// </summary>
        internal static string EventManager_CheckStopControlRule_repeatAfter {
            get {
                return ResourceManager.GetString("EventManager_CheckStopControlRule_repeatAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на стоянка.
        /// </summary>
        internal static string EventManager_CheckStopControlRule_Stop {
            get {
                return ResourceManager.GetString("EventManager_CheckStopControlRule_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email сообщение не было отправлено. Проверьте доступ в Интернет ({0})..
        /// </summary>
        internal static string EventManager_ClientSendCompleted_emailSendFault {
            get {
                return ResourceManager.GetString("EventManager_ClientSendCompleted_emailSendFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение успешно отправлено.
        /// </summary>
        internal static string EventManager_ClientSendCompleted_MessageSuccessfull {
            get {
                return ResourceManager.GetString("EventManager_ClientSendCompleted_MessageSuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на сливание.
        /// </summary>
        internal static string EventManager_DetectFuelSensorEvents_Draining {
            get {
                return ResourceManager.GetString("EventManager_DetectFuelSensorEvents_Draining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на заправка.
        /// </summary>
        internal static string EventManager_DetectFuelSensorEvents_Filling {
            get {
                return ResourceManager.GetString("EventManager_DetectFuelSensorEvents_Filling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Машина {0} вне зоны управления .
        /// </summary>
        internal static string EventManager_ProcessNotificationEvens_object {
            get {
                return ResourceManager.GetString("EventManager_ProcessNotificationEvens_object", resourceCulture);
            }
        }
        
        internal static string EventManager_ProcessNotificationEvens_time {
            get {
                return ResourceManager.GetString("EventManager_ProcessNotificationEvens_time", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Excel {
            get {
                object obj = ResourceManager.GetObject("Excel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap eye_16 {
            get {
                object obj = ResourceManager.GetObject("eye_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap eye_161 {
            get {
                object obj = ResourceManager.GetObject("eye_161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Площадь 1 зоны загрузки (грузоподъемность).
        /// </summary>
        internal static string FieldSquareReportView_Square {
            get {
                return ResourceManager.GetString("FieldSquareReportView_Square", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap file_add_24x24 {
            get {
                object obj = ResourceManager.GetObject("file_add_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap file_new_24x24 {
            get {
                object obj = ResourceManager.GetObject("file_new_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap file_remove_24x24 {
            get {
                object obj = ResourceManager.GetObject("file_remove_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap files_export_16x16 {
            get {
                object obj = ResourceManager.GetObject("files_export_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap files_import {
            get {
                object obj = ResourceManager.GetObject("files_import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap filesave_16x16 {
            get {
                object obj = ResourceManager.GetObject("filesave_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap filter_16 {
            get {
                object obj = ResourceManager.GetObject("filter_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минимальная скорость должна быть меньше, чем пороговая скорость..
        /// </summary>
        internal static string FiltrationOptionsView_GetVehicleFiltrationOptions_BadTresholdAndMaximunSpeed {
            get {
                return ResourceManager.GetString("FiltrationOptionsView_GetVehicleFiltrationOptions_BadTresholdAndMaximunSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string FiltrationOptionsView_GetVehicleFiltrationOptions_Error {
            get {
                return ResourceManager.GetString("FiltrationOptionsView_GetVehicleFiltrationOptions_Error", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap find {
            get {
                object obj = ResourceManager.GetObject("find", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Машины.
        /// </summary>
        internal static string FirstColumnName {
            get {
                return ResourceManager.GetString("FirstColumnName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap flag_blue_intermid {
            get {
                object obj = ResourceManager.GetObject("flag_blue_intermid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_green_finish {
            get {
                object obj = ResourceManager.GetObject("flag_green_finish", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_red_start {
            get {
                object obj = ResourceManager.GetObject("flag_red_start", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_open_16x16 {
            get {
                object obj = ResourceManager.GetObject("folder_open_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная форма емкости в калибровочной таблице: .
        /// </summary>
        internal static string FuelControlViewApertureValueError {
            get {
                return ResourceManager.GetString("FuelControlViewApertureValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Норма заправки.
        /// </summary>
        internal static string FuelInfoView_AddRate {
            get {
                return ResourceManager.GetString("FuelInfoView_AddRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ГОС[*,I].
        /// </summary>
        internal static string FuelInfoView_GosNumber {
            get {
                return ResourceManager.GetString("FuelInfoView_GosNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Норма холостого хода.
        /// </summary>
        internal static string FuelInfoView_IdleRate {
            get {
                return ResourceManager.GetString("FuelInfoView_IdleRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Норма движения.
        /// </summary>
        internal static string FuelInfoView_MoveRate {
            get {
                return ResourceManager.GetString("FuelInfoView_MoveRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Норма работы.
        /// </summary>
        internal static string FuelInfoView_WorkRate {
            get {
                return ResourceManager.GetString("FuelInfoView_WorkRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация о топливном датчике не задана..
        /// </summary>
        internal static string FuelReportSettingsView_AnalogInputNotSet {
            get {
                return ResourceManager.GetString("FuelReportSettingsView_AnalogInputNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация о топливном датчике не задана.
        /// </summary>
        internal static string FuelReportSettingsView_FuelSensorNotSet {
            get {
                return ResourceManager.GetString("FuelReportSettingsView_FuelSensorNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка датчика 1..
        /// </summary>
        internal static string FuelSensorSettingsView_Ain1CalibrationButtonClick_CalibrationChart {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_Ain1CalibrationButtonClick_CalibrationChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения АЦП [ADC1, L литр].
        /// </summary>
        internal static string FuelSensorSettingsView_AnalogInput {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_AnalogInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Собственные параметры успешно загружены!.
        /// </summary>
        internal static string FuelSensorSettingsView_LoadExtraSettings {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_LoadExtraSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загузке настроек датчиков.
        /// </summary>
        internal static string FuelSensorSettingsView_LoadSensorsFault {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_LoadSensorsFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string FuelSensorSettingsView_LoadSensorsFaultTitle {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_LoadSensorsFaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Успешно загружены настройки датчиков.
        /// </summary>
        internal static string FuelSensorSettingsView_LoadSensorsSuccessfull {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_LoadSensorsSuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка настроек.
        /// </summary>
        internal static string FuelSensorSettingsView_LoadSensorsTitle {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_LoadSensorsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Собственные параметры успешно сохранены!.
        /// </summary>
        internal static string FuelSensorSettingsView_SaveExtraSettings {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_SaveExtraSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные успешно сохранены.
        /// </summary>
        internal static string FuelSensorSettingsView_SaveExtraSettingsFile {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_SaveExtraSettingsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки успешно сохранены.
        /// </summary>
        internal static string FuelSensorSettingsView_SaveSensors {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_SaveSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении настроек датчиков.
        /// </summary>
        internal static string FuelSensorSettingsView_SaveSensorsFault {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_SaveSensorsFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка..
        /// </summary>
        internal static string FuelSensorSettingsView_SaveSensorsFaulttitle {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_SaveSensorsFaulttitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение настроек.
        /// </summary>
        internal static string FuelSensorSettingsView_SaveSensorsTitle {
            get {
                return ResourceManager.GetString("FuelSensorSettingsView_SaveSensorsTitle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap fuelstation_16 {
            get {
                object obj = ResourceManager.GetObject("fuelstation_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap full_screen_down_24x24 {
            get {
                object obj = ResourceManager.GetObject("full_screen_down_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap full_screen_up_24x24 {
            get {
                object obj = ResourceManager.GetObject("full_screen_up_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fw {
            get {
                object obj = ResourceManager.GetObject("fw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gauge_16 {
            get {
                object obj = ResourceManager.GetObject("gauge_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap globus_16 {
            get {
                object obj = ResourceManager.GetObject("globus_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hd_48 {
            get {
                object obj = ResourceManager.GetObject("hd_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на База данных.
        /// </summary>
        internal static string IDS_CONFIG_DB {
            get {
                return ResourceManager.GetString("IDS_CONFIG_DB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расход на 100 км, л.
        /// </summary>
        internal static string IDS_FUEL_COST {
            get {
                return ResourceManager.GetString("IDS_FUEL_COST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Слив, л.
        /// </summary>
        internal static string IDS_FUEL_DRAIN {
            get {
                return ResourceManager.GetString("IDS_FUEL_DRAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Топливо в конце, л.
        /// </summary>
        internal static string IDS_FUEL_END {
            get {
                return ResourceManager.GetString("IDS_FUEL_END", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расход на холостом ходу, л/ч.
        /// </summary>
        internal static string IDS_FUEL_IDLE {
            get {
                return ResourceManager.GetString("IDS_FUEL_IDLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заправка, л.
        /// </summary>
        internal static string IDS_FUEL_MATERIALIZE {
            get {
                return ResourceManager.GetString("IDS_FUEL_MATERIALIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Топливо в начале, л.
        /// </summary>
        internal static string IDS_FUEL_START {
            get {
                return ResourceManager.GetString("IDS_FUEL_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зоны.
        /// </summary>
        internal static string IDS_MAP_ZONE_CAPTION {
            get {
                return ResourceManager.GetString("IDS_MAP_ZONE_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на База данных Firebird (*.fdb)|*.fdb|Все файлы (*.*)|*.*.
        /// </summary>
        internal static string IDS_OPEN_DATABASE_DIALOG_FILTER {
            get {
                return ResourceManager.GetString("IDS_OPEN_DATABASE_DIALOG_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор базы данных.
        /// </summary>
        internal static string IDS_OPEN_DATABASE_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_OPEN_DATABASE_DIALOG_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транспортное средство.
        /// </summary>
        internal static string IDS_VEHICLE {
            get {
                return ResourceManager.GetString("IDS_VEHICLE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ie7 {
            get {
                object obj = ResourceManager.GetObject("ie7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap import {
            get {
                object obj = ResourceManager.GetObject("import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap info2_16x16 {
            get {
                object obj = ResourceManager.GetObject("info2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ItIsNecessarySelectAtleastOneSensorNameOrOutput {
            get {
                return ResourceManager.GetString("ItIsNecessarySelectAtleastOneSensorNameOrOutput", resourceCulture);
            }
        }
        
        internal static string ItIsNecessarySelectSeveralObjects {
            get {
                return ResourceManager.GetString("ItIsNecessarySelectSeveralObjects", resourceCulture);
            }
        }
        
        internal static string ItIsNessesaryToSelectARuleForDeleting {
            get {
                return ResourceManager.GetString("ItIsNessesaryToSelectARuleForDeleting", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap journal {
            get {
                object obj = ResourceManager.GetObject("journal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap key {
            get {
                object obj = ResourceManager.GetObject("key", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon key_16x16 {
            get {
                object obj = ResourceManager.GetObject("key_16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap key_add_16x16_32 {
            get {
                object obj = ResourceManager.GetObject("key_add_16x16_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ladybug {
            get {
                object obj = ResourceManager.GetObject("ladybug", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap left {
            get {
                object obj = ResourceManager.GetObject("left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка доступа к базе данных.
        /// </summary>
        internal static string LoginManager_Login_Error {
            get {
                return ResourceManager.GetString("LoginManager_Login_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введен неверный пароль.
        /// </summary>
        internal static string LoginManager_Login_InvalidPassword {
            get {
                return ResourceManager.GetString("LoginManager_Login_InvalidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Администратор.
        /// </summary>
        internal static string LoginManagerSettings_UserRulesStrings_Admin {
            get {
                return ResourceManager.GetString("LoginManagerSettings_UserRulesStrings_Admin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диспетчер.
        /// </summary>
        internal static string LoginManagerSettings_UserRulesStrings_Dispatcher {
            get {
                return ResourceManager.GetString("LoginManagerSettings_UserRulesStrings_Dispatcher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Менеджер.
        /// </summary>
        internal static string LoginManagerSettings_UserRulesStrings_Manager {
            get {
                return ResourceManager.GetString("LoginManagerSettings_UserRulesStrings_Manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string LoginManagerSettingsView_btnAddUser_Click_Error {
            get {
                return ResourceManager.GetString("LoginManagerSettingsView_btnAddUser_Click_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введены неверные данные.
        /// </summary>
        internal static string LoginManagerSettingsView_btnAddUser_Click_InvalidData {
            get {
                return ResourceManager.GetString("LoginManagerSettingsView_btnAddUser_Click_InvalidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтвердите действие.
        /// </summary>
        internal static string LoginManagerSettingsView_btnDeleteUser_Click_DeleteUser {
            get {
                return ResourceManager.GetString("LoginManagerSettingsView_btnDeleteUser_Click_DeleteUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы хотите удалить пользователя с именем {0}?.
        /// </summary>
        internal static string LoginManagerSettingsView_btnDeleteUser_Click_DeleteUserMsg {
            get {
                return ResourceManager.GetString("LoginManagerSettingsView_btnDeleteUser_Click_DeleteUserMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый пароль и повтор пароля не совпадают.
        /// </summary>
        internal static string LoginManagerSettingsView_btnEditUserPassword_Click_InvalidConfirm {
            get {
                return ResourceManager.GetString("LoginManagerSettingsView_btnEditUserPassword_Click_InvalidConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для активации менеджера пользователей необходимо заново запустить программу..
        /// </summary>
        internal static string LoginManagerSettingsView_chkUseLoginManager_CheckedChanged_Restart {
            get {
                return ResourceManager.GetString("LoginManagerSettingsView_chkUseLoginManager_CheckedChanged_Restart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание.
        /// </summary>
        internal static string LoginManagerSettingsView_chkUseLoginManager_CheckedChanged_Warning {
            get {
                return ResourceManager.GetString("LoginManagerSettingsView_chkUseLoginManager_CheckedChanged_Warning", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap mail {
            get {
                object obj = ResourceManager.GetObject("mail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_add {
            get {
                object obj = ResourceManager.GetObject("mail_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_add1 {
            get {
                object obj = ResourceManager.GetObject("mail_add1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_exclude {
            get {
                object obj = ResourceManager.GetObject("mail_exclude", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_exclude1 {
            get {
                object obj = ResourceManager.GetObject("mail_exclude1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_send {
            get {
                object obj = ResourceManager.GetObject("mail_send", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_send_16x16 {
            get {
                object obj = ResourceManager.GetObject("mail_send_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_write {
            get {
                object obj = ResourceManager.GetObject("mail_write", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_write1 {
            get {
                object obj = ResourceManager.GetObject("mail_write1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap message_24 {
            get {
                object obj = ResourceManager.GetObject("message_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дискретные входы/Events.
        /// </summary>
        internal static string MessageOptionsForm_DigitalSignals {
            get {
                return ResourceManager.GetString("MessageOptionsForm_DigitalSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включен.
        /// </summary>
        internal static string MessageOptionsForm_Enabled {
            get {
                return ResourceManager.GetString("MessageOptionsForm_Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инвертирован.
        /// </summary>
        internal static string MessageOptionsForm_Inverse {
            get {
                return ResourceManager.GetString("MessageOptionsForm_Inverse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Журнал событий.
        /// </summary>
        internal static string MessageOptionsForm_MessageLog {
            get {
                return ResourceManager.GetString("MessageOptionsForm_MessageLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомления выключены.
        /// </summary>
        internal static string MessageOptionsForm_MessageOff {
            get {
                return ResourceManager.GetString("MessageOptionsForm_MessageOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включить звук и показ сообщения.
        /// </summary>
        internal static string MessageOptionsForm_OnMessages {
            get {
                return ResourceManager.GetString("MessageOptionsForm_OnMessages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать диалоги с сообщением.
        /// </summary>
        internal static string MessageOptionsForm_ShowDialog {
            get {
                return ResourceManager.GetString("MessageOptionsForm_ShowDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        internal static string MessageOptionsForm_StateNo {
            get {
                return ResourceManager.GetString("MessageOptionsForm_StateNo", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap messagesForm {
            get {
                object obj = ResourceManager.GetObject("messagesForm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap messsagesForm {
            get {
                object obj = ResourceManager.GetObject("messsagesForm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap newDatabase {
            get {
                object obj = ResourceManager.GetObject("newDatabase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap newDatabase_48 {
            get {
                object obj = ResourceManager.GetObject("newDatabase_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap normalize {
            get {
                object obj = ResourceManager.GetObject("normalize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notepad {
            get {
                object obj = ResourceManager.GetObject("notepad", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notepad_16 {
            get {
                object obj = ResourceManager.GetObject("notepad_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string NotesLogForm_Error {
            get {
                return ResourceManager.GetString("NotesLogForm_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не могу подключиться к локарму, или отсутствует локарм, повторите попытку позже.
        /// </summary>
        internal static string NotesLogForm_LogQueryError {
            get {
                return ResourceManager.GetString("NotesLogForm_LogQueryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Окно просмотра истории.
        /// </summary>
        internal static string NotesLogForm_VehicleHistory {
            get {
                return ResourceManager.GetString("NotesLogForm_VehicleHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на везде.
        /// </summary>
        internal static string NotificationsForm_Everewhere {
            get {
                return ResourceManager.GetString("NotificationsForm_Everewhere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на везде кроме перечисленных зон.
        /// </summary>
        internal static string NotificationsForm_EweryWhereExcludeZones {
            get {
                return ResourceManager.GetString("NotificationsForm_EweryWhereExcludeZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль топлива.
        /// </summary>
        internal static string NotificationsForm_FuelControl {
            get {
                return ResourceManager.GetString("NotificationsForm_FuelControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль перемещений.
        /// </summary>
        internal static string NotificationsForm_GeozoneControl {
            get {
                return ResourceManager.GetString("NotificationsForm_GeozoneControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый контрол.
        /// </summary>
        internal static string NotificationsForm_NewControlRule {
            get {
                return ResourceManager.GetString("NotificationsForm_NewControlRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на внутри перечисленных зон.
        /// </summary>
        internal static string NotificationsForm_OnlyInZones {
            get {
                return ResourceManager.GetString("NotificationsForm_OnlyInZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль датчиков.
        /// </summary>
        internal static string NotificationsForm_SensorsControl {
            get {
                return ResourceManager.GetString("NotificationsForm_SensorsControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        internal static string NotificationsForm_Speed {
            get {
                return ResourceManager.GetString("NotificationsForm_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль стоянок.
        /// </summary>
        internal static string NotificationsForm_StopControl {
            get {
                return ResourceManager.GetString("NotificationsForm_StopControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Температурный датчик.
        /// </summary>
        internal static string NotificationsForm_TemperatureSensor {
            get {
                return ResourceManager.GetString("NotificationsForm_TemperatureSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Резервный датчик.
        /// </summary>
        internal static string NotificationsForms_ReserveSensor {
            get {
                return ResourceManager.GetString("NotificationsForms_ReserveSensor", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap off_stops {
            get {
                object obj = ResourceManager.GetObject("off_stops", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OnLineRoutes {
            get {
                object obj = ResourceManager.GetObject("OnLineRoutes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap one_chart {
            get {
                object obj = ResourceManager.GetObject("one_chart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap open {
            get {
                object obj = ResourceManager.GetObject("open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap open1 {
            get {
                object obj = ResourceManager.GetObject("open1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap options_16x16 {
            get {
                object obj = ResourceManager.GetObject("options_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недостаточно прав доступа.
        /// </summary>
        internal static string OptionsForm_AccessDenied {
            get {
                return ResourceManager.GetString("OptionsForm_AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно соединиться с базой данных.
        /// </summary>
        internal static string OptionsForm_CantConnectToDatatbase {
            get {
                return ResourceManager.GetString("OptionsForm_CantConnectToDatatbase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File couldn't be created.
        /// </summary>
        internal static string OptionsForm_CreateFirebirdDatabase_CanNotCreate {
            get {
                return ResourceManager.GetString("OptionsForm_CreateFirebirdDatabase_CanNotCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно создать базу данных..
        /// </summary>
        internal static string OptionsForm_CreateFirebirdDatabase_CannotCreateDb {
            get {
                return ResourceManager.GetString("OptionsForm_CreateFirebirdDatabase_CannotCreateDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание БД.
        /// </summary>
        internal static string OptionsForm_CreateFirebirdDatabase_CreateDb {
            get {
                return ResourceManager.GetString("OptionsForm_CreateFirebirdDatabase_CreateDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string OptionsForm_CreateFirebirdDatabase_DbError {
            get {
                return ResourceManager.GetString("OptionsForm_CreateFirebirdDatabase_DbError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для устройства с серийным номером {0} не определены настройки на сервере..
        /// </summary>
        internal static string OptionsForm_LoadDeviceProfileFromServer_ThereIsNoSettings {
            get {
                return ResourceManager.GetString("OptionsForm_LoadDeviceProfileFromServer_ThereIsNoSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение данных о настройках устройства closkey завершено..
        /// </summary>
        internal static string OptionsForm_LoadDeviceProfileFromServerCompleted {
            get {
                return ResourceManager.GetString("OptionsForm_LoadDeviceProfileFromServerCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка запроса данных в базе данных сервера. Нет информации об устройствах.
        /// </summary>
        internal static string OptionsForm_LoadDeviceProfileFromServerFault3 {
            get {
                return ResourceManager.GetString("OptionsForm_LoadDeviceProfileFromServerFault3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загруженные профили:.
        /// </summary>
        internal static string OptionsForm_LoadedProfiles {
            get {
                return ResourceManager.GetString("OptionsForm_LoadedProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обращения к базе данных сервера. Причина: {0}.
        /// </summary>
        internal static string OptionsForm_LoadProfilesFromServerFault4 {
            get {
                return ResourceManager.GetString("OptionsForm_LoadProfilesFromServerFault4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка профиля датчиков.
        /// </summary>
        internal static string OptionsForm_LoadSensorsProfile {
            get {
                return ResourceManager.GetString("OptionsForm_LoadSensorsProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке настроек датчиков.
        /// </summary>
        internal static string OptionsForm_LoadSensorsProfileFault {
            get {
                return ResourceManager.GetString("OptionsForm_LoadSensorsProfileFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string OptionsForm_LoadSensorsProfileFaultTitle {
            get {
                return ResourceManager.GetString("OptionsForm_LoadSensorsProfileFaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки датчиков успешно загружены из файла .
        /// </summary>
        internal static string OptionsForm_LoadSensorsProfileSuccessful {
            get {
                return ResourceManager.GetString("OptionsForm_LoadSensorsProfileSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка настроек.
        /// </summary>
        internal static string OptionsForm_LoadSensorsProfileTitle {
            get {
                return ResourceManager.GetString("OptionsForm_LoadSensorsProfileTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение профиля датчиков.
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfile {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении настроек в файл .
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfileFault {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfileFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfileFaultTitle {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfileFaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл (*.xml)|*.xml.
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfileFilter {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение настроек.
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfileTitle {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfileTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обработки данных в базе данных сервера. Причина: {0}.
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfileToServerFault {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfileToServerFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обращения к базе данных сервера. Приичина: {0}.
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfileToServerFault2 {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfileToServerFault2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профили успешно сохранены в файл.
        /// </summary>
        internal static string OptionsForm_SaveSensorsProfileToServeSuccessful {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsProfileToServeSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки успешно сохранены в файл .
        /// </summary>
        internal static string OptionsForm_SaveSensorsSuccessful {
            get {
                return ResourceManager.GetString("OptionsForm_SaveSensorsSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение успешно установлено..
        /// </summary>
        internal static string OptionsForm_SuccessfulConnection {
            get {
                return ResourceManager.GetString("OptionsForm_SuccessfulConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка соединения с данными.
        /// </summary>
        internal static string OptionsForm_TestConnectionCaption {
            get {
                return ResourceManager.GetString("OptionsForm_TestConnectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для устройства  с серийным номером {0} нет профилей или нет доступа к серверу.
        /// </summary>
        internal static string OptionsForm_ThereIsNoDeviceProfile {
            get {
                return ResourceManager.GetString("OptionsForm_ThereIsNoDeviceProfile", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap panel_truck_icon {
            get {
                object obj = ResourceManager.GetObject("panel_truck_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Path_24x24 {
            get {
                object obj = ResourceManager.GetObject("Path_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PathBuild {
            get {
                object obj = ResourceManager.GetObject("PathBuild", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap play {
            get {
                object obj = ResourceManager.GetObject("play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap play_back {
            get {
                object obj = ResourceManager.GetObject("play_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap play_stop {
            get {
                object obj = ResourceManager.GetObject("play_stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon player {
            get {
                object obj = ResourceManager.GetObject("player", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap plugin_16 {
            get {
                object obj = ResourceManager.GetObject("plugin_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мощность сигнала.
        /// </summary>
        internal static string PopupMenu_PowerSingal {
            get {
                return ResourceManager.GetString("PopupMenu_PowerSingal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновить.
        /// </summary>
        internal static string PopupMenu_Reset {
            get {
                return ResourceManager.GetString("PopupMenu_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на датчиков.
        /// </summary>
        internal static string PopupMenu_Sensor {
            get {
                return ResourceManager.GetString("PopupMenu_Sensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать.
        /// </summary>
        internal static string PopupMenu_Set {
            get {
                return ResourceManager.GetString("PopupMenu_Set", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уровень мощности.
        /// </summary>
        internal static string PowerStateSignal {
            get {
                return ResourceManager.GetString("PowerStateSignal", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap print {
            get {
                object obj = ResourceManager.GetObject("print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap print_preview {
            get {
                object obj = ResourceManager.GetObject("print_preview", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Key like serial number.
        /// </summary>
        internal static string proxyTypeComboBox_Items {
            get {
                return ResourceManager.GetString("proxyTypeComboBox_Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OnLine.
        /// </summary>
        internal static string proxyTypeComboBox_Items1 {
            get {
                return ResourceManager.GetString("proxyTypeComboBox_Items1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Dat file.
        /// </summary>
        internal static string proxyTypeComboBox_Items2 {
            get {
                return ResourceManager.GetString("proxyTypeComboBox_Items2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Terminal Id.
        /// </summary>
        internal static string proxyTypeComboBox_Items3 {
            get {
                return ResourceManager.GetString("proxyTypeComboBox_Items3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Port.
        /// </summary>
        internal static string proxyTypeComboBox_Items4 {
            get {
                return ResourceManager.GetString("proxyTypeComboBox_Items4", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap refresh_16x16 {
            get {
                object obj = ResourceManager.GetObject("refresh_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap reload_1_16x16_32 {
            get {
                object obj = ResourceManager.GetObject("reload_1_16x16_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap remove_16x16 {
            get {
                object obj = ResourceManager.GetObject("remove_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap remove_24x24 {
            get {
                object obj = ResourceManager.GetObject("remove_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Remove_SMS_Message_16x16 {
            get {
                object obj = ResourceManager.GetObject("Remove_SMS_Message_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда не была доставлена - отсутствует соединение с сервером для обработки данных. Позже все будет работать..
        /// </summary>
        internal static string Replicator_CantDoConnection {
            get {
                return ResourceManager.GetString("Replicator_CantDoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Низкоуровневая ошибка соединения..
        /// </summary>
        internal static string Replicator_CantDoConnection2 {
            get {
                return ResourceManager.GetString("Replicator_CantDoConnection2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключение установлено.
        /// </summary>
        internal static string Replicator_connectionCompleted {
            get {
                return ResourceManager.GetString("Replicator_connectionCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подготовка данных.
        /// </summary>
        internal static string Replicator_DataPrepare {
            get {
                return ResourceManager.GetString("Replicator_DataPrepare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на девайсов для репликации.
        /// </summary>
        internal static string Replicator_DevicesForReplication {
            get {
                return ResourceManager.GetString("Replicator_DevicesForReplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении операции записи.
        ///Причина: {0}.
        /// </summary>
        internal static string Replicator_DoWork_Error {
            get {
                return ResourceManager.GetString("Replicator_DoWork_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Replicator_Error {
            get {
                return ResourceManager.GetString("Replicator_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в полученном сообщении.
        /// </summary>
        internal static string Replicator_Error2 {
            get {
                return ResourceManager.GetString("Replicator_Error2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибок.
        /// </summary>
        internal static string Replicator_ErrorCount {
            get {
                return ResourceManager.GetString("Replicator_ErrorCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Авторизировано.
        /// </summary>
        internal static string Replicator_Logged {
            get {
                return ResourceManager.GetString("Replicator_Logged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логин.
        /// </summary>
        internal static string Replicator_Login {
            get {
                return ResourceManager.GetString("Replicator_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получено.
        /// </summary>
        internal static string Replicator_MessageReceived {
            get {
                return ResourceManager.GetString("Replicator_MessageReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получено сообщение авторизации.
        /// </summary>
        internal static string Replicator_MessageReceived2 {
            get {
                return ResourceManager.GetString("Replicator_MessageReceived2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет соединения с сервером.
        /// </summary>
        internal static string Replicator_NoConnection {
            get {
                return ResourceManager.GetString("Replicator_NoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует соединение с сервером.
        /// </summary>
        internal static string Replicator_NoConnection2 {
            get {
                return ResourceManager.GetString("Replicator_NoConnection2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер не выдал ни одной записи.
        /// </summary>
        internal static string Replicator_NoData {
            get {
                return ResourceManager.GetString("Replicator_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профиль не определен, операция невозможна.
        /// </summary>
        internal static string Replicator_NoProfile {
            get {
                return ResourceManager.GetString("Replicator_NoProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Репликация не сконфигурирована.
        /// </summary>
        internal static string Replicator_NoSettings {
            get {
                return ResourceManager.GetString("Replicator_NoSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OnLine.
        /// </summary>
        internal static string Replicator_OnlineMode {
            get {
                return ResourceManager.GetString("Replicator_OnlineMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим.
        /// </summary>
        internal static string Replicator_OnlineServiceReplication_OnlineMode {
            get {
                return ResourceManager.GetString("Replicator_OnlineServiceReplication_OnlineMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущие данные обновлены.
        /// </summary>
        internal static string Replicator_R4Start_CurrentDataUpdated {
            get {
                return ResourceManager.GetString("Replicator_R4Start_CurrentDataUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрос запись.
        /// </summary>
        internal static string Replicator_ReceiveData {
            get {
                return ResourceManager.GetString("Replicator_ReceiveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получено записей.
        /// </summary>
        internal static string Replicator_RecordReceived {
            get {
                return ResourceManager.GetString("Replicator_RecordReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение записей с сервера начато..
        /// </summary>
        internal static string Replicator_RecordReceived2 {
            get {
                return ResourceManager.GetString("Replicator_RecordReceived2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Репликация данных завершена.
        /// </summary>
        internal static string Replicator_ReplicationCompleted {
            get {
                return ResourceManager.GetString("Replicator_ReplicationCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправка запроса.
        /// </summary>
        internal static string Replicator_SendQuery {
            get {
                return ResourceManager.GetString("Replicator_SendQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ответ сервера.
        /// </summary>
        internal static string Replicator_ServerAnswer {
            get {
                return ResourceManager.GetString("Replicator_ServerAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер не ответил.
        /// </summary>
        internal static string Replicator_ServerNoAnwer {
            get {
                return ResourceManager.GetString("Replicator_ServerNoAnwer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск.
        /// </summary>
        internal static string Replicator_Starting {
            get {
                return ResourceManager.GetString("Replicator_Starting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановлено.
        /// </summary>
        internal static string Replicator_Stopped {
            get {
                return ResourceManager.GetString("Replicator_Stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время в точке, {0}.
        /// </summary>
        internal static string Replicator_TimeBefore {
            get {
                return ResourceManager.GetString("Replicator_TimeBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновляем данные.
        /// </summary>
        internal static string Replicator_UpdateData {
            get {
                return ResourceManager.GetString("Replicator_UpdateData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись данных в базу отключена.
        /// </summary>
        internal static string Replicator_UpdateData2 {
            get {
                return ResourceManager.GetString("Replicator_UpdateData2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись сообщений в базу данных.
        /// </summary>
        internal static string Replicator_WriteDatabase {
            get {
                return ResourceManager.GetString("Replicator_WriteDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия протокола репликации не совпадает с версией сервера, {0}.
        /// </summary>
        internal static string Replicator_WrongVersion {
            get {
                return ResourceManager.GetString("Replicator_WrongVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание профиля репликации.
        /// </summary>
        internal static string ReplicatorOptionsView_CreateReplicatorProfileButton_Click_CreateNewReplicationProfile {
            get {
                return ResourceManager.GetString("ReplicatorOptionsView_CreateReplicatorProfileButton_Click_CreateNewReplicationProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите имя профиля репликации:.
        /// </summary>
        internal static string ReplicatorOptionsView_CreateReplicatorProfileButton_Click_EnterProfileName {
            get {
                return ResourceManager.GetString("ReplicatorOptionsView_CreateReplicatorProfileButton_Click_EnterProfileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый профиль.
        /// </summary>
        internal static string ReplicatorOptionsView_CreateReplicatorProfileButton_Click_NewProfile {
            get {
                return ResourceManager.GetString("ReplicatorOptionsView_CreateReplicatorProfileButton_Click_NewProfile", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap report {
            get {
                object obj = ResourceManager.GetObject("report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно построить отчет. Нет данных на сервере..
        /// </summary>
        internal static string ReportManager_CannotBuildReport {
            get {
                return ResourceManager.GetString("ReportManager_CannotBuildReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при подготовке отчета..
        /// </summary>
        internal static string ReportManager_Error {
            get {
                return ResourceManager.GetString("ReportManager_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение операции отменено..
        /// </summary>
        internal static string ReportManager_OperationCancelled {
            get {
                return ResourceManager.GetString("ReportManager_OperationCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Готово к просмотру.
        /// </summary>
        internal static string ReportManager_Ready {
            get {
                return ResourceManager.GetString("ReportManager_Ready", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет подготовка отчета....
        /// </summary>
        internal static string ReportManager_Rendering {
            get {
                return ResourceManager.GetString("ReportManager_Rendering", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно построить отчет. Не найден файл шаблона отчета..
        /// </summary>
        internal static string ReportManager_TemplateNotFound {
            get {
                return ResourceManager.GetString("ReportManager_TemplateNotFound", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Reports {
            get {
                object obj = ResourceManager.GetObject("Reports", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет построение отчета....
        /// </summary>
        internal static string ReportWizardForm_BuildReportButtonClick_BuildingReport {
            get {
                return ResourceManager.GetString("ReportWizardForm_BuildReportButtonClick_BuildingReport", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap right {
            get {
                object obj = ResourceManager.GetObject("right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap route {
            get {
                object obj = ResourceManager.GetObject("route", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap route2_24x24 {
            get {
                object obj = ResourceManager.GetObject("route2_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RouteControl_24x24 {
            get {
                object obj = ResourceManager.GetObject("RouteControl_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маршруты.
        /// </summary>
        internal static string RouteControlReportView_Routes {
            get {
                return ResourceManager.GetString("RouteControlReportView_Routes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транспорт.
        /// </summary>
        internal static string RouteControlReportView_Transport {
            get {
                return ResourceManager.GetString("RouteControlReportView_Transport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление маршрута.
        /// </summary>
        internal static string RouteEditorForm_AddingRoute {
            get {
                return ResourceManager.GetString("RouteEditorForm_AddingRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перерыв.
        /// </summary>
        internal static string RouteEditorForm_Break {
            get {
                return ResourceManager.GetString("RouteEditorForm_Break", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно создать маршрут.
        /// </summary>
        internal static string RouteEditorForm_CantCreateShedule {
            get {
                return ResourceManager.GetString("RouteEditorForm_CantCreateShedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Бортовой номер.
        /// </summary>
        internal static string RouteEditorForm_GarageNo {
            get {
                return ResourceManager.GetString("RouteEditorForm_GarageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рейсы.
        /// </summary>
        internal static string RouteEditorForm_Issue {
            get {
                return ResourceManager.GetString("RouteEditorForm_Issue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маршрут.
        /// </summary>
        internal static string RouteEditorForm_Route {
            get {
                return ResourceManager.GetString("RouteEditorForm_Route", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маршруты (*.rtz)|*.rtz.
        /// </summary>
        internal static string RouteEditorForm_RoutesFileType {
            get {
                return ResourceManager.GetString("RouteEditorForm_RoutesFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маршрут с такими параметрами уже существует. Сначала удалите этот маршрут..
        /// </summary>
        internal static string RouteEditorForm_SheduleExist {
            get {
                return ResourceManager.GetString("RouteEditorForm_SheduleExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пересменка.
        /// </summary>
        internal static string RouteEditorForm_Shift {
            get {
                return ResourceManager.GetString("RouteEditorForm_Shift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перерыв для обеда.
        /// </summary>
        internal static string RouteManager_BreakForLanch {
            get {
                return ResourceManager.GetString("RouteManager_BreakForLanch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сошел с маршрута: .
        /// </summary>
        internal static string RouteManager_DropFromRoute {
            get {
                return ResourceManager.GetString("RouteManager_DropFromRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В зоне управления.
        /// </summary>
        internal static string RouteManager_InControlZone {
            get {
                return ResourceManager.GetString("RouteManager_InControlZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рейс.
        /// </summary>
        internal static string RouteManager_Issue {
            get {
                return ResourceManager.GetString("RouteManager_Issue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рейсец.
        /// </summary>
        internal static string RouteManager_IssueEd {
            get {
                return ResourceManager.GetString("RouteManager_IssueEd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задан.
        /// </summary>
        internal static string RouteManager_IssueNotSet {
            get {
                return ResourceManager.GetString("RouteManager_IssueNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маршрутные листы.
        /// </summary>
        internal static string RouteManager_MapToolName {
            get {
                return ResourceManager.GetString("RouteManager_MapToolName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        internal static string RouteManager_Name {
            get {
                return ResourceManager.GetString("RouteManager_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных за этот день.
        /// </summary>
        internal static string RouteManager_NoData {
            get {
                return ResourceManager.GetString("RouteManager_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В базе данных для данного объекта, нет привязанного к нему терминала..
        /// </summary>
        internal static string RouteManager_NoObjectInDatabase {
            get {
                return ResourceManager.GetString("RouteManager_NoObjectInDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На маршруте.
        /// </summary>
        internal static string RouteManager_OnRoute {
            get {
                return ResourceManager.GetString("RouteManager_OnRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Онлайн маршрут.
        /// </summary>
        internal static string RouteManager_RouteOnline {
            get {
                return ResourceManager.GetString("RouteManager_RouteOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидает начало смены.
        /// </summary>
        internal static string RouteManager_WaitingForBegin {
            get {
                return ResourceManager.GetString("RouteManager_WaitingForBegin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все маршруты.
        /// </summary>
        internal static string RouteOnlineForm_AllRoutes {
            get {
                return ResourceManager.GetString("RouteOnlineForm_AllRoutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На этот день нет расписания маршрутов..
        /// </summary>
        internal static string RouteOnlineForm_NoShedule {
            get {
                return ResourceManager.GetString("RouteOnlineForm_NoShedule", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap routeplayer24x24 {
            get {
                object obj = ResourceManager.GetObject("routeplayer24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap routeplayer24x24_2 {
            get {
                object obj = ResourceManager.GetObject("routeplayer24x24_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap router_24x24 {
            get {
                object obj = ResourceManager.GetObject("router_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должны быть только целые значения.
        /// </summary>
        internal static string RouteWizardForm_txtMinStopSpeed_Validating_EnterInt {
            get {
                return ResourceManager.GetString("RouteWizardForm_txtMinStopSpeed_Validating_EnterInt", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap rp_to_first {
            get {
                object obj = ResourceManager.GetObject("rp_to_first", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rp_to_last {
            get {
                object obj = ResourceManager.GetObject("rp_to_last", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap save {
            get {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap save_as {
            get {
                object obj = ResourceManager.GetObject("save_as", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap save_as2_16x16 {
            get {
                object obj = ResourceManager.GetObject("save_as2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScoutLogo {
            get {
                object obj = ResourceManager.GetObject("ScoutLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_16 {
            get {
                object obj = ResourceManager.GetObject("search_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SelectEllipse_24x24 {
            get {
                object obj = ResourceManager.GetObject("SelectEllipse_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SelectEllipseColor_24x24 {
            get {
                object obj = ResourceManager.GetObject("SelectEllipseColor_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SelectRectangle_24x24 {
            get {
                object obj = ResourceManager.GetObject("SelectRectangle_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SelectRectangleColor_24x24 {
            get {
                object obj = ResourceManager.GetObject("SelectRectangleColor_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка датчиков объекта {0}.
        /// </summary>
        internal static string SensorSettingsForm_SensorSettingsForm_Load_SensorSettings {
            get {
                return ResourceManager.GetString("SensorSettingsForm_SensorSettingsForm_Load_SensorSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка!.
        /// </summary>
        internal static string SensorsOptionsView_LoadAndUpdateProfiles_Error {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadAndUpdateProfiles_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение: .
        /// </summary>
        internal static string SensorsOptionsView_LoadAndUpdateProfiles_Message {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadAndUpdateProfiles_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профили загружены.
        /// </summary>
        internal static string SensorsOptionsView_LoadAndUpdateProfiles_Profiles_loaded_successfully_ {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadAndUpdateProfiles_Profiles_loaded_successfully_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профили загружены успешно.
        /// </summary>
        internal static string SensorsOptionsView_LoadAndUpdateProfiles_ProfilesLoadedSuccessfully {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadAndUpdateProfiles_ProfilesLoadedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущий профиль не изменился..
        /// </summary>
        internal static string SensorsOptionsView_LoadAndUpdateProfiles_There_is_no_current_profile_ {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadAndUpdateProfiles_There_is_no_current_profile_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для устройства с серийным номером {0} нет профилей или нет доступа к серверу..
        /// </summary>
        internal static string SensorsOptionsView_LoadDeviceProfilesFromServer_NoProfilesAtServer {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadDeviceProfilesFromServer_NoProfilesAtServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серийный номер устройства  {0} не является номером..
        /// </summary>
        internal static string SensorsOptionsView_LoadDeviceProfilesFromServer_SerialNoIsNotNumer {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadDeviceProfilesFromServer_SerialNoIsNotNumer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки могут быть загружены только через СУБД Firebird.
        /// </summary>
        internal static string SensorsOptionsView_LoadDeviceProfilesFromServer_WrongServerMethod {
            get {
                return ResourceManager.GetString("SensorsOptionsView_LoadDeviceProfilesFromServer_WrongServerMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профили загружены не полностью.
        /// </summary>
        internal static string SensorsOptionsView_SaveAllProfilesToServer_CannotSaveDeviceProfiles {
            get {
                return ResourceManager.GetString("SensorsOptionsView_SaveAllProfilesToServer_CannotSaveDeviceProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выделить устройства для загрузки профилей.
        /// </summary>
        internal static string SensorsOptionsView_SaveAllProfilesToServerButtonClick_ThereIsNoSelectedTerminals {
            get {
                return ResourceManager.GetString("SensorsOptionsView_SaveAllProfilesToServerButtonClick_ThereIsNoSelectedTerminals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация ScoutServer3.
        /// </summary>
        internal static string serverTypeComboBox_Items_ScoutServer3 {
            get {
                return ResourceManager.GetString("serverTypeComboBox_Items_ScoutServer3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация ScoutServer3 (WebSrevice).
        /// </summary>
        internal static string serverTypeComboBox_Items_ScoutServer3_WebService {
            get {
                return ResourceManager.GetString("serverTypeComboBox_Items_ScoutServer3_WebService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация ScoutServer4.
        /// </summary>
        internal static string serverTypeComboBox_Items_ScoutServer4 {
            get {
                return ResourceManager.GetString("serverTypeComboBox_Items_ScoutServer4", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap settings {
            get {
                object obj = ResourceManager.GetObject("settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к базе данных:.
        /// </summary>
        internal static string SetupWizardForm_InitializeComponent_DatabasePath {
            get {
                return ResourceManager.GetString("SetupWizardForm_InitializeComponent_DatabasePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к базе данных.
        /// </summary>
        internal static string SetupWizardForm_InitializeComponent_DatabasePathTitle {
            get {
                return ResourceManager.GetString("SetupWizardForm_InitializeComponent_DatabasePathTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для начала необходимо настроить соединение с сервером данных. Заполните все обязательные поля и перейдите на следущий шаг..
        /// </summary>
        internal static string SetupWizardForm_InitializeComponent_DataserverConnectionSettings {
            get {
                return ResourceManager.GetString("SetupWizardForm_InitializeComponent_DataserverConnectionSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтобы сохранить сконфигурированные настройки и закрыть мастер настройки подключения - нажмите на кнопку &quot;Далее&quot; и затем &quot;Готово&quot;..
        /// </summary>
        internal static string SetupWizardForm_InitializeComponent_FinishConfiguration {
            get {
                return ResourceManager.GetString("SetupWizardForm_InitializeComponent_FinishConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки подключения к серверу.
        /// </summary>
        internal static string SetupWizardForm_InitializeComponent_ServerConnectionSettingsTitle {
            get {
                return ResourceManager.GetString("SetupWizardForm_InitializeComponent_ServerConnectionSettingsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Менеджер подключений .
        /// </summary>
        internal static string SetupWizardForm_InitializeComponent_WelcomeTitle {
            get {
                return ResourceManager.GetString("SetupWizardForm_InitializeComponent_WelcomeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно создать файл базы данных. Сообщение: {0}.
        /// </summary>
        internal static string SetupWizardForm_NewDatabaseButtonClick_CanNotCreate {
            get {
                return ResourceManager.GetString("SetupWizardForm_NewDatabaseButtonClick_CanNotCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового файла базы данных....
        /// </summary>
        internal static string SetupWizardForm_NewDatabaseButtonClick_CreateNewDb {
            get {
                return ResourceManager.GetString("SetupWizardForm_NewDatabaseButtonClick_CreateNewDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно создать файл базы данных. Сообщение: {0}.
        /// </summary>
        internal static string SetupWizardForm_NewDatabaseButtonClick_DbCreatingError {
            get {
                return ResourceManager.GetString("SetupWizardForm_NewDatabaseButtonClick_DbCreatingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключение установлено успешно..
        /// </summary>
        internal static string SetupWizardForm_TestConnectionButtonClick_ConnSuccess {
            get {
                return ResourceManager.GetString("SetupWizardForm_TestConnectionButtonClick_ConnSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не могу установить подключение. Сообщение {0}..
        /// </summary>
        internal static string SetupWizardForm_TestConnectionButtonClick_NoConn {
            get {
                return ResourceManager.GetString("SetupWizardForm_TestConnectionButtonClick_NoConn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задан путь к базе данных..
        /// </summary>
        internal static string SetupWizardForm_TestConnectionButtonClick_SetPath {
            get {
                return ResourceManager.GetString("SetupWizardForm_TestConnectionButtonClick_SetPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестовое подключение....
        /// </summary>
        internal static string SetupWizardForm_TestConnectionButtonClick_TestConn {
            get {
                return ResourceManager.GetString("SetupWizardForm_TestConnectionButtonClick_TestConn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работа мастера настройки завершена.
        /// </summary>
        internal static string SetupWizardForm_WizardFormLoad_FinishedWork {
            get {
                return ResourceManager.GetString("SetupWizardForm_WizardFormLoad_FinishedWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мастер настройки поможет Вам в подключении к базе данных.
        ///\nПроверьте данные и нажмите на кнопку &quot;Далее&quot;.
        /// </summary>
        internal static string SetupWizardForm_WizardFormLoad_WillHelp {
            get {
                return ResourceManager.GetString("SetupWizardForm_WizardFormLoad_WillHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работа мастера настройки начата.
        /// </summary>
        internal static string SetupWizardForm_WizardFormLoad_WizardBegin {
            get {
                return ResourceManager.GetString("SetupWizardForm_WizardFormLoad_WizardBegin", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap showAllUnloading {
            get {
                object obj = ResourceManager.GetObject("showAllUnloading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ShowFuelStation {
            get {
                object obj = ResourceManager.GetObject("ShowFuelStation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap showOnMap {
            get {
                object obj = ResourceManager.GetObject("showOnMap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SMS_Message_16x16 {
            get {
                object obj = ResourceManager.GetObject("SMS_Message_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SMS_Message_24x24 {
            get {
                object obj = ResourceManager.GetObject("SMS_Message_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SMS_Message_28x28 {
            get {
                object obj = ResourceManager.GetObject("SMS_Message_28x28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap sms_send_16x16_32 {
            get {
                object obj = ResourceManager.GetObject("sms_send_16x16_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трансляция СМС.
        /// </summary>
        internal static string SmsTranslator_AddSmsTranslation_SmsTrans {
            get {
                return ResourceManager.GetString("SmsTranslator_AddSmsTranslation_SmsTrans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транслируемые сообщения.
        /// </summary>
        internal static string SmsTranslator_AddSmsTranslation_SmsTransMsg {
            get {
                return ResourceManager.GetString("SmsTranslator_AddSmsTranslation_SmsTransMsg", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap sound_message_24 {
            get {
                object obj = ResourceManager.GetObject("sound_message_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на некорректное значение.
        /// </summary>
        internal static string SpeedReportView_InvalidValue {
            get {
                return ResourceManager.GetString("SpeedReportView_InvalidValue", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap StageControl {
            get {
                object obj = ResourceManager.GetObject("StageControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дублируемая форма зоны.
        /// </summary>
        internal static string StageControlForm_DoubleValidateError {
            get {
                return ResourceManager.GetString("StageControlForm_DoubleValidateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string StageControlForm_Error {
            get {
                return ResourceManager.GetString("StageControlForm_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        internal static string StageControlForm_message {
            get {
                return ResourceManager.GetString("StageControlForm_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение отправлено успешно..
        /// </summary>
        internal static string StageControlForm_Sended {
            get {
                return ResourceManager.GetString("StageControlForm_Sended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение не было отправлено. Проверьте доступ в Интернет ({0})..
        /// </summary>
        internal static string StageControlForm_SendFault {
            get {
                return ResourceManager.GetString("StageControlForm_SendFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение не было отправлено!.
        /// </summary>
        internal static string StageControlForm_SendFaultText {
            get {
                return ResourceManager.GetString("StageControlForm_SendFaultText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установлен в {0}.
        /// </summary>
        internal static string StageControlForm_SetTo {
            get {
                return ResourceManager.GetString("StageControlForm_SetTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Событие по маршруту для объекта .
        /// </summary>
        internal static string StageControlForm_TestMessage {
            get {
                return ResourceManager.GetString("StageControlForm_TestMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объекта  находится из заданного маршрута.
        /// </summary>
        internal static string StageControlForm_TestText {
            get {
                return ResourceManager.GetString("StageControlForm_TestText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на на.
        /// </summary>
        internal static string StageControlForm_To {
            get {
                return ResourceManager.GetString("StageControlForm_To", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap start_forward {
            get {
                object obj = ResourceManager.GetObject("start_forward", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap start_replication {
            get {
                object obj = ResourceManager.GetObject("start_replication", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap stop_replication {
            get {
                object obj = ResourceManager.GetObject("stop_replication", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap stopplace_16x16 {
            get {
                object obj = ResourceManager.GetObject("stopplace_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 1.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain1 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 10.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain10 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 11.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain11 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 12.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain12 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 13.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain13 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 14.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain14 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 15.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain15 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 16.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain16 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 2.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain2 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 3.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain3 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 4.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain4 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 5.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain5 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 6.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain6 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 7.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain7 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 8.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain8 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аналоговый датчик 9.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Ain9 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Ain9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание события.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Comment {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата/время.
        /// </summary>
        internal static string TableSettings_DefaultColumns_DateTime {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Местоположение.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Place {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Place", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уровень сигнал от вышек сотовой связи.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Power {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Power", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на обороты двигателя.
        /// </summary>
        internal static string TableSettings_DefaultColumns_RevolutionSensor {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_RevolutionSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество спутников, использованное в вычислении позиции.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Satellites {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Satellites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 1.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor0 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 2.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor1 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 11.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor10 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 12.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor11 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 13.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor12 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 14.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor13 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 15.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor14 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 16.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor15 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 3.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor2 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 4.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor3 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 5.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor4 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 6.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor5 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 7.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor6 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 8.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor7 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 9.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor8 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Discrete input 10.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Sensor9 {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Sensor9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Speed {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер состояния (например при чтении iButton).
        /// </summary>
        internal static string TableSettings_DefaultColumns_StateNo {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_StateNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ID терминала устройства слежения.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Terminal {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Terminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление.
        /// </summary>
        internal static string TableSettings_DefaultColumns_Top {
            get {
                return ResourceManager.GetString("TableSettings_DefaultColumns_Top", resourceCulture);
            }
        }
        
        internal static string TheRuleIsInactive {
            get {
                return ResourceManager.GetString("TheRuleIsInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Январь.
        /// </summary>
        internal static string TimeTableForm_MonthName_Jan {
            get {
                return ResourceManager.GetString("TimeTableForm_MonthName_Jan", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TimeWizard {
            get {
                object obj = ResourceManager.GetObject("TimeWizard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap truck6_16x16 {
            get {
                object obj = ResourceManager.GetObject("truck6_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap up {
            get {
                object obj = ResourceManager.GetObject("up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap update_check {
            get {
                object obj = ResourceManager.GetObject("update_check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap update_checked {
            get {
                object obj = ResourceManager.GetObject("update_checked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap update_download {
            get {
                object obj = ResourceManager.GetObject("update_download", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap update_error {
            get {
                object obj = ResourceManager.GetObject("update_error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap update_info {
            get {
                object obj = ResourceManager.GetObject("update_info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap upload_16x16 {
            get {
                object obj = ResourceManager.GetObject("upload_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap upload_all_16x16 {
            get {
                object obj = ResourceManager.GetObject("upload_all_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap users_16x16 {
            get {
                object obj = ResourceManager.GetObject("users_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap users_48 {
            get {
                object obj = ResourceManager.GetObject("users_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление нового email адреса.
        /// </summary>
        internal static string VehicleClientEditForm_AddEmail {
            get {
                return ResourceManager.GetString("VehicleClientEditForm_AddEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registered email адреса клиентов.
        /// </summary>
        internal static string VehicleClientEditForm_ClientEmail {
            get {
                return ResourceManager.GetString("VehicleClientEditForm_ClientEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование email адреса клиентов.
        /// </summary>
        internal static string VehicleClientEditForm_EditEmail {
            get {
                return ResourceManager.GetString("VehicleClientEditForm_EditEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа терминалов содержит пустые значения.
        /// </summary>
        internal static string VehicleParkStateReport_NoTerminals {
            get {
                return ResourceManager.GetString("VehicleParkStateReport_NoTerminals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя установить две одинаковые зоны..
        /// </summary>
        internal static string VoyagesReportView_DuplicatedZones {
            get {
                return ResourceManager.GetString("VoyagesReportView_DuplicatedZones", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap web_down {
            get {
                object obj = ResourceManager.GetObject("web_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap web_down1 {
            get {
                object obj = ResourceManager.GetObject("web_down1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap web_up {
            get {
                object obj = ResourceManager.GetObject("web_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap web_up1 {
            get {
                object obj = ResourceManager.GetObject("web_up1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap window_maximize {
            get {
                object obj = ResourceManager.GetObject("window_maximize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap window_minimize {
            get {
                object obj = ResourceManager.GetObject("window_minimize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Wish {
            get {
                return ResourceManager.GetString("Wish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения АЦП.
        /// </summary>
        internal static string WpfCalibrationForm_btnBuild_Click_ADC {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_btnBuild_Click_ADC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на калиброванные.
        /// </summary>
        internal static string WpfCalibrationForm_btnBuild_Click_Calibrated {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_btnBuild_Click_Calibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата/время.
        /// </summary>
        internal static string WpfCalibrationForm_btnBuild_Click_Datetime {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_btnBuild_Click_Datetime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество топлива.
        /// </summary>
        internal static string WpfCalibrationForm_btnBuild_Click_Fuel {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_btnBuild_Click_Fuel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных.
        /// </summary>
        internal static string WpfCalibrationForm_btnBuild_Click_NoData {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_btnBuild_Click_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на За указанный период нет данных.
        /// </summary>
        internal static string WpfCalibrationForm_btnBuild_Click_NoDataMsg {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_btnBuild_Click_NoDataMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка таблицы с сервера.
        /// </summary>
        internal static string WpfCalibrationForm_LoadCalibrationTableFromServer {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_LoadCalibrationTableFromServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки таблицы калибровки с серера.
        ///{1}
        ///{2}.
        /// </summary>
        internal static string WpfCalibrationForm_LoadCalibrationTableFromServerError {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_LoadCalibrationTableFromServerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таблица калибровки загружена с сервера.
        /// </summary>
        internal static string WpfCalibrationForm_LoadCalibrationTableFromServerSuccess {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_LoadCalibrationTableFromServerSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет таблицы калибровки, необходимой для данной машины. .
        /// </summary>
        internal static string WpfCalibrationForm_NoCalibrationTableMessage {
            get {
                return ResourceManager.GetString("WpfCalibrationForm_NoCalibrationTableMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Плеер.
        /// </summary>
        internal static string WpfRoutePlayer_Player {
            get {
                return ResourceManager.GetString("WpfRoutePlayer_Player", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Слишком много данных как такого не может быть... проверьте  время.
        /// </summary>
        internal static string WpfRoutePlayer_TooMuchData {
            get {
                return ResourceManager.GetString("WpfRoutePlayer_TooMuchData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На одной оси.
        /// </summary>
        internal static string WpfRoutePlayerForm_AllChartsOnSameAxis {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_AllChartsOnSameAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить.
        /// </summary>
        internal static string WpfRoutePlayerForm_ApplyCalibration {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_ApplyCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтвердите***.
        /// </summary>
        internal static string WpfRoutePlayerForm_CalibratonCancel {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_CalibratonCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не шагать стоянки.
        /// </summary>
        internal static string WpfRoutePlayerForm_Don_tPlayStops {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_Don_tPlayStops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на К концу.
        /// </summary>
        internal static string WpfRoutePlayerForm_GoToEnd {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_GoToEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на К началу.
        /// </summary>
        internal static string WpfRoutePlayerForm_GoToStart {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_GoToStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Холостой ход.
        /// </summary>
        internal static string WpfRoutePlayerForm_IdleChart {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_IdleChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нормализовать графики.
        /// </summary>
        internal static string WpfRoutePlayerForm_NormalizeCharts {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_NormalizeCharts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Только скорость.
        /// </summary>
        internal static string WpfRoutePlayerForm_OnlySpeedChart {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_OnlySpeedChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пауза.
        /// </summary>
        internal static string WpfRoutePlayerForm_Pause {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_Pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пуск.
        /// </summary>
        internal static string WpfRoutePlayerForm_Play {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_Play", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на играть остановки.
        /// </summary>
        internal static string WpfRoutePlayerForm_PlayStops {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_PlayStops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выйти.
        /// </summary>
        internal static string WpfRoutePlayerForm_ShowAll {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_ShowAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Основной график.
        /// </summary>
        internal static string WpfRoutePlayerForm_ShowChartsSeparaetly {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_ShowChartsSeparaetly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать все.
        /// </summary>
        internal static string WpfRoutePlayerForm_ShowSensorCharts {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_ShowSensorCharts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        internal static string WpfRoutePlayerForm_SpeedChart {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_SpeedChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стоп.
        /// </summary>
        internal static string WpfRoutePlayerForm_Stop {
            get {
                return ResourceManager.GetString("WpfRoutePlayerForm_Stop", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap yellow_message_add_24 {
            get {
                object obj = ResourceManager.GetObject("yellow_message_add_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yellow_message_del_24 {
            get {
                object obj = ResourceManager.GetObject("yellow_message_del_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yellow_message_edit_24 {
            get {
                object obj = ResourceManager.GetObject("yellow_message_edit_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string YouHavetogiveGasSensorName {
            get {
                return ResourceManager.GetString("YouHavetogiveGasSensorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поставки.
        /// </summary>
        internal static string ZoneCargoType_Ballast {
            get {
                return ResourceManager.GetString("ZoneCargoType_Ballast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Погрузка.
        /// </summary>
        internal static string ZoneCargoType_Capping {
            get {
                return ResourceManager.GetString("ZoneCargoType_Capping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отгрузка.
        /// </summary>
        internal static string ZoneCargoType_Ore {
            get {
                return ResourceManager.GetString("ZoneCargoType_Ore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Неопределено].
        /// </summary>
        internal static string ZoneCargoType_Undefined {
            get {
                return ResourceManager.GetString("ZoneCargoType_Undefined", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap zonecatalogue {
            get {
                object obj = ResourceManager.GetObject("zonecatalogue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на резервный.
        /// </summary>
        internal static string ZoneControlAnalyzer_ReserveSensorEvent {
            get {
                return ResourceManager.GetString("ZoneControlAnalyzer_ReserveSensorEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мониторинг зон.
        /// </summary>
        internal static string ZoneMonitor_ShowContent_ZonesMonitoring {
            get {
                return ResourceManager.GetString("ZoneMonitor_ShowContent_ZonesMonitoring", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ZoneMonitor24x24 {
            get {
                object obj = ResourceManager.GetObject("ZoneMonitor24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoneNotification_24 {
            get {
                object obj = ResourceManager.GetObject("ZoneNotification_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Динамические зоны.
        /// </summary>
        internal static string Zones_DynamicZoneGroup {
            get {
                return ResourceManager.GetString("Zones_DynamicZoneGroup", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ZonesFromRoute3_24x24 {
            get {
                object obj = ResourceManager.GetObject("ZonesFromRoute3_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояни на текущий момент..
        /// </summary>
        internal static string ZonesReportView_ActualTimeToolTip {
            get {
                return ResourceManager.GetString("ZonesReportView_ActualTimeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Динамическая зона.
        /// </summary>
        internal static string ZonesReportView_DynamicZone {
            get {
                return ResourceManager.GetString("ZonesReportView_DynamicZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интервал нахождения.
        /// </summary>
        internal static string ZonesReportView_MinTimeInZone {
            get {
                return ResourceManager.GetString("ZonesReportView_MinTimeInZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зона не задана..
        /// </summary>
        internal static string ZonesReportView_NoZones {
            get {
                return ResourceManager.GetString("ZonesReportView_NoZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транспортное средство в дальнем рейсе.
        /// </summary>
        internal static string ZonesReportView_VehicleIsZone {
            get {
                return ResourceManager.GetString("ZonesReportView_VehicleIsZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа.
        /// </summary>
        internal static string ZonesReportView_ZoneGroup {
            get {
                return ResourceManager.GetString("ZonesReportView_ZoneGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зона.
        /// </summary>
        internal static string ZonesReportView_ZoneName {
            get {
                return ResourceManager.GetString("ZonesReportView_ZoneName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зона выгрузки.
        /// </summary>
        internal static string ZoneType_Loading {
            get {
                return ResourceManager.GetString("ZoneType_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зона выгр./загр..
        /// </summary>
        internal static string ZoneType_LoadingAndUnloading {
            get {
                return ResourceManager.GetString("ZoneType_LoadingAndUnloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зона загрузки.
        /// </summary>
        internal static string ZoneType_Unloading {
            get {
                return ResourceManager.GetString("ZoneType_Unloading", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap zoom_in {
            get {
                object obj = ResourceManager.GetObject("zoom_in", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zoom_out {
            get {
                object obj = ResourceManager.GetObject("zoom_out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap issue {
            get {
                object obj = ResourceManager.GetObject("issue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap green {
            get {
                object obj = ResourceManager.GetObject("green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap orange {
            get {
                object obj = ResourceManager.GetObject("orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap red {
            get {
                object obj = ResourceManager.GetObject("red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap violet {
            get {
                object obj = ResourceManager.GetObject("violet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bricks {
            get {
                object obj = ResourceManager.GetObject("bricks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bricks_north {
            get {
                object obj = ResourceManager.GetObject("bricks_north", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap greenLamp {
            get {
                object obj = ResourceManager.GetObject("greenLamp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap orangeLamp {
            get {
                object obj = ResourceManager.GetObject("orangeLamp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap redLamp {
            get {
                object obj = ResourceManager.GetObject("redLamp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap lampWhite {
            get {
                object obj = ResourceManager.GetObject("lampWhite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap greenPoligon {
            get {
                object obj = ResourceManager.GetObject("greenPoligon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap redPoligon {
            get {
                object obj = ResourceManager.GetObject("redPoligon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap whitePoligon {
            get {
                object obj = ResourceManager.GetObject("whitePoligon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_control {
            get {
                object obj = ResourceManager.GetObject("car_control", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_online {
            get {
                object obj = ResourceManager.GetObject("car_online", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transport_route {
            get {
                object obj = ResourceManager.GetObject("transport_route", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
