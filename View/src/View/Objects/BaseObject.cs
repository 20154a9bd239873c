/*
 * Abstract base for a displayed map object. It groups the object's drawable data objects by start
 * level, forwards address and contact properties to the model object each subclass supplies
 * through AObj, and keeps the organisations attached to the object by id. Enumerating it yields
 * each start level with its data objects. Highlighting and selection go through the shared
 * ObjectStateManager from the ObjectHelper: selecting sets every object to normal and then
 * registers this one as the single highlighted object. Highlight changes make each data object
 * refresh its selection look.
 */
using Data;
using MapData.Objects;
using MapDataDescription.Types;
using MyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZalbeNex.GIS.Interface;
using View.DataManagement;
using View.DataObjects;
using View.Intersection;
using View.PlaneSystem;

namespace View.Objects
{
    public abstract class BaseObject
        : IEnumerable<KeyValuePair<int, List<BaseDataObject>>>, IHighlightable
    {
        private ObjectHelper _mapObjectHelper;
        /// <summary>
        /// Maps each start level to the data objects that begin at that level; subclasses fill it
        /// through addData.
        /// </summary>
        private Dictionary<int, List<BaseDataObject>> _dataObjectCollection = new Dictionary<int, List<BaseDataObject>>();
        /// <summary>
        /// Stays null until the first AddOrg, so every reader checks for null.
        /// </summary>
        private Dictionary<int, Org> _orgsById;


        public BaseObject(
            ObjectHelper mapObjectHelper)
        {
            _mapObjectHelper = mapObjectHelper;
            IsHighlighted = false;
        }

        /// <summary>
        /// Appends to the list for startLevel and creates that list on first use; a data object
        /// added twice appears twice.
        /// </summary>
        protected void addData(int startLevel, BaseDataObject data)
        {
            List<BaseDataObject> existTypes;
            if (!_dataObjectCollection.TryGetValue(startLevel, out existTypes))
            {
                existTypes = new List<BaseDataObject>();
                _dataObjectCollection.Add(startLevel, existTypes);
            }
            existTypes.Add(data);
        }

        public Borders Borders { get { return AObj.Borders; } }

        public virtual void CloseToolTip()
        {
        }

        public int CityIdx { get { return AObj.CityIdx; } }

        public string Email { get { return AObj.Email; } }

        public int EndLevel { get { return AObj.EndLevel; } }

        public string Fax { get { return AObj.Fax; } }

        public string HouseNumber { get { return AObj.HouseNumber; } }

        public IntersectableCollection IntersectCollection { get { return _mapObjectHelper.IntersectCollection; } }

        public bool IsHighlighted { get; private set; }

        public string Label { get { return AObj.Label; } }
        public int Map_Id
        {
            get
            {
                return AObj.Object_Id;
            }
        }
        /// <summary>
        /// Returns a new dictionary on each call, so callers cannot add or remove orgs through it,
        /// though the Org objects inside are shared. Null when no org was ever added.
        /// </summary>
        public Dictionary<int, Org> OrgsById_Copy
        {
            get
            {
                return _orgsById == null ? null :
                    new Dictionary<int, Org>(_orgsById);
            }
        }

        public void AddOrg(Org org)
        {
            if (_orgsById == null)
            {
                _orgsById = new Dictionary<int, Org>();
            }
            // Dictionary.Add throws ArgumentException if an org with the same OrgId was already
            // added.
            _orgsById.Add(org.OrgId, org);
        }

        public string Phone { get { return AObj.Phone; } }

        public IPlane Plane { get { return _mapObjectHelper.Plane; } }

        private void deselectAllOrgs()
        {
            if (_orgsById != null)
            {
                foreach (Org org in _orgsById.Values)
                {
                    org.Deselect();
                }
            }
        }
        /// <summary>
        /// Returns the first selected org in dictionary order, or null when none is selected or
        /// there are no orgs.
        /// </summary>
        public Org SelectedOrg
        {
            get
            {
                if (_orgsById != null)
                {
                    foreach (Org org in _orgsById.Values)
                    {
                        if (org.IsSelected)
                        {
                            return org;
                        }
                    }
                }
                return null;
            }
        }
        protected ObjectStateManager StateManager { get { return _mapObjectHelper.ObjectStateManager; } }

        public string StreetDescr { get { return AObj.StreetDesc; } }

        public string Text { get { return AObj.Text; } }

        public int Type { get { return AObj.Type; } }

        protected abstract AObject AObj { get; }
        public abstract ObjectDesc ObjectDesc { get; }

        public string WebPage { get { return AObj.WebPage; } }

        #region IEnumerable<KeyValuePair<int,List<BaseDataObject>>> Members

        public IEnumerator<KeyValuePair<int, List<BaseDataObject>>> GetEnumerator()
        {
            return _dataObjectCollection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Each data object is told to refresh even if the object was already highlighted, whereas
        /// SetNormal does nothing when the state does not change.
        /// </summary>
        public void SetHighlight()
        {
            if (!IsHighlighted)
            {
                IsHighlighted = true;
            }

            foreach (List<BaseDataObject> types in _dataObjectCollection.Values)
            {
                foreach (BaseDataObject type in types)
                {
                    type.UpdateSelection();
                }
            }
        }

        public void SetNormal()
        {
            if (IsHighlighted)
            {
                IsHighlighted = false;

                foreach (List<BaseDataObject> types in _dataObjectCollection.Values)
                {
                    foreach (BaseDataObject type in types)
                    {
                        type.UpdateSelection();
                    }
                }
            }
        }

        /// <summary>
        /// Order: orgs are cleared first, then every object is set normal, then this object alone
        /// is highlighted.
        /// </summary>
        public virtual void SetSelected()
        {
            deselectAllOrgs();
            StateManager.SetNormalAllObjects();
            StateManager.AddSingleHighlighted(this);
        }

        /// <summary>
        /// Like SetSelected() but also marks org as the selected organisation before the state
        /// manager resets the other objects.
        /// </summary>
        public virtual void SetSelected(Org org)
        {
            deselectAllOrgs();
            selectOrg(org);
            StateManager.SetNormalAllObjects();
            StateManager.AddSingleHighlighted(this);
        }

        /// <summary>
        /// The org must have been added with AddOrg first. An unknown OrgId throws AssertException,
        /// and with no orgs at all _orgsById is null and the call throws NullReferenceException.
        /// </summary>
        private void selectOrg(Org org)
        {
            if (!_orgsById.ContainsKey(org.OrgId))
            {
                throw new AssertException("OrgId = " + org.OrgId + " is not found to be selected.");
            }
            // Selects the stored instance for that id, which may be a different object from the
            // org passed in.
            _orgsById[org.OrgId].Select();
        }
        /// <summary>
        /// SetSigned, SetUnsigned and ShowToolTip do nothing here; subclasses may override them.
        /// </summary>
        public virtual void SetSigned()
        {
        }
        public virtual void SetUnsigned()
        {
        }
        public virtual void ShowToolTip(Node tooltipPosition)
        {
            // Nop
        }
    }
}
