/*
 * Turns a task status into the text a binding shows, one way only. Any enum is accepted and
 * switched on by its numeric value through a byte, so an enum of another type whose number matches
 * one of these cases gets the same text. Numbers with no case keep the enum's own name, and
 * ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZalbeNex.Data.ClientMessages.Converters
{
    /// <summary>
    /// A task's status (the message service's or the view's, by its number) as the dispatcher reads it.
    /// </summary>
    [ValueConversion(typeof(TaskViewInfo.TaskStatus), typeof(string))]
    public class TaskStatusTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Boxed plain numbers are not enums, so they get an empty string as well.
            if (value == null || !(value is Enum))
                return string.Empty;
            // The value goes through its number (Convert.ToByte), so an enum value above 255
            // throws OverflowException here.
            switch ((TaskViewInfo.TaskStatus)System.Convert.ToByte(value))
            {
                case TaskViewInfo.TaskStatus.Opened:
                    return "Создана";
                case TaskViewInfo.TaskStatus.Assigned:
                    return "Назначена";
                case TaskViewInfo.TaskStatus.Started:
                    return "Выполняется";
                case TaskViewInfo.TaskStatus.Finished:
                    return "Выполнена";
                case TaskViewInfo.TaskStatus.Deleted:
                    return "Удалена";
            }
            // An enum value with no case, for example a number the service added later, is shown
            // by its name or, if it has none, its number.
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter is one way; two-way bindings must not use it.
            throw new NotSupportedException();
        }
    }
}
