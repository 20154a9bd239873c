using System.Collections.Generic;
using System.Linq;
using Telerik.WinControls.UI;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Controls
{
    /// <summary>
    /// The objects that a tree's nodes carry in their tags.
    /// </summary>
    public static class RadTreeViewExtensions
    {
        /// <summary>
        /// The tags of the checked nodes that are T, in the tree's order.
        /// </summary>
        public static IEnumerable<T> GetCheckedNodes<T>(this RadTreeView tree) where T : class
        {
            return tree.CheckedNodes.Select(n => n.Tag as T).Where(t => t != null);
        }

        /// <summary>
        /// A node for each group of the vehicles, holding a node for each of its vehicles (the vehicle as
        /// the node's value), both by name.
        /// </summary>
        public static void FillVehiclesTree(this RadTreeView tree, IEnumerable<Vehicle> vehicles)
        {
            tree.BeginUpdate();
            foreach (var group in vehicles.GroupBy(v => v.GroupName).OrderBy(g => g.Key))
            {
                var groupNode = new RadTreeNode(group.Key);
                foreach (var vehicle in group.OrderBy(v => v.GosNumber))
                {
                    groupNode.Nodes.Add(new RadTreeNode(vehicle.GosNumber) { Value = vehicle, Tag = vehicle });
                }
                tree.Nodes.Add(groupNode);
            }
            tree.EndUpdate();
        }
    }
}
