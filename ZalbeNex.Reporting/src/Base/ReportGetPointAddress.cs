/*
 * Delegate shape for turning coordinates into an address, with an option to search zones.
 */
using System;
namespace ZalbeNex.Reporting.Base
{
    public delegate String ReportGetPointAddressDelegate(double lat, double lon, bool searchInZones);
}
