/*
 * Wraps an ORG record for display. It forwards the record's fields and adds a selection flag and a
 * settable link to its map object. The owning BaseObject selects and deselects it, and signed
 * state is passed on to the map object.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using MapData.Objects;


namespace View.Objects
{
   public class Org
    {
        private ORG _backOrg;

        public Org(ORG org)
        {
            _backOrg = org;
            IsSelected = false;
        }

        public string Description { get { return _backOrg.Description; } }
        public string Email { get { return _backOrg.Email; } }
        public string Fax { get { return _backOrg.Fax; } }
        public bool IsSelected { get; private set; }

        public void Select()
        { 
            IsSelected=true;
        }
        public void Deselect()
        {
            IsSelected=false;
        }

        /// <summary>
        /// The constructor does not set this; SetSigned and SetUnsigned need it assigned first.
        /// </summary>
        public BaseObject MapObject { get; set; }

        public string Name { get { return _backOrg.Name; } }

        public string Office { get { return _backOrg.Office; } }

        public int OrgId { get { return _backOrg.OrgId; } }

        public string Phone { get { return _backOrg.Phone; } }

        /// <summary>
        /// Returns a new read-only wrapper on each call over the backing list, so changes to that
        /// list show through it.
        /// </summary>
        public ReadOnlyCollection<int> SubrubricsId { get { return new ReadOnlyCollection<int>(_backOrg.SubrubricsId); } }

        public string Transport { get { return _backOrg.Transport; } }

        public string WebPage { get { return _backOrg.WebPage; } }

        public string WorkTime { get { return _backOrg.WorkTime; } }

        public void SetSigned()
        {
            MapObject.SetSigned();
        }
        public void SetUnsigned()
        {
            MapObject.SetUnsigned();
        }
    }
}
