/*
 * Presents one MonitoringObjectGroup to the editor. It copies the group's name into a WPF
 * dependency property and creates a VehicleViewModel for each member that lacks one. It exposes
 * the selected vehicle by matching CurrentId. Changing GroupName after construction fires a static
 * callback. If the new name is not already taken, the callback renames the editor's current group,
 * reinserts it in the editor's Groups list and flags the data as changed. A command copies the
 * group's LastDateTime, in UTC, to every vehicle and saves each one through the editor.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using System.Linq;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    public sealed class GroupViewModel : GroupViewModelBase
    {
        #region Constructors

        /// <summary>
        /// IsInit is cleared only at the end; while it is true, IsPropertyChangedCallback ignores
        /// changes such as the GroupName assignment here.
        /// </summary>
        public GroupViewModel(MonitoringObjectGroup moGroup, EditorViewModel editor) : base(editor)
        {
            Group = moGroup.Group;
            VehiclesGroup = moGroup;
            GroupName = Group.Name;
            DisplayName = GroupName;

            // The group object receives this view model's Identity, so both carry the same
            // identity.
            moGroup.Identity = Identity;

            // One command set is shared by every vehicle view model built here; view models
            // already attached to an object are reused unchanged.
            var vehicleCommands = new VehicleCommands
                {
                    SaveCommand = SaveVehicleCommand,
                    UndoCommand = UndoVehicleCommand,
                    ViewCommand = ViewVehicleCommand
                };
            foreach (var monitoringObject in moGroup)
            {
                Vehicles.Add(monitoringObject.ViewModel ?? new VehicleViewModel(monitoringObject, vehicleCommands, editor));
            }
            IsInit = false;
        }

        #endregion

        #region Public Properties

        public MonitoringObjectGroup VehiclesGroup { get; set; }

        public Group Group { get; set; }

        public VehicleViewModel SelectedVehicle
        {
            // Returns null when no vehicle's Identity.CurrentId equals CurrentId.
            get { return Vehicles.Where(v => v.Identity.CurrentId == CurrentId).FirstOrDefault(); }
        }

        public string ApplyLastDateTimeToolTip
        {
            get { return Properties.Resources.EditorTexts_applyLastDateTimeToolTip; }
        }

        public bool CanChangeName
        {
            // False for the pseudo-groups with negative ids, all objects (-2) and no group (-1).
            get { return Group != null && (Group.Id >= 0); }
        }

        #region Dependend Property (WPF)

        public static DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(GroupViewModel), new PropertyMetadata(string.Empty, IsPropertyChangedCallback));
        public static DependencyProperty TrackColorProperty = DependencyProperty.Register("TrackColor", typeof(string), typeof(GroupViewModel), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Defaults to today's local date at midnight; ApplyLastDateTime converts it to UTC before
        /// copying it to vehicles.
        /// </summary>
        public static readonly DependencyProperty LastDateTimeProperty = DependencyProperty.Register("GroupLastDateTime", typeof(DateTime), typeof(VehicleViewModel), new PropertyMetadata(DateTime.Today, IsPropertyChangedCallback));


        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            // Sets the dependency property and also raises OnPropertyChanged for bindings that
            // listen to property-change notifications.
            set { SetValue(GroupNameProperty, value); OnPropertyChanged("GroupName"); }
        }

        public string TrackColor
        {
            get { return (string)GetValue(TrackColorProperty); }
            set { SetValue(TrackColorProperty, value); OnPropertyChanged("TrackColor"); }
        }

        private const string LastDateTimePropertyName = "GroupLastDateTime";

        public DateTime LastDateTime
        {
            get { return (DateTime)GetValue(LastDateTimeProperty); }
            set { SetValue(LastDateTimeProperty, value); }
        }

        /// <summary>
        /// Returns early when old and new values are the same object, or while IsInit is set.
        /// </summary>
        public static void IsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vehicleViewModel = (GroupViewModel)d;
            if (e.OldValue == e.NewValue || vehicleViewModel.IsInit) return;
            var propertyName = e.Property.Name;
            var value = e.NewValue as string;
            // Only a GroupName change to a name the editor does not already have is applied; a
            // duplicate name leaves the property changed but touches nothing else.
            if (propertyName == GroupNameProperty.Name && !vehicleViewModel.Editor.IsGroupExists(value))
            {
                vehicleViewModel.DisplayName = value;
                // The rename is applied to the editor's CurrentGroup, not to VehiclesGroup.
                var currentGroup = vehicleViewModel.Editor.CurrentGroup;
                var tvIndex = vehicleViewModel.Editor.Groups.IndexOf(currentGroup);
                currentGroup.GroupName = value;

                // Removing and reinserting at the same index keeps the group's position while
                // making the list report a change, so the new name is shown. CurrentGroup is then
                // assigned again.
                vehicleViewModel.Editor.Groups.RemoveAt(tvIndex);
                vehicleViewModel.Editor.Groups.Insert(tvIndex, currentGroup);
                vehicleViewModel.VehiclesGroup.IsChanged = true;
                vehicleViewModel.Editor.IsDataChanged = true;

                vehicleViewModel.Editor.CurrentGroup = currentGroup;
            }
            
        }
        #endregion

        #endregion

        #region Commands

        public ICommand ApplyLastDateTimeCommand
        {
            // Created on first read and reused afterwards.
            get { return _applyLastDateTimeCommand ?? (_applyLastDateTimeCommand = new RelayCommand(param => ApplyLastDateTime())); }
        }

        /// <summary>
        /// Each vehicle gets the same UTC value and is saved at once, one SaveVehicle call per
        /// vehicle. For example, local midnight at UTC+3 becomes 21:00 UTC on the previous day.
        /// </summary>
        private void ApplyLastDateTime()
        {
            foreach (var vehicleViewModel in Vehicles)
            {
                vehicleViewModel.LastDateTime = LastDateTime.ToUniversalTime();
                Editor.SaveVehicle(vehicleViewModel);
            }
        }

        #endregion


        #region Private Fields

        private RelayCommand _applyLastDateTimeCommand;

        #endregion
    }
}
