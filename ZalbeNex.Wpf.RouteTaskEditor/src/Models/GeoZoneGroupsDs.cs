/*
 * Exposes the database manager's geo zone groups; with no manager set it returns a new empty list
 * on each read, so edits to that list are lost.
 */
using System.Collections.Generic;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace ZalbeNex.Wpf.RouteTaskEditor.Models
{
    public class GeoZoneGroupsDs : CommonDs
    {
        public static IList<GeoZoneGroup> Model
        {
            get
            {
                if (DbManager == null)
                    return new List<GeoZoneGroup>();
                return DbManager.GeoZoneGroups;
            }
        }
    }
}
