namespace MosaicDesigner.Properties
{

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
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

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastCSVdir
        {
            get
            {
                return ((string)(this["LastCSVdir"]));
            }
            set
            {
                this["LastCSVdir"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastImageDir
        {
            get
            {
                return ((string)(this["LastImageDir"]));
            }
            set
            {
                this["LastImageDir"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseBezelColorInDesignView
        {
            get
            {
                return ((bool)(this["UseBezelColorInDesignView"]));
            }
            set
            {
                this["UseBezelColorInDesignView"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HideToolbarButtonText
        {
            get
            {
                return ((bool)(this["HideToolbarButtonText"]));
            }
            set
            {
                this["HideToolbarButtonText"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OnlySnapWhenCtrlKeyDown
        {
            get
            {
                return ((bool)(this["OnlySnapWhenCtrlKeyDown"]));
            }
            set
            {
                this["OnlySnapWhenCtrlKeyDown"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public float ActiveActiveGap
        {
            get
            {
                return ((float)(this["ActiveActiveGap"]));
            }
            set
            {
                this["ActiveActiveGap"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string COMport
        {
            get
            {
                return ((string)(this["COMport"]));
            }
            set
            {
                this["COMport"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PNG")]
        public string LastMaskFormat
        {
            get
            {
                return ((string)(this["LastMaskFormat"]));
            }
            set
            {
                this["LastMaskFormat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ContentResolutionList
        {
            get
            {
                return ((string)(this["ContentResolutionList"]));
            }
            set
            {
                this["ContentResolutionList"] = value;
            }
        }
    }
}
