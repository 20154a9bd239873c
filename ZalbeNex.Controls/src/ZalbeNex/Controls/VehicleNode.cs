using Telerik.WinControls.UI;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Controls
{
    /// <summary>
    /// A vehicle's node of a vehicles' tree: the vehicle is its Tag, as VehiclesTreeView finds it.
    /// </summary>
    public class VehicleNode : RadTreeNode
    {
        public Vehicle Vehicle
        {
            get { return Tag as Vehicle; }
            set { Tag = value; }
        }
    }
}
