/*
 * Pairs a numeric Id with a move icon name and a stop icon name, both empty strings until set.
 */
namespace ZalbeNex.Data.Vehicles
{
    public class VehicleIcon
    {
        public VehicleIcon()
        {
            MoveIconName = "";
            StopIconName = "";
        }

        public int Id
        {
            get;
            set;
        }
        public string MoveIconName
        {
            get;
            set;
        }
        public string StopIconName
        {
            get;
            set;
        }
    }
}
