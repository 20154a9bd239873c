using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Ingit.GWX5
{
    /// <summary>
    /// Result codes of the version 5 engine; values must match the engine's numbering.
    /// </summary>
    [TypeLibType((short)0)]
    public enum GWX_Errors
    {
        /// <summary>
        /// Ошибок не обнаружено
        /// </summary>
        GWX_Ok = 0,

        /// <summary>
        /// Карта уже загружена
        /// </summary>
        GWX_AlreadyLoaded = 1,

        /// <summary>
        /// Файл карты не найден
        /// </summary>
        GWX_MapFileMissing = 2,

        /// <summary>
        /// Неверный формат данных карты
        /// </summary>
        GWX_InvalidMapFile = 3,

        /// <summary>
        /// Неизвестный формат карты
        /// </summary>
        GWX_UnknownFormat = 4,

        /// <summary>
        /// Возникла внутренняя ошибка в системе
        /// </summary>
        GWX_SystemError = 5,

        /// <summary>
        /// Не найден кодификатор, необходимый для загрузки карты
        /// IDS_CODIFIER_MISSING        "Не найден кодификатор"
        /// </summary>
        GWX_CodifierMissing = 6,

        /// <summary>
        /// Не найдена lookup таблица (*.LUT), необходимая для загрузки карты
        /// IDS_LOOKUP_MISSING          "Не найдена lookup таблица"
        /// </summary>
        GWX_LookupMissing = 7,

        /// <summary>
        /// Не установлен драйвер Hasp
        /// </summary>
        GWX_HaspNotInstalled = 8,

        /// <summary>
        /// Дискета или ключ с лицензией не обнаружены
        /// </summary>
        GWX_HaspNotFound = 9,

        /// <summary>
        /// Лицензия для данной карты отсутствует
        /// </summary>
        GWX_LicenceMissing = 10,

        /// <summary>
        /// Карта не загружена
        /// </summary>
        GWX_MapNotLoaded = 11,

        /// <summary>
        /// Неверное значение аргумента
        /// </summary>
        GWX_BadLoadCmd = 12,

        /// <summary>
        /// Неправильный стиль
        /// </summary>
        GWX_BadStyle = 13,
        /// <summary>
        /// Выделенный объект не является объектом таблицы
        /// </summary>
        GWX_NotTableObject = 14,
        /// <summary>
        /// Таблица не загружена для работы
        /// </summary>
        GWX_TableNotLoaded = 15,
        /// <summary>
        /// Объекты, удовлетворяющие критерии отбора, не найдены
        /// </summary>
        GWX_ObjectsNotFound = 16,
        /// <summary>
        /// Не найдена Базовая карта
        /// </summary>
        GWX_BaseNotLoaded = 17,
    }
}
