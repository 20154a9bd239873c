using System.Xml.Serialization;

namespace ZalbeNex.Database
{
    /// <summary>
    /// Whether the built-in local server or an external one is used. In the settings' XML it is named
    /// apart from the replication server's ServerType.
    /// </summary>
    [XmlType("DatabaseServerType")]
    public enum ServerType
    {
        Local,      //Используется встроенный локальный сервер
        Remote,     //Внешний сервер
        // the names the settings (Config) give them: the embedded server, and a server reached over TCP/IP
        Embedded = Local,
        TcpIp = Remote,
        MultiThread = Remote
    }
}
