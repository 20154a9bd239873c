namespace ZalbeNex.Data
{
    /// <summary>
    /// Digital sensor count and the name of the messages file relative to the application folder.
    /// </summary>
    public static class Constants
    {
        public const int DigSensorsCount = 4;
        /// <summary>
        /// The leading backslash means it is joined onto a directory path by plain concatenation.
        /// </summary>
        public const string MessagesFilePath = "\\messages.xml";

        /// <summary>
        /// The program's name, the caption of its message boxes.
        /// </summary>
        public const string ApplicationName = "ZalbeNex";
    }
}
