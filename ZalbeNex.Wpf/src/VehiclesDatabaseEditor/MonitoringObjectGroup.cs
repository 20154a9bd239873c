/*
 * Wraps a database Group record as an observable list of monitoring objects, so a group and its
 * members can be bound and edited together. Adding an object, or passing it to the collection
 * constructor, points the object's Group back at this list. The one exception is the shared
 * all-objects group, which holds every object without becoming its group. Two lazily created
 * static groups stand for all objects (id -2) and no group (id -1). Refresh rebuilds the first
 * from a given list and drops the second so it is recreated on next use.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using System.Linq;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor
{
    public class MonitoringObjectGroup : ObservableCollection<MonitoringObject>
    {
        #region Constructors

        /// <summary>
        /// The base constructor copies the items, then the loop points each object at this group,
        /// overwriting whatever group it had before.
        /// </summary>
        public MonitoringObjectGroup(IEnumerable<MonitoringObject> collection, Group group)
            : base(collection)
        {
            _group = group;

            foreach (var monitoringObject in collection)
            {
                monitoringObject.Group = this;
            }
        }

        public MonitoringObjectGroup(Group group)
        {
            _group = group;
        }

        public MonitoringObjectGroup(int id, string groupName)
        {
            _group = new Group { Id = id, Name = groupName };
        }

        public MonitoringObjectGroup()
        {
        }


        #endregion

        public Group Group
        {
            get { return _group; }
        }

        public void Update(Group g)
        {
            if (g != null)
            {
                _group = g;
            }
        }

        public string GroupName
        {
            get { if (_group != null) return _group.Name; else return ""; }
            set { if (_group != null) _group.Name = value; }
        }

        public int GroupId
        {
            // With no Group attached this returns -1, the same id NoGroup uses, so GroupId alone
            // cannot tell the two apart.
            get { if (_group != null) return _group.Id; return -1; }
            set { if (_group != null) _group.Id = value; }
        }

        public IEnumerable<Vehicle> Vehicles
        {
            get { return this.Select(o => o.Vehicle); }
        }

        public IEnumerable<Terminal> Terminals
        {
            get { return this.Select(o => o.Terminal); }
        }
        
        /// <summary>
        /// Declared with new, so it runs only when called through a MonitoringObjectGroup
        /// reference, not through a base-class reference. Reading AllObjectsGroup here creates that
        /// group if it does not yet exist.
        /// </summary>
        public new void Add(MonitoringObject item)
        {
            if (_group != AllObjectsGroup.Group)
                item.Group = this;
            base.Add(item);
        }

        #region IVehiclesTree

        public ModelIdentity Identity { get; set; }

        public bool IsChanged { get; set; }

        #endregion

        private static readonly string NoGroupName = Properties.Resources.MonitoringObjectGroup_NoGroupName;
        private static readonly string AllObjects = Properties.Resources.MonitoringObjectGroup_AllObjects;

        Group _group;
        static MonitoringObjectGroup _allObjectsGroup,
                                     _noGroup;

        public static MonitoringObjectGroup AllObjectsGroup
        {
            get
            {
                if (_allObjectsGroup == null)
                {
                    // Id -2 marks this pseudo-group; GroupViewModel.CanChangeName refuses renaming
                    // for negative ids.
                    var g = new Group { Id = -2, Color = 0, Name = AllObjects };
                    _allObjectsGroup = new MonitoringObjectGroup(g);
                }
                return _allObjectsGroup;
            }
        }

        public static MonitoringObjectGroup NoGroup
        {
            get { return _noGroup ?? (_noGroup = new MonitoringObjectGroup(-1,NoGroupName)); }
        }

        /// <summary>
        /// _allObjectsGroup is assigned before the loop, so Add sees the new instance as the
        /// all-objects group and leaves each object's Group unchanged. Setting _noGroup to null
        /// makes the next NoGroup read build a fresh instance.
        /// </summary>
        public static void Refresh(List<MonitoringObject> objects)
        {
            var g = new Group { Id = -2, Color = 0, Name = AllObjects };
            _allObjectsGroup = new MonitoringObjectGroup(g);
            foreach (var monitoringObject in objects)
            {
                _allObjectsGroup.Add(monitoringObject);
            }
            _noGroup = null;
        }
    }
}
