using System;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.ViewModel
{
    /// <summary>
    /// Edits a nested pattern of a parametric transparent pattern: its name, text and tag.
    /// </summary>
    public class NestedPatternViewModel : CheckingViewModel
    {
        private readonly NestedPattern _model;
        private String _name;
        private String _patternText;
        private String _tagName;

        public NestedPatternViewModel(NestedPattern model)
        {
            _model = model;
            _name = model.Name;
            _patternText = model.PatternText;
            _tagName = model.TagName;
        }

        public String Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
                Check(NotEmpty(value));
            }
        }

        public String PatternText
        {
            get { return _patternText; }
            set
            {
                _patternText = value;
                OnPropertyChanged("PatternText");
            }
        }

        public String TagName
        {
            get { return _tagName; }
            set
            {
                _tagName = value;
                OnPropertyChanged("TagName");
            }
        }

        /// <summary>
        /// Writes the values into the nested pattern; a pattern without a name is refused
        /// (UserInputException) and left as it was.
        /// </summary>
        public void ToModel()
        {
            Check(NotEmpty(Name));
            _model.Name = Name;
            _model.PatternText = PatternText;
            _model.TagName = TagName;
        }
    }
}
