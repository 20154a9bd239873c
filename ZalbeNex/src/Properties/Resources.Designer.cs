#pragma warning disable 1591
namespace ZalbeNex.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                return null;
             }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return null;
            }
            set {
            }
        }
        
        internal static global::System.Drawing.Bitmap about {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_About {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_Activated {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_btnChangeLicenseType_Click_Msg {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_btnChangeLicenseType_Click_Warning {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_DemoVersionNotForSale {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_EvaluationLicense {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_Expl {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_FillModuleLicense_Activated {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_FillModuleLicense_NotActivated {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_FillModuleLicense_TempLicence {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_FillModulesLicenseList_FuelControl {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_FillModulesLicenseList_RouteControl {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_FillModulesLicenseList_StageControl {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_FullControl {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_No {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_NotActivated {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_ResetLicense {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_RouteControl {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_StageControl {
            get {
                return null;
            }
        }
        
        internal static string AboutForm_Version {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap alarm_message_24 {
            get {
                return null;
            }
        }
        
        internal static string ApplicationThreadException_FatalError {
            get {
                return null;
            }
        }
        
        internal static string ApplicationThreadException_FatalErrorTitle {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap autostop {
            get {
                return null;
            }
        }
        
        internal static string Autoupdater_Product {
            get {
                return null;
            }
        }
        
        internal static string Autoupdater_Ready {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap car_blue {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap car_green {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap car_red {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap currentDataForm1 {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap data_24x24 {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap evaluationwindowpic {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap Globe {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap key {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_ActivationFault {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_ActivationFaultTitle {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_EmailActivationText {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_ErrorMessage {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_InternetActivation_Fault {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_InternetActivation_IllegalId {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_InternetActivationText {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_LicenseForm_CloseProgram {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_LicenseForm_LicenseDuration {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_LicenseForm_LicenseExpired {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_SuccessfullMessage {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_SuccessfullMessage_Reload {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_SuccessfullMessage_Title {
            get {
                return null;
            }
        }
        
        internal static string LicenseForm_WebActivationText {
            get {
                return null;
            }
        }
        
        internal static string LoginManager_SettingsClose {
            get {
                return null;
            }
        }
        
        internal static string LoginManager_SettingsOpen {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Autoupdater_Stopped {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Autoupdater_Version {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Autoupdater_WhatNews {
            get {
                return null;
            }
        }
        
        internal static string MainForm_BtnForceReplicationClick_ForceReplication {
            get {
                return null;
            }
        }
        
        internal static string MainForm_BtnForceReplicationClick_StartReplication {
            get {
                return null;
            }
        }
        
        internal static string MainForm_BtnForceReplicationClick_StopReplication {
            get {
                return null;
            }
        }
        
        internal static string MainForm_BuildRoute_Error {
            get {
                return null;
            }
        }
        
        internal static string MainForm_BuildRoute_NoData {
            get {
                return null;
            }
        }
        
        internal static string MainForm_BuildRoute_NoDataTitile {
            get {
                return null;
            }
        }
        
        internal static string MainForm_BuildRoute_NoDataWithGps {
            get {
                return null;
            }
        }
        
        internal static string MainForm_CurrentData {
            get {
                return null;
            }
        }
        
        internal static string MainForm_ErrorTitle {
            get {
                return null;
            }
        }
        
        internal static string MainForm_GroupAll {
            get {
                return null;
            }
        }
        
        internal static string MainForm_GroupUndefined {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_CheckDatabase {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_FatalError {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_FirebirdError {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_ForceStartReplication {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_InitGdi {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_Initialization {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_LoadConfig {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_LoadCurrentData {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_LoadGroups {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_LoadSensors {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_LoadVehicles {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_LoadZones {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_StartAutoupdater {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Init_UpdateCurrentData {
            get {
                return null;
            }
        }
        
        internal static string MainForm_InitDocking {
            get {
                return null;
            }
        }
        
        internal static string MainForm_InitGis {
            get {
                return null;
            }
        }
        
        internal static string MainForm_InitGis_ActiveX {
            get {
                return null;
            }
        }
        
        internal static string MainForm_InitGis_AvtiveXError {
            get {
                return null;
            }
        }
        
        internal static string MainForm_InvalidLicense {
            get {
                return null;
            }
        }
        
        internal static string MainForm_LicenseExpired {
            get {
                return null;
            }
        }
        
        internal static string MainForm_MainFormLoad_CannotInitSkywave {
            get {
                return null;
            }
        }
        
        internal static string MainForm_MapControlMouseAction_LatLon {
            get {
                return null;
            }
        }
        
        internal static string MainForm_MapControlMouseAction_NearestAddress {
            get {
                return null;
            }
        }
        
        internal static string MainForm_MapControlSelfDraw_MapScale {
            get {
                return null;
            }
        }
        
        internal static string MainForm_PlayRoute_Close {
            get {
                return null;
            }
        }
        
        internal static string MainForm_PlayRoute_Open {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Replicator_ForceStart {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Replicator_FormatString {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Replicator_Start {
            get {
                return null;
            }
        }
        
        internal static string MainForm_Replicator_Stop {
            get {
                return null;
            }
        }
        
        internal static string MainForm_RouteWizard_CannotBuildRoute {
            get {
                return null;
            }
        }
        
        internal static string MainForm_RouteWizardClosed {
            get {
                return null;
            }
        }
        
        internal static string MainForm_SearchLastDataAddress_No {
            get {
                return null;
            }
        }
        
        internal static string MainForm_TitleDemo {
            get {
                return null;
            }
        }
        
        internal static string MainForm_TitleTestVersion {
            get {
                return null;
            }
        }
        
        internal static string MainForm_TitleVersion {
            get {
                return null;
            }
        }
        
        internal static string MainForm_TsbRouteWizardClick_RouteWizardOpen {
            get {
                return null;
            }
        }
        
        internal static string MainForm_UpdateCurrentPositionData_All {
            get {
                return null;
            }
        }
        
        internal static string MainForm_UpdateReplicatorOptions_DefaultProfile {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap message_constructor_24 {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_EmailActivationText {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_InternetActivation_Error {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_InternetActivation_WrongLicenseId {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_InternetActivationText {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_ProductNameText {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_ShowErrorMessage {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_ShowSuccessfullMessage {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_ShowSuccessfullMessage_Title {
            get {
                return null;
            }
        }
        
        internal static string ModuleLicenseForm_WebActivationText {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap Reports {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap route {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap routeEditor {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap RouteMonitor24x24 {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap routeplayer24x24_2 {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap RouteTaskMonitor {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap scout_logo {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap scout_logo_about {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap settings {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap SMS_Message_16x16 {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap SMS_Message_24x24 {
            get {
                return null;
            }
        }
        
        internal static string SplashForm_SplashFormLoad_Build {
            get {
                return null;
            }
        }
        
        internal static string SplashForm_SplashFormLoad_Version {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap StageControl {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap start_forward {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap start_replication {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap stop_replication {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap update_check {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap update_checked {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap update_download {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap update_error {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap update_info {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap window_maximize {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap ZoneMonitor24x24 {
            get {
                return null;
            }
        }
        
        internal static System.Drawing.Bitmap ZoneNotification_24 {
            get {
                return null;
            }
        }
        
        internal static string ArmaPanel {
            get {
                return null;
            }
        }
        
        internal static string BaseLic {
            get {
                return null;
            }
        }
        
        internal static string FuelModule {
            get {
                return null;
            }
        }
        
        internal static string GIS_Module {
            get {
                return null;
            }
        }
        
        internal static string MissingActivationKey {
            get {
                return null;
            }
        }
        
        internal static string NotExisting {
            get {
                return null;
            }
        }
        
        internal static string NotPurchased {
            get {
                return null;
            }
        }
        
        internal static string ReadingOwnerApi {
            get {
                return null;
            }
        }
        
        internal static string RouteModule {
            get {
                return null;
            }
        }
        
        internal static string Verified {
            get {
                return null;
            }
        }
    }
}
#pragma warning restore 1591
