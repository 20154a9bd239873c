/*
 * Names the three database engine kinds the code can work with.
 */
namespace ZalbeNex.Database
{
    public enum DatabaseType
    {
        Firebird,
        Access,
        Mssql
    }
}
