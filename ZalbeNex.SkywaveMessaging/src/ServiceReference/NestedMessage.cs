/*
 * Wraps a NestedPattern with editable Text; Name is read from the pattern, and IsFilled reports
 * whether Text holds any non-whitespace character.
 */
namespace ZalbeNex.SkywaveMessaging.ServiceReference {
    public class NestedMessage {
        readonly NestedPattern _nestedPattern;
        public NestedPattern NestedPattern {
            get { return _nestedPattern; }
        }

        public NestedMessage(NestedPattern nestedPattern) {
            _nestedPattern = nestedPattern;
        }

        public string Name {
            get { return NestedPattern.Name; }
        }

        public string Text { get; set; }

        /// <summary>
        /// Null, empty and whitespace-only Text all count as unfilled.
        /// </summary>
        public bool IsFilled {
            get { return !string.IsNullOrWhiteSpace(Text); }
        }
    }
}
