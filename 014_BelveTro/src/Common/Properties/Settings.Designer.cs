namespace BelveTro.Common.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=db.example\\apps;Initial Catalog=CyraNia_TFM;Persist Security Info=True;Us" +
            "er ID=<user>;Password=<password>")]
        public string CyraNia_ConnString_Razvoj {
            get {
                return ((string)(this["CyraNia_ConnString_Razvoj"]));
            }
            set {
                this["CyraNia_ConnString_Razvoj"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=db.example\\apps;Initial Catalog=CyraNia_razvoj;Persist Security Info" +
            "=True;User ID=sa;Password=<password>")]
        public string CyraNia_razvojConnectionString {
            get {
                return ((string)(this["CyraNia_razvojConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=server.example;Initial Catalog=CyraNia_razvoj_v1.1;Persist Security Info=Tru" +
            "e;User ID=sa")]
        public string CyraNia_razvoj_v1_1ConnectionString {
            get {
                return ((string)(this["CyraNia_razvoj_v1_1ConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=db.example\\apps;Initial Catalog=CyraNia_TEST;Integrated Security=True" +
            "")]
        public string CyraNia_TESTConnectionString {
            get {
                return ((string)(this["CyraNia_TESTConnectionString"]));
            }
        }
    }
}
