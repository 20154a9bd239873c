// Stand-in for Stimulsoft Reports (Stimulsoft.Report): the engine's global options, and the enums they take.
namespace Stimulsoft.Report
{
    public enum StiExportFormat { Text }

    public static class StiOptions
    {
        public static class Dictionary
        {
            public static class BusinessObjects
            {
                /// <summary>
                /// How deep rendering follows the objects nested in the registered data.
                /// </summary>
                public static int MaxLevel { get; set; }

                public static Stimulsoft.Report.Dictionary.StiPropertiesProcessingType PropertiesProcessingType { get; set; }
            }
        }

        public static class Engine
        {
            public static Stimulsoft.Report.Components.StiTextQuality DefaultTextQualityMode { get; set; }
        }
    }
}

namespace Stimulsoft.Report.Dictionary
{
    public enum StiPropertiesProcessingType { All }
}

namespace Stimulsoft.Report.Components
{
    public enum StiTextQuality { Wysiwyg }
}
