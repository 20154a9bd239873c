/*
 * Numbers the commands a server can send. Values 0 through 10 run consecutively, and the two
 * position requests sit apart at 200 and 201.
 */
namespace Scout.Common.Enums
{
    /// <summary>
    /// Команда сервера
    /// </summary>
    public enum ServerCommand
    {
        Ok = 0,
        Disconnect = 1,
        Replication = 2,
        Online = 3,
        Mobile = 4,
        GetImage = 5,
        LongReplication = 6,
        OnLine30 = 7,
        LongReplication30 = 8,
        OnLine301 = 9,
        LongReplication301 = 10,
        PositionRequest = 200,
        PositionRequestExt = 201
    }
}
