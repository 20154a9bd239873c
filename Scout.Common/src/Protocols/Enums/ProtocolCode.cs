/*
 * Lists the device protocol codes shared through data contracts, in two numbered ranges: 1 to 18,
 * and 200 to 252 with gaps. FormatterProvider.GetFormatter takes one of these codes but ignores
 * it, and returns a new DataFormatter for every value. The enum carries [DataContract] and each
 * member carries [EnumMember], so DataContractSerializer writes each value by its member name
 * rather than by its number.
 */
using System.Runtime.Serialization;

namespace Scout.Common.Protocols.Enums
{
    /// <summary>
    /// EnumMember makes values part of the data contract; renaming a member breaks clients.
    /// </summary>
    [DataContract]
    public enum ProtocolCode
    {
        /// <summary>
        /// ScoutMT500 takes 1, so default(ProtocolCode), which is 0, matches no member.
        /// </summary>
        [EnumMember]
        ScoutMT500 = 1,
        [EnumMember]
        ScoutMT501 = 2,
        [EnumMember]
        Voyager = 3,
        /// <summary>
        /// Unknown occupies code 4 among the real device codes.
        /// </summary>
        [EnumMember]
        Unknown = 4,
        [EnumMember]
        TeltonikaFM4XXX = 5,
        [EnumMember]
        Omega = 6,
        [EnumMember]
        Autograph = 7,
        [EnumMember]
        ScoutRx = 8,
        [EnumMember]
        Voyager2 = 9,
        [EnumMember]
        Tr102 = 10,
        [EnumMember]
        LineGuard = 11,
        [EnumMember]
        Gelix = 12,
        [EnumMember]
        IgevskTM4 = 13,
        [EnumMember]
        ScoutMT600 = 14,
        [EnumMember]
        TeltonikaGH1201 = 15,
        [EnumMember]
        NaviTechUTP4 = 16,
        [EnumMember]
        ScoutMT510 = 17,
        /// <summary>
        /// Portman closes the first range, and the next member, Fort300, starts at 200, so casting
        /// any integer from 19 to 199 gives a value with no name.
        /// </summary>
        [EnumMember]
        Portman = 18,

        //Дополнительные протоколы

        [EnumMember]
        Fort300 = 200,
        [EnumMember]
        FalcomStepp2 = 201,
        [EnumMember]
        TitanT10 = 202,
        [EnumMember]
        AutographWiFi = 203,
        [EnumMember]
        Autograph2 = 204,
        [EnumMember]
        ScoutMt600Test = 205,
        /// <summary>
        /// RoutePointHelper selects a formatter through FormatterProvider using this code, and only
        /// Signal is checked directly.
        /// </summary>
        [EnumMember]
        Galileo = 206,
        [EnumMember]
        Hiton = 207,
        /// <summary>
        /// SkyWave is 209 because 208 is unused; DataContractSerializer writes only values marked
        /// with EnumMember, so an unnamed value such as (ProtocolCode)208 cannot be serialized.
        /// </summary>
        [EnumMember]
        SkyWave = 209,
        [EnumMember]
        TeltonikaGh3000 = 210,
        [EnumMember]
        Azimut = 211,
        [EnumMember]
        Aplicom = 212,
        [EnumMember]
        Granit7 = 213,
        [EnumMember]
        ArkanMt5 = 214,
        [EnumMember]
        Tr203 = 215,
        /// <summary>
        /// Granit4 is 217, which leaves 216 unused in the same way as 208.
        /// </summary>
        [EnumMember]
        Granit4 = 217,
        [EnumMember]
        NovacomGns = 218,
        [EnumMember]
        ScoutRxExtended = 219,
        [EnumMember]
        IgevskST270 = 220,
        [EnumMember]
        Asc = 221,
        [EnumMember]
        Quectel = 222,
        [EnumMember]
        Meitrack = 223,
        [EnumMember]
        ScoutMT600Wialon = 224,
        [EnumMember]
        ScoutPing = 225,
        [EnumMember]
        M2M = 226,
        [EnumMember]
        ScoutRxExtendedv2 = 227,
        [EnumMember]
        Ruptela = 228,
        [EnumMember]
        Skipper = 229,
        [EnumMember]
        ScoutNavigator = 230,
        [EnumMember]
        ReportSystems = 231,
        [EnumMember]
        Autoscan = 232,
        /// <summary>
        /// Signal packs are parsed directly in RoutePointHelper without going through
        /// FormatterProvider.
        /// </summary>
        [EnumMember]
        Signal = 233,
        [EnumMember]
        ScoutNavigatorLite = 234,
        [EnumMember]
        STATT = 235,
        [EnumMember]
        OmnicomFas = 236,
        [EnumMember]
        Genlock31E = 237,
        [EnumMember]
        Asc6 = 238,
        [EnumMember]
        Mercury = 239,
        [EnumMember]
        Kasby = 240,
        [EnumMember]
        AvtofonM = 241,
        [EnumMember]
        TaxoRus = 242,
        [EnumMember]
        Egts = 243,
        [EnumMember]
        SpaceteamStabliner = 244,
        [EnumMember]
        ScoutMt700 = 245,
        [EnumMember]
        ScoutMt700_285 = 246,
        [EnumMember]
        Arnavi = 247,
        [EnumMember]
        EgtsGalileosky = 248,
        [EnumMember]
        Boss = 249,
        [EnumMember]
        Dnipro = 250,
        [EnumMember]
        AdaptracPro = 251,
        /// <summary>
        /// AdaptracPro2 is the highest code, 252; a member added after it needs its own
        /// [EnumMember] to be carried in the data contract.
        /// </summary>
        [EnumMember]
        AdaptracPro2 = 252


    }
}
