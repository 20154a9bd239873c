using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// Sequential ANSI layout in which List is embedded by value, not by pointer. Its bytes follow
    /// Scale directly, so the outer Length must count the whole nested APPENDPLANELIST as well. The
    /// nested List carries its own Length field, which is set separately.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CREATEPLANE
    {
        /// <summary>
        ///Размер структуры.
        /// </summary>
        public int Length;
        /// <summary>
        ///<para>[Optional]</para> Имя карты создаваемой по растрам из списка.
        /// Значение по умолчанию "LIST" , если не указано sMapName.
        /// <para>[Опционально]</para>
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string MapName;

        /// <summary>
        ///Масштаб.
        /// </summary>
        public int Scale;

        /// <summary>
        ///Список растров.
        /// </summary>
        public APPENDPLANELIST List;
    }

}
