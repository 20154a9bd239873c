/*
 * Dialog model for moving a vehicle to a new terminal serial. It captures the vehicle's current
 * serial as OldSerial at construction. SaveCommand is enabled only for a non-empty serial the
 * editor does not already know. When run, it moves the old terminal's database file through the
 * editor's path mapping and then saves the vehicle.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using ZalbeNex.Wpf.Properties;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    public class TerminalChangingViewModel : WorkspaceViewModel, IDisposable
    {
        public static readonly DependencyProperty TerminalSerialProperty = DependencyProperty.Register("TerminalSerial",
            typeof(string), typeof(TerminalChangingViewModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to true, so the old terminal's database file is copied to the new serial unless
        /// the user clears it.
        /// </summary>
        public static readonly DependencyProperty SaveTerminalDataProeprty = DependencyProperty.Register("SaveTerminalData",
            typeof (bool),
            typeof (TerminalChangingViewModel),
            new PropertyMetadata(true));

        public static readonly DependencyProperty GosNumberProperty = DependencyProperty.Register("GosNumber",
            typeof (string),
            typeof (TerminalChangingViewModel),
            new PropertyMetadata(string.Empty));

        private RelayCommand _saveCommand;
        private readonly VehicleViewModel _vehicleVm;
        private readonly EditorViewModel _editor;
        
        public string GosNumber
        {
            get { return (string)GetValue(GosNumberProperty); }
            set { SetValue(GosNumberProperty, value); }
        }

        /// <summary>
        /// Captured once in the constructor, so later edits to TerminalSerial do not change which
        /// file counts as old.
        /// </summary>
        public string OldSerial { get; private set; }

        public string TerminalSerial
        {
            get { return (string)GetValue(TerminalSerialProperty); }
            set { SetValue(TerminalSerialProperty, value); }
        }

        public bool SaveTerminalData
        {
            get { return (bool)GetValue(SaveTerminalDataProeprty); }
            set { SetValue(SaveTerminalDataProeprty, value); }
        }

        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(param => SaveVehicle(), param => CanSaveVehicle()));
            }
        }

        public TerminalChangingViewModel(VehicleViewModel vm, EditorViewModel editor)
        {
            this._vehicleVm = vm;
            this._editor = editor;

            DisplayName = Resources.EditorTexts_terminalChangingName;

            GosNumber = _vehicleVm.GosNumber;

            OldSerial = _vehicleVm.TerminalSerial;
        }

        private void SaveVehicle()
        {
            // GetTerminalDbName maps a serial to its database file path; if no file exists there,
            // only the serial changes.
            string oldDbPath = _editor.GetTerminalDbName(OldSerial);

            if (File.Exists(oldDbPath))
            {
                FileInfo fileInfo = new FileInfo(oldDbPath);

                // The copy overwrites any file already at the new path. Copied or not, the old
                // file is deleted next, so clearing SaveTerminalData discards the old terminal's
                // data.
                if (SaveTerminalData)
                {
                    string newDbPath = _editor.GetTerminalDbName(TerminalSerial);
                    fileInfo.CopyTo(newDbPath, true);
                }

                fileInfo.Delete();
            }

            // The vehicle gets the new serial only after the file work, then the editor's current
            // vehicle is pointed at its object before saving.
            _vehicleVm.TerminalSerial = TerminalSerial;

            _editor.CurrentVehicle = _vehicleVm.Object;
            _editor.SaveVehicle(_vehicleVm);
        }

        private bool CanSaveVehicle()
        {
            // Requires a serial that the editor reports as unused and that is not empty.
            return !_editor.IsTerminalExists(TerminalSerial) && !string.IsNullOrEmpty(TerminalSerial);
        }

        public void Dispose()
        {
        }
    }
}
