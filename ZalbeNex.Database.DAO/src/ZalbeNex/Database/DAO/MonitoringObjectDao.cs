/*
 * Pairs one Vehicle with one Terminal as a plain holder with no logic.
 */
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Database.DAO
{
    public class MonitoringObjectDao
    {
        public Vehicle Vehicle { get; set; }
        public Terminal Terminal { get; set; }
    }
}
