using System;
using System.Linq;
using Scout.Common.Libraries.Utils;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.ViewModel
{
    /// <summary>
    /// Fills a part of a parametric transparent message: the text starts as the one entered before, else
    /// as its nested pattern's text.
    /// </summary>
    public class NestedMessageViewModel : CheckingViewModel
    {
        private readonly NestedMessage _model;
        private String _text;

        public NestedMessageViewModel(NestedMessage model)
        {
            _model = model;
            _text = model.Text ?? model.NestedPattern.PatternText;
        }

        public String Name
        {
            get { return _model.Name; }
        }

        public String TagName
        {
            get { return _model.NestedPattern.TagName; }
        }

        public String Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// The part's text: hex digits, which the message reads in pairs as its bytes. Empty text or other
        /// characters are refused with UserInputException.
        /// </summary>
        public String GetMessage()
        {
            Check(NotEmpty(Text));
            var text = Text.Trim();
            if (!text.All(Uri.IsHexDigit))
                throw new UserInputException("В поле должны быть только шестнадцатеричные цифры (0-9, a-f).");
            return text;
        }
    }
}
