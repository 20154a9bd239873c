namespace ZalbeNex.UI.Properties
{
    /// <summary>
    /// Texts of the library's own controls.
    /// </summary>
    public static class Resources
    {
        public const string Back = "< Назад";
        public const string Next = "Далее >";
        public const string Finish = "Готово";
        public const string Cancel = "Отмена";
    }
}
