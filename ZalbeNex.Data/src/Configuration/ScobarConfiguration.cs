/*
 * Two enums, each numbered from zero: the season, summer or winter, and four server types.
 */
using System.Xml.Serialization;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Data.Configuration
{
    public enum SeasoneTime
    {
        Summer = 0,
        Winter
    }

    public enum ServerType
    {
        Scout3 = 0,
        Scout3Extended,
        Scout4,
        Scout3ExtendedSkywave
    }
}
