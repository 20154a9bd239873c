using System;
using System.ComponentModel;

namespace Scout.SystemTables.BusinessObjects
{
    /// <summary>
    /// Base of every object kept in the system tables: the repositories find rows by UniqueId, take
    /// the row's numeric key through GetId/SetId, and delete by setting IsDeleted.
    /// </summary>
    [Serializable]
    public abstract class BusinessObject : INotifyPropertyChanged
    {
        #region Properties

        public Guid UniqueId { get; set; }

        public virtual bool IsDeleted { get; set; }

        #endregion

        #region Methods

        public abstract long GetId();

        public abstract void SetId(long id);

        #endregion

        #region INotifyPropertyChanged

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
