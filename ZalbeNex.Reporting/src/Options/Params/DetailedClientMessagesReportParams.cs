/*
 * Holds the inputs of a detailed client messages report. Only IncludeRoutePicture, UseZones and
 * Zones lack XmlIgnore, so those are the values XML serialization stores. The vehicle, period,
 * columns, messages, start task and user id are supplied at run time.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class DetailedClientMessagesReportParams
    {
        /// <summary>
        /// Creates the columns, zone collection and message list up front, so none of them is null
        /// on a fresh object, even though the columns and messages are never read back from XML.
        /// </summary>
        public DetailedClientMessagesReportParams()
        {
            ReportColumns = new DetailedClientMessagesReportColumns();
            Zones = new MapZoneCollection();
            DeviceMessages = new List<MessageViewInfoWhithTask>();
        }
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }
        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }
        [XmlIgnore]
        public DateTime EndDateTime { get; set; }
        public bool IncludeRoutePicture { get; set; }

        [XmlIgnore]
        public DetailedClientMessagesReportColumns ReportColumns { get; set; }

        public bool UseZones { get; set; }
        public MapZoneCollection Zones { get; set; } 

        [XmlIgnore]
        public List<MessageViewInfoWhithTask> DeviceMessages { get; set; }
        
        [XmlIgnore]
        public TaskViewInfo  StartTask { get; set; }

        [XmlIgnore]
        public int UserId { get; set; }
    }
}
