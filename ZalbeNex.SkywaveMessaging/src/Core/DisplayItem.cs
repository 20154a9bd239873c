namespace ZalbeNex.SkywaveMessaging.Core
{
    /// <summary>
    /// A value of a drop-down list with the text it shows.
    /// </summary>
    public class DisplayItem<T>
    {
        public DisplayItem(string text, T value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }

        public T Value { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
