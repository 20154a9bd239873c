namespace ZalbeNex.Core.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The file of the current data window's vehicle groups (tabs, columns, order), in the settings' folder.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("cargroups.xml")]
        public string All {
            get {
                return ((string)(this["All"]));
            }
            set {
                this["All"] = value;
            }
        }
        
        /// <summary>
        /// The file of the SMS relay's translations, in the settings' folder.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("smstranslations.xml")]
        public string SmsTranslatorFile {
            get {
                return ((string)(this["SmsTranslatorFile"]));
            }
            set {
                this["SmsTranslatorFile"] = value;
            }
        }
        
        /// <summary>
        /// How the route of the day window drew its last route (a RouteDrawMode).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int TrackingActiveFormLastTypes {
            get {
                return ((int)(this["TrackingActiveFormLastTypes"]));
            }
            set {
                this["TrackingActiveFormLastTypes"] = value;
            }
        }
    }
}
