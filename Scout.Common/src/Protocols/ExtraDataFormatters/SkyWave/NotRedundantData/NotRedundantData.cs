/*
 * Two int-backed enums number protocol items: DataType maps data kinds to fixed codes, Transport
 * numbers delivery channels starting at None = 0.
 */
using Scout.Common.Protocols.ExtraDataFormatters;

namespace Scout.Common.Protocols.ExtraDataFormatters.SkyWave.NotRedundantData
{
    public enum DataType: int
    {
        /// <summary>
        /// Codes run consecutively from 25 to 37, and Off sits apart at 65535; casting any other
        /// int still yields a DataType without error.
        /// </summary>
        MessageDescriptor = 25,
        Navigation = 26,
        GpsCourse = 27,
        GpsSpeed = 28,
        GpsStatus = 29,
        TachoSignal = 30,
        ClocksAtMoving = 31,
        ClocksAtStanding = 32,
        StandingTime = 33,
        MessageDelivery = 34,
        ControlWord = 35,
        Transport = 36,
        IsReturn = 37,
        Off = 65535
    };

    public enum Transport: int
    {
        None = 0,
        LocalGprs = 1,
        VersaAny = 2,
        VersaSat = 3,
        VersaGprs = 4,
        ConecteGprs = 5
    }
}
