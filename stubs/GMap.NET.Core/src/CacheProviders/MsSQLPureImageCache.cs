// Stand-in for GMap.NET (GMap.NET.Core): the tile cache kept in an MS SQL Server database. Initialize opens the
// database to check it can be had; as this stand-in fetches no tiles, none is ever stored there.
using System.Data.SqlClient;

namespace GMap.NET.CacheProviders
{
    public class MsSQLPureImageCache : PureImageCache
    {
        public string ConnectionString { get; set; }

        public bool Initialize()
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
            }
            return true;
        }
    }
}
