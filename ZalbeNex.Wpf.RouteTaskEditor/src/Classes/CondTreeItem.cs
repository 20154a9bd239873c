using System.ComponentModel;

namespace ZalbeNex.Wpf.RouteTaskEditor.Classes
{
    /// <summary>
    /// A condition that closes a route task (all points visited, time over), checked in the task's list of
    /// closure conditions. The conditions checked are the bits of one sum, the task's CLOSURE_CONDITIONS.
    /// </summary>
    public class CondTreeItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The closure conditions, as bits of the sum (the system tables' WayBillClosureCondition has the same values)
        /// </summary>
        public enum RouteTaskConditions
        {
            AllPointsVisited = 1,
            TimeIsOver = 2
        }

        /// <summary>
        /// The sum of the conditions checked, shared by the items of the task shown
        /// </summary>
        public static int CondSum { get; set; }

        public string Name { get; set; }

        public RouteTaskConditions Value { get; set; }

        /// <summary>
        /// Whether this condition is in the sum; checking it adds it, unchecking takes it out
        /// </summary>
        public bool IsChecked
        {
            get { return (CondSum & (int)Value) != 0; }
            set
            {
                CondSum = value ? CondSum | (int)Value : CondSum & ~(int)Value;
                NotifyPropertyChanged("IsChecked");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the view of a change; a change of the sum (CondSum) changes whether the item is checked
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName == "CondSum" ? "IsChecked" : propertyName));
            }
        }
    }
}
