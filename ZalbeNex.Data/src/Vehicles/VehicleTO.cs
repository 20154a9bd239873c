/*
 * One milestone: a Stage that Vehicle.CheckTO compares with the vehicle's stages, with its Checked
 * flag, note and date.
 */
namespace ZalbeNex.Data.Vehicles
{
    public class VehicleTO
    {
        public bool Checked { get; set; }

        public string Note { get; set; }

        public int Stage { get; set; }

        /// <summary>
        /// The milestone's date.
        /// </summary>
        public System.DateTime Date { get; set; }
    }
}
