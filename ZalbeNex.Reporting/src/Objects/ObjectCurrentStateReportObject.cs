
/*
 * Data for the current-state report: groups of ObjectState rows, each row holding one object's
 * last known values, mostly as display strings plus flags, along with the report date and a column
 * set.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data;

using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Objects
{
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    class ObjectCurrentStateReportObject : ReportBaseObject
    {
        public ObjectCurrentStateReportObject()
        {
            ObjectGroups = new List<ObjectGroupFormular>();
            // A new column set is built for each report object, so whatever that constructor does
            // runs here as well.
            ReportColumns = new ObjectCurrentStateReportColumns();
        }

        public ObjectCurrentStateReportColumns ReportColumns { get; set; }

        public DateTime CurrentDate { get; set; }

        public List<ObjectGroupFormular> ObjectGroups { get; set; }
    }

    public class ObjectGroupFormular : ISerializable
    {
        public ObjectGroupFormular()
        {
            // ReportData starts empty; GroupName stays null until set.
            ReportData = new List<ObjectState>();
        }

        public List<ObjectState> ReportData { get; set; }

        public string GroupName { get; set; }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the type is recorded and no property values are added, so ReportData and
            // GroupName are not written through this path.
            info.SetType(typeof(ObjectGroupFormular));
        }

        #endregion
    }

    public class ObjectState
    {
        public string Name { get; set; }

        public string TerminalNumber { get; set; }

        public string LastPointTime { get; set; }

        public string Speed { get; set; }

        public string FirstTankFuelLevel { get; set; }

        public string SecondTankFuelLevel { get; set; }
    
        public bool IsEngineEnable { get; set; }

        public bool IsMotorSensorAbsent { get; set; }
        
        public bool IsMainPower { get; set; }
        
        public string Address { get; set; }

        public string GroupName { get; set; }

        public bool IsNewData { get; set; }

        public bool IslessHour { get; set; }

        public bool IsMoreHour { get; set; }

        public bool IsEmptyRow { get; set; }
    }
}
