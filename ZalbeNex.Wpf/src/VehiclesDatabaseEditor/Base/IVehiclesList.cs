/*
 * Declares a vehicle list with a settable current id, sorting and a change event.
 */
namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.Base
{
    using System;

    public interface IVehiclesList
    {
        int CurrentId { get; set; }

        void Sort(bool ascending);

        event EventHandler CurrentIndexChanged;
    }
}
