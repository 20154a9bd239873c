using System.ComponentModel;
using System.Windows;

namespace ZalbeNex.Mvvm.Core
{
    /// <summary>
    /// Base of the WPF parts' view models: a dependency object (their properties are dependency properties) that
    /// also tells of its plain properties' changes
    /// </summary>
    public abstract class ViewModelBase : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// The name the view shows for the view model
        /// </summary>
        public virtual string DisplayName { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
