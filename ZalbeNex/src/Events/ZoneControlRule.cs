/*
 * Holds the settings of one zone control rule as plain read-write properties, with no validation
 * or logic.
 */
namespace ZalbeNex.Events
{
  using System;
  using System.Collections.Generic;

  public class ZoneControlRule
  {
    private bool contIn;
    private bool contOut;
    private bool contDate;
    private bool contTime;
    private bool contWeek;
    /// <summary>
    /// Dates that are never set stay at DateTime.MinValue.
    /// </summary>
    private DateTime beginDateTime;
    private DateTime endDateTime;
    /// <summary>
    /// The list reference is stored and returned as given, so callers share it; it is null until
    /// assigned.
    /// </summary>
    private List<DayOfWeek> daysOfWeek;
    private bool showAlarmMessageInMainWindow;

    public bool In { get { return contIn; } set { contIn = value; } }
    public bool Out { get { return contOut; } set { contOut = value; } }
    public bool Date { get { return contDate; } set { contDate = value; } }
    public bool Time { get { return contTime; } set { contTime = value; } }
    public bool WeekDays { get { return contWeek; } set { contWeek = value; } }
    public DateTime BeginDateTime { get { return beginDateTime; } set { beginDateTime = value; } }
    public DateTime EndDateTime { get { return endDateTime; } set { endDateTime = value; } }
    public List<DayOfWeek> DaysOfWeek { get { return daysOfWeek; } set { daysOfWeek = value; } }
    public bool ShowAlarmMessage { get { return showAlarmMessageInMainWindow; } set { showAlarmMessageInMainWindow = value; } }
  }
}
