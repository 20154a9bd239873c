/*
 * Pairs any data object with display text, and ToString returns that text so list controls show
 * it. CheckedListItem adds a checked state, starting false, and a Disabled flag.
 */
namespace ZalbeNex.Data.Helpers
{
    public class ListItem
    {
        public object Data { get; set; }
        /// <summary>
        /// The text is fixed at construction, while Data can be replaced later.
        /// </summary>
        private readonly string _text;

        public ListItem(string setText, object setData)
        {
            _text = setText;
            Data = setData;
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public class CheckedListItem : ListItem
    {
        public bool IsChecked { get; set; }

        /// <summary>
        /// Whether the item cannot be checked.
        /// </summary>
        public bool Disabled { get; set; }

        public CheckedListItem(string setText, object setData)
            : base(setText, setData)
        {
            IsChecked = false;
        }
    }
}
