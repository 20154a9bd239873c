namespace ScoutServer.Core.Entities.Directory
{
    /// <summary>
    /// A unit's device profile on the Scout 4 server: the profile's XML under its id.
    /// </summary>
    public class UnitProfile
    {
        public int ProfileId { get; set; }

        public Unit Unit { get; set; }

        public string XmlString { get; set; }
    }
}
