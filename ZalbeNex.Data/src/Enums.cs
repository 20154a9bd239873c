/*
 * Two enums: kinds of event point used in reports, and kinds of vehicle event, with None as zero.
 */
namespace ZalbeNex.Data
{
    public enum ReportEventPointType
    {
        DiscreteSensorEvent,
        FuelEvent,
        UnloadingConcrete,
        UnloadingTruck,
        TemperatureEvent
    };

    public enum VehicleEventType
    {
        None = 0,
        Entered,
        Leave,
        Message,
        Sensor,
        Fuel,
        Stop,
        Satellite
    }
}
