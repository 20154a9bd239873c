using System;
using System.Windows.Input;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    /// <summary>
    /// A tab of the editor (a group's list, a vehicle, the terminal change, the objects from the server): it asks to be
    /// closed through its CloseCommand, and the editor removes it.
    /// </summary>
    public abstract class WorkspaceViewModel : ViewModelBase
    {
        private RelayCommand _closeCommand;

        protected WorkspaceViewModel()
        {
            Identity = new ModelIdentity();
        }

        public event EventHandler RequestClose;

        public ModelIdentity Identity { get; private set; }

        public ICommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(param => OnRequestClose())); }
        }

        private void OnRequestClose()
        {
            var handler = RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
