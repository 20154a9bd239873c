using System.Drawing;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data
{
    /// <summary>
    /// Draws the vehicles' current positions on the map.
    /// </summary>
    public interface IVehiclesRenderer
    {
        /// <summary>
        /// The vehicle at its terminal's last point, marked when it is the selected one.
        /// </summary>
        void DrawCurrentPosition(Graphics g, Vehicle vehicle, bool isCurrent);
    }
}
