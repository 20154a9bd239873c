namespace ZalbeNex.Database
{
    /// <summary>
    /// Whether the built-in local server or an external one is used.
    /// </summary>
    public enum ServerType
    {
        Local,      //Используется встроенный локальный сервер
        Remote      //Внешний сервер
    }
}
