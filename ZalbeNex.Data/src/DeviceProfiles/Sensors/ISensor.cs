/*
 * Minimal sensor contract: a display name, an enabled flag and an ID.
 */
namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public interface ISensor
    {
        string Name { get; set; }

        bool Enabled { get; set; }

        int ID { get; set; }
    }
}
