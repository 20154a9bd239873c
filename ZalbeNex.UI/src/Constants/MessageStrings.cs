namespace ZalbeNex.UI.Constants
{
    /// <summary>
    /// Texts and captions of the program's messages.
    /// </summary>
    public static class MessageStrings
    {
        public const string NoDataToShow = "Нет данных для отображения";
        public const string NoDataTemplate = "Нет данных";
        public const string Warning = "Внимание";
    }
}
