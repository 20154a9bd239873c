/*
 * Builds planned zone visits from a table. Each row is one voyage, and column i holds a TimeSpan
 * plan time for zone i. Each non-null cell becomes a ZoneFormular dated on curDate, with input and
 * output times set to DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalbeNex.Data.MapZones;

namespace ZalbeNex.Data.Helpers
{
    public class RouteControlHelper
    {
        public static List<ZoneFormular> FillPlanFormulars(MapZoneCollection zones, DataTable issueTable, DateTime curDate)
        {
            var retVal = new List<ZoneFormular>();
            // When there are more zones than columns, an empty list is returned. Columns beyond
            // zones.Count are never read.
            if (zones.Count <= issueTable.Columns.Count)
            {
                int voyageNumber = 0;
                DataTableReader reader = issueTable.CreateDataReader();
                while (reader.Read())
                {
                    for (int i = 0; i < zones.Count; i++)
                    {
                        if (!reader.IsDBNull(i))
                        {
                            // The cell must hold a TimeSpan, or the cast throws
                            // InvalidCastException.
                            var planDimeSpan = (TimeSpan)reader.GetValue(i);
                            var formula = new ZoneFormular
                                              {
                                                  Zone = zones[i],
                                                  PlanDateTime = curDate.Date.Add(planDimeSpan),
                                                  InputDateTime = DateTime.MinValue,
                                                  OutputDateTime = DateTime.MinValue,
                                                  VoyageNumber = voyageNumber
                                              };
                            retVal.Add(formula);
                        }
                    }
                    // The voyage number is the row index and advances even for rows whose cells
                    // are all null. For example, cells in the third row get voyage 2.
                    voyageNumber++;
                }
            }

            return retVal;
        }
    }
}
