using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// Расширенные параметры создания пользовательской карты (mapCreateSiteEx): CREATESITE with a longer name, the
    /// ellipsoid and the projection's pole. Sequential ANSI layout as the native record; Length should hold
    /// Marshal.SizeOf of this struct. Angles are in radians.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CREATESITEEX
    {
        /// <summary>
        ///Размер структуры.
        /// </summary>
        public int Length;

        /// <summary>
        ///Имя района.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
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
        ///Вид эллипсоида (1 - Красовского, 9 - WGS84...).
        /// </summary>
        public int EllipsoideKind;

        /// <summary>
        ///Знаменатель масштаба.
        /// </summary>
        public int Scale;

        /// <summary>
        ///Резерв, 0.
        /// </summary>
        public int Reserve;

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

        /// <summary>
        ///Широта полюса проекции.
        /// </summary>
        public double PoleLatitude;

        /// <summary>
        ///Долгота полюса проекции.
        /// </summary>
        public double PoleLongitude;
    }
}
