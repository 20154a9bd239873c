using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// Параметры создания пользовательской карты (mapCreateAndAppendSite). Sequential ANSI layout with an inline
    /// name buffer, as the native record; Length should hold Marshal.SizeOf of this struct. Angles are in radians.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CREATESITE
    {
        /// <summary>
        ///Размер структуры.
        /// </summary>
        public int Length;

        /// <summary>
        ///Имя района.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string MapName;

        /// <summary>
        ///Обобщённый тип карты.
        /// </summary>
        public int MapType;

        /// <summary>
        ///Проекция исходного материала.
        /// </summary>
        public int MaterialProjection;

        /// <summary>
        ///Знаменатель масштаба.
        /// </summary>
        public int Scale;

        /// <summary>
        ///Первая главная параллель.
        /// </summary>
        public double FirstMainParallel;

        /// <summary>
        ///Вторая главная параллель.
        /// </summary>
        public double SecondMainParallel;

        /// <summary>
        ///Осевой меридиан.
        /// </summary>
        public double AxisMeridian;

        /// <summary>
        ///Параллель главной точки.
        /// </summary>
        public double MainPointParallel;
    }
}
