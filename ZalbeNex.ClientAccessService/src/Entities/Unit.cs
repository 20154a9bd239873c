using ScoutServer.Core.Entities.Entity;

namespace ScoutServer.Core.Entities.Directory
{
    /// <summary>
    /// A unit (vehicle) of the Scout 4 server's directory, as its REST service sends it: its id, its
    /// state number and the terminal it carries.
    /// </summary>
    public class Unit
    {
        public int UnitId { get; set; }

        public string StateNumber { get; set; }

        public Terminal Terminal { get; set; }
    }
}
