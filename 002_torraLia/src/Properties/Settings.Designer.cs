namespace torraLia.Properties
{

    /// <summary>
    /// Mga setting para sa aming aplikasyon.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/talleRelSMSGateway/SMSGateway.asmx")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string torraLia_talleRelSMSGateway_SMSGateway
        {
            get
            {
                return ((string)(this["torraLia_talleRelSMSGateway_SMSGateway"]));
            }
        }
    }
}
