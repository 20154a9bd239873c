using System;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.RoutePlayer
{
   /// <summary>
   /// Bundles a Vehicle with a start and an end time to pass as parameters to a WPF report.
   /// </summary>
   public struct WpfReportParam
   {
      public Vehicle V { get; set; }
      public DateTime StartTime { get; set; }
      public DateTime EndTime { get; set; }
   }
}
