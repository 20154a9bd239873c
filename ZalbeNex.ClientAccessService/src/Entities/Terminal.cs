namespace ScoutServer.Core.Entities.Entity
{
    /// <summary>
    /// The terminal of a Scout 4 directory unit (the server keeps it among its entities, beside the
    /// directory).
    /// </summary>
    public class Terminal
    {
        public string SerialId { get; set; }

        public string SimNumber { get; set; }

        public int ProtocolId { get; set; }
    }
}
