/*
 * Holds the settings of one event rule as plain stored columns and layers typed views over them
 * for editing. Flags are kept as Int16 values and exposed through Boolean ...Param properties.
 * Durations and times of day are kept as Int64 tick counts and shown as DateTime values on today's
 * date. The rule type and zone action region are kept as Int32 and shown as the EventRuleTypeCode
 * and ZoneActionRegionCode enums. The days of week share one Int16 bitmask that GetDay, SetDay and
 * ResetDay read and change, and the seven day properties call them.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class GeoZoneEventRuleParam : ICloneable
    {
        public Int32 Id { get; set; }
        /// <summary>
        /// Back reference to the owning rule; Clone copies this reference, so a copy and its
        /// original point to the same GeoZoneEventRule.
        /// </summary>
        public GeoZoneEventRule GeoZoneEventRule { get; set; }
        public Int16 SatellitesQuantity { get; set; }
        /// <summary>
        /// Stored flag, written as 1 or 0 by its Boolean wrapper; IsFillingParam, like every Int16
        /// flag wrapper here, reads any positive value as true, so a negative stored value reads as
        /// false.
        /// </summary>
        public Int16 IsFilling { get; set; }
        public Boolean IsFillingParam
        {
            get { return IsFilling > 0; }
            set { IsFilling = value ? (Int16)1 : (Int16)0; }
        }
        public Int16 IsDraining { get; set; }
        public Boolean IsDrainingParam
        {
            get { return IsDraining > 0; }
            set { IsDraining = value ? (Int16)1 : (Int16)0; }
        }
        public Int32 Filling { get; set; }
        public Int32 Draining { get; set; }
        public Int32 Aperture { get; set; }
        /// <summary>
        /// Length of the filling or draining window in ticks. DrainingOrFillingDurationParam shows
        /// it as a time on today's date: 54,000,000,000 ticks (90 minutes) reads as today at 01:30.
        /// Setting any DateTime keeps only its time of day, so a length of 24 hours or more cannot
        /// be written back through that property.
        /// </summary>
        public Int64 DrainingOrFillingDuration { get; set; }
        public DateTime DrainingOrFillingDurationParam
        {
            // DateTime.Now.Date is read on every get, so the date part changes from day to day and
            // only the time part carries the stored value.
            get { return DateTime.Now.Date.Add(TimeSpan.FromTicks(this.DrainingOrFillingDuration)); }
            set { this.DrainingOrFillingDuration = value.TimeOfDay.Ticks; }
        }
        /// <summary>
        /// Nullable, unlike the other numeric settings, so "not set" is kept apart from zero.
        /// </summary>
        public Int32? AnalyzeInterval { get; set; }
        public Int16 IsInput { get; set; }
        public Int16 IsOutput { get; set; }
        public Int16 IsStopInGeoZones { get; set; }
        public Int16 IsStopOutGeoZones { get; set; }
        public Int16 IsShowAlarmMessage { get; set; }
        public Int16 IsDateControl { get; set; }
        public Int16 IsTimeControl { get; set; }
        public Int16 IsDaysOfWeekControl { get; set; }
        /// <summary>
        /// Stop durations in ticks, shown through StopTimeInGeoZonesParam and
        /// StopTimeOutOfGeoZonesParam in the same today-plus-ticks way as the filling or draining
        /// duration.
        /// </summary>
        public Int64 StopTimeInGeoZones { get; set; }
        public Int64 StopTimeOutOfGeoZones { get; set; }
        /// <summary>
        /// The begin and end moments are each split into a date column and a time-of-day tick
        /// column; BeginDateTimeParam and EndDateTimeParam join and split them.
        /// </summary>
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public Int64 BeginTime { get; set; }
        public Int64 EndTime { get; set; }
        /// <summary>
        /// Флаг дней недели (7 бит)
        /// </summary>
        public Int16 DaysOfWeek { get; set; }
        public Int16 IsRepeatNotification { get; set; }
        public Int64 NotificationRepeatTime { get; set; }
        /// <summary>
        /// Raw value behind EventRuleTypeParam; the cast there does no range check, so an integer
        /// outside the defined codes comes back as an unnamed EventRuleTypeCode value.
        /// </summary>
        public Int32 EventRuleType { get; set; }
        public String SensorTypeName { get; set; }
        public Int32 DiscreteSensorIndex { get; set; }
        public Double SensorMaxValue { get; set; }
        public Double SensorMinValue { get; set; }
        public Int16 IsSensorMaxControl { get; set; }
        public Int16 IsSensorMinControl { get; set; }
        public Int16 IsActivateNotify { get; set; }
        public Int16 IsDeactivateNotify { get; set; }
        /// <summary>
        /// Raw value behind ZoneActionRegionParam, converted there by the same unchecked cast.
        /// </summary>
        public Int32 ZoneActionRegion { get; set; }
        public Object Clone()
        {
            // Shallow copy: the value columns are duplicated, while the GeoZoneEventRule reference
            // is shared with the original.
            return (MemberwiseClone());
        }
        /// <summary>
        /// Код типа правила события по геозоне
        /// </summary>
        public EventRuleTypeCode EventRuleTypeParam
        {
            get { return (EventRuleTypeCode)this.EventRuleType; }
            set { this.EventRuleType = (Int32)value; }
        }
        /// <summary>
        /// Код параметра действия по геозоне для события
        /// </summary>
        public ZoneActionRegionCode ZoneActionRegionParam
        {
            get { return (ZoneActionRegionCode)(this.ZoneActionRegion); }
            set { this.ZoneActionRegion = (Int32)value; }
        }
        public Boolean IsActivateNotifyParam
        {
            get { return IsActivateNotify > 0; }
            set { IsActivateNotify = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsDeactivateNotifyParam
        {
            get { return IsDeactivateNotify > 0; }
            set { IsDeactivateNotify = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsSensorMaxControlParam
        {
            get { return IsSensorMaxControl > 0; }
            set { IsSensorMaxControl = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsSensorMinControlParam
        {
            get { return IsSensorMinControl > 0; }
            set { IsSensorMinControl = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsInputParam
        {
            get { return IsInput > 0; }
            set { IsInput = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsOutputParam
        {
            get { return IsOutput > 0; }
            set { IsOutput = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsStopInGeoZonesParam
        {
            get { return IsStopInGeoZones > 0; }
            set { IsStopInGeoZones = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsStopOutGeoZonesParam
        {
            get { return IsStopOutGeoZones > 0; }
            set { IsStopOutGeoZones = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsShowAlarmMessageParam
        {
            get { return IsShowAlarmMessage > 0; }
            set { IsShowAlarmMessage = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsDateControlParam
        {
            get { return IsDateControl > 0; }
            set { IsDateControl = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsTimeControlParam
        {
            get { return IsTimeControl > 0; }
            set { IsTimeControl = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsDaysOfWeekControlParam
        {
            get { return IsDaysOfWeekControl > 0; }
            set { IsDaysOfWeekControl = value ? (Int16)1 : (Int16)0; }
        }
        public Boolean IsRepeatNotificationParam
        {
            get { return IsRepeatNotification > 0; }
            set { IsRepeatNotification = value ? (Int16)1 : (Int16)0; }
        }
        public DateTime NotificationRepeatTimeParam
        {
            get { return DateTime.Now.Date.Add(TimeSpan.FromTicks(this.NotificationRepeatTime)); }
            set { this.NotificationRepeatTime = value.TimeOfDay.Ticks; }
        }
        public DateTime StopTimeInGeoZonesParam
        {
            get { return (DateTime.Now.Date.Add(TimeSpan.FromTicks(this.StopTimeInGeoZones))); }
            set { this.StopTimeInGeoZones = value.TimeOfDay.Ticks; }
        }
        public DateTime StopTimeOutOfGeoZonesParam
        {
            get { return (DateTime.Now.Date.Add(TimeSpan.FromTicks(this.StopTimeOutOfGeoZones))); }
            set { this.StopTimeOutOfGeoZones = value.TimeOfDay.Ticks; }
        }
        public DateTime BeginDateTimeParam
        {
            // Example: a value at 08:15 on some day is split into that day's midnight in BeginDate
            // and 297,000,000,000 ticks in BeginTime; the getter adds the two back together,
            // giving the same moment.
            get { return (this.BeginDate.Add(TimeSpan.FromTicks(this.BeginTime))); }
            set
            {
                this.BeginDate = value.Date;
                this.BeginTime = value.TimeOfDay.Ticks;
            }
        }
        public DateTime EndDateTimeParam
        {
            get { return (this.EndDate.Add(TimeSpan.FromTicks(this.EndTime))); }
            set
            {
                this.EndDate = value.Date;
                this.EndTime = value.TimeOfDay.Ticks;
            }
        }
        /// <summary>
        /// Получить значение флага конкретного дня недели
        /// </summary>
        /// <param name="day">День недели</param>
        /// <returns>Флаг дня недели</returns>
        public Boolean GetDay(DayOfWeek day)
        {
            // Bit n of DaysOfWeek stands for the DayOfWeek with value n, with Sunday as 0 and
            // Saturday as 6. With Monday and Friday set, the mask is 2 + 32 = 34, and
            // GetDay(DayOfWeek.Friday) tests 34 & 32.
            return ((this.DaysOfWeek & (1 << (Int32)day)) > 0);
        }
        /// <summary>
        /// Установить конкретный день недели
        /// </summary>
        /// <param name="day">День недели</param>
        public void SetDay(DayOfWeek day)
        {
            // OR sets the day's bit and leaves the others; setting a day that is already set
            // changes nothing.
            this.DaysOfWeek |= (Int16)(1 << (Int16)day);
        }
        /// <summary>
        /// Снять конкретный день недели
        /// </summary>
        /// <param name="day">День недели</param>
        public void ResetDay(DayOfWeek day)
        {
            // AND with the complement clears only this day's bit; clearing a day that is not set
            // changes nothing.
            this.DaysOfWeek = (Int16)(this.DaysOfWeek & (~(1 << (Int16)day)));
        }
        public Boolean IsMonday
        {
            get { return this.GetDay(DayOfWeek.Monday); }
            set
            {
                // Each day property maps true to SetDay and false to ResetDay, so assigning one
                // day never touches the other six bits.
                if (value)
                    this.SetDay(DayOfWeek.Monday);
                else
                    this.ResetDay(DayOfWeek.Monday);
            }
        }
        public Boolean IsTuesday
        {
            get { return this.GetDay(DayOfWeek.Tuesday); }
            set
            {
                if (value)
                    this.SetDay(DayOfWeek.Tuesday);
                else
                    this.ResetDay(DayOfWeek.Tuesday);
            }
        }
        public Boolean IsWednesday
        {
            get { return this.GetDay(DayOfWeek.Wednesday); }
            set
            {
                if (value)
                    this.SetDay(DayOfWeek.Wednesday);
                else
                    this.ResetDay(DayOfWeek.Wednesday);
            }
        }
        public Boolean IsThursday
        {
            get { return this.GetDay(DayOfWeek.Thursday); }
            set
            {
                if (value)
                    this.SetDay(DayOfWeek.Thursday);
                else
                    this.ResetDay(DayOfWeek.Thursday);
            }
        }
        public Boolean IsFriday
        {
            get { return this.GetDay(DayOfWeek.Friday); }
            set
            {
                if (value)
                    this.SetDay(DayOfWeek.Friday);
                else
                    this.ResetDay(DayOfWeek.Friday);
            }
        }
        public Boolean IsSaturday
        {
            get { return this.GetDay(DayOfWeek.Saturday); }
            set
            {
                if (value)
                    this.SetDay(DayOfWeek.Saturday);
                else
                    this.ResetDay(DayOfWeek.Saturday);
            }
        }
        public Boolean IsSunday
        {
            get { return this.GetDay(DayOfWeek.Sunday); }
            set
            {
                if (value)
                    this.SetDay(DayOfWeek.Sunday);
                else
                    this.ResetDay(DayOfWeek.Sunday);
            }
        }
    }
}
