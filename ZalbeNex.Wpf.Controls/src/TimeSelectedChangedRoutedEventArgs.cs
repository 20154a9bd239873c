/*
 * Routed event data for a time selection change, carrying the previous and the new value as
 * TimeSpan.
 */
using System;
using System.Windows;

namespace ZalbeNex.Wpf.Controls
{
    public class TimeSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public TimeSelectedChangedRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        public TimeSpan NewTime { get; set; }
          
        public TimeSpan OldTime { get; set; }
    }
}
