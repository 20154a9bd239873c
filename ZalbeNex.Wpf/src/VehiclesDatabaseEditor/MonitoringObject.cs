/*
 * Extends the database monitoring-object record with editor data: move and stop images, its owning
 * group, its view model, and a new-record flag.
 */
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor
{
    public class MonitoringObject : ZalbeNex.Database.DAO.MonitoringObjectDao
    {

        public string MoveImage { get; set; }
        public string StopImage { get; set; }

        public MonitoringObjectGroup Group { get; set; }

        public VehicleViewModel ViewModel { get; set; }

        public bool IsNew { get; set; }
    }
}
