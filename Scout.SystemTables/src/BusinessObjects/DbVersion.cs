namespace Scout.SystemTables.BusinessObjects
{
    /// <summary>
    /// The version of a system-tables file, as its DbVersion row holds it.
    /// </summary>
    public class DbVersion : BusinessObject
    {
        #region Properties

        public long Id { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }
        public int Revision { get; set; }
        public string Description { get; set; }

        #endregion

        #region Methods

        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }

        #endregion
    }
}
