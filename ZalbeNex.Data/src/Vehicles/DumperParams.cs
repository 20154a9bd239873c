/*
 * Holds three double amounts named Ballast, Ore and Capping, with no behaviour.
 */
namespace ZalbeNex.Data.Vehicles
{
    public class DumperParams
    {
        public double Ballast{ get; set; }
        public double Ore { get; set; }
        public double Capping { get; set; }
    }
}
