using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace JalsaVan.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    [CompilerGenerated]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Provider=VFPOLEDB.1;Data Source=C:\\VisualStudioWorkspace\\JalsaVan\\JalsaVan\\P" +
            "KSReportStockist\\bin")]
        public string ConnectionStringPharma5
        {
            get
            {
                return (string)this["ConnectionStringPharma5"];
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Provider=VFPOLEDB.1;Data Source=C:\\VisualStudioWorkspace\\JalsaVan\\JalsaVan\\P" +
            "KSReportStockist\\bin\\DATA2223\\ZGM2223")]
        public string ConnectionStringData
        {
            get
            {
                return (string)this["ConnectionStringData"];
            }
        }
    }
}
