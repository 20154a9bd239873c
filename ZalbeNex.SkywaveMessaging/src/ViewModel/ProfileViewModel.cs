/*
 * Wraps a Profile for editing: the constructor copies its name, description and patterns into
 * view-model properties, edits change only those copies, and ToModel writes them back. AddPattern
 * and EditPattern keep pattern names unique, throwing UserInputException on a clash.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Scout.Common.Libraries.Utils;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.ViewModel
{
    public class ProfileViewModel : CheckingViewModel
    {
        public String Name
        {
            get { return _name; }
            set
            {
                // Check(NotEmpty(...)) runs before the value is stored, so FromModel also puts the
                // profile's stored name through this check.
                Check(NotEmpty(value));

                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public String Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public ObservableCollection<SkywavePattern> Patterns
        {
            get { return _patterns; }
        }

        private readonly Profile _profile;
        private String _name;
        private String _description;
        private ObservableCollection<SkywavePattern> _patterns = new ObservableCollection<SkywavePattern>();

        public ProfileViewModel(Profile profile)
        {
            _profile = profile;
            _patterns = new ObservableCollection<SkywavePattern>();
            FromModel();
        }

        private void FromModel()
        {
            // When the profile's data is not OK, Name and Description stay null and Patterns stays
            // empty.
            if (!_profile.IsDataOk())
                return;

            Name = _profile.Name;
            Description = _profile.Description;
            Patterns.Clear();
            foreach (var pattern in _profile.SkywavePatterns)
            {
                Patterns.Add(pattern);
            }
        }

        public void AddPattern(SkywavePattern pattern)
        {
            if (Patterns.Any(item => item.Name == pattern.Name))
                throw new UserInputException("Элемент с таким именем уже есть. Измените имя и попробуйте снова.");

            Patterns.Add(pattern);
            OnPropertyChanged("Patterns");
        }

        public void DeletePattern(SkywavePattern pattern)
        {
            Patterns.Remove(pattern);
            OnPropertyChanged("Patterns");
        }

        public void EditPattern(SkywavePattern oldPattern, SkywavePattern newPattern)
        {
            // Keeping the old name is allowed: renaming "A" to "A" passes, while renaming "A" to
            // "B" throws if "B" already exists.
            if (Patterns.Any(item => item.Name == newPattern.Name && item.Name != oldPattern.Name))
                throw new UserInputException("Элемент с таким именем уже есть. Измените имя и попробуйте снова.");

            // The existing instance is updated in place, so the collection raises no change event
            // of its own, and the explicit notification covers that.
            newPattern.CopyTo(oldPattern);
            OnPropertyChanged("Patterns");
        }

        public void ToModel()
        {
            _profile.Name = Name;
            _profile.Description = Description;
            // ToList takes a snapshot, so later pattern edits reach the profile only after another
            // ToModel call.
            _profile.SkywavePatterns = Patterns.ToList();
        }
    }
}
