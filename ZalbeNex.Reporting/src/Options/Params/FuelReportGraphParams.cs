/*
 * Three flags selecting what a fuel report graph draws; all default to false.
 */
namespace ZalbeNex.Reporting.Options.Params
{
    public class FuelReportGraphParams
    {
        public bool DrawTime { get; set; }

        public bool DrawStage { get; set; }

        public bool DrawSpeed { get; set; }   
    }
}
