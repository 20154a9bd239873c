using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// Паспорт района работ: the map's coordinate system, read and written by mapCheckAndUpdate,
    /// mapRegisterFromMapType and mapCreateMapEx beside a LISTREGISTER. Sequential ANSI layout with an inline name
    /// buffer, as the native record; Length should hold Marshal.SizeOf of this struct. Angles are in radians.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct MAPREGISTEREX
    {
        /// <summary>
        ///Размер структуры.
        /// </summary>
        public int Length;

        /// <summary>
        ///Имя района.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Name;

        /// <summary>
        ///Знаменатель масштаба.
        /// </summary>
        public int Scale;

        /// <summary>
        ///Код системы координат EPSG.
        /// </summary>
        public int EPSGCode;

        /// <summary>
        ///Вид эллипсоида.
        /// </summary>
        public int EllipsoideKind;

        /// <summary>
        ///Система высот.
        /// </summary>
        public int HeightSystem;

        /// <summary>
        ///Проекция исходного материала.
        /// </summary>
        public int MaterialProjection;

        /// <summary>
        ///Система координат.
        /// </summary>
        public int CoordinateSystem;

        /// <summary>
        ///Единица измерения в плане.
        /// </summary>
        public int PlaneUnit;

        /// <summary>
        ///Единица измерения по высоте.
        /// </summary>
        public int HeightUnit;

        /// <summary>
        ///Вид рамки.
        /// </summary>
        public int FrameKind;

        /// <summary>
        ///Обобщённый тип карты.
        /// </summary>
        public int MapType;

        /// <summary>
        ///Разрешающая способность прибора.
        /// </summary>
        public int DeviceCapability;

        /// <summary>
        ///Наличие данных о проекции (0/1).
        /// </summary>
        public int DataProjection;

        /// <summary>
        ///Идентификатор района.
        /// </summary>
        public int ZoneIdent;

        /// <summary>
        ///Вид карты (многолистовая, безразмерный лист...).
        /// </summary>
        public int FlagRealPlace;

        /// <summary>
        ///Номер зоны топокарты (заполняет система).
        /// </summary>
        public int ZoneNumber;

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

        /// <summary>
        ///Смещение координат по оси Y, м.
        /// </summary>
        public double FalseEasting;

        /// <summary>
        ///Смещение координат по оси X, м.
        /// </summary>
        public double FalseNorthing;

        /// <summary>
        ///Масштабный коэффициент на осевом меридиане.
        /// </summary>
        public double ScaleFactor;

        /// <summary>
        ///Угол разворота осей местной системы.
        /// </summary>
        public double TurnAngle;

        /// <summary>
        /// The reserve keeps the struct at its full native size.
        /// </summary>
        public double Reserv1;

        public double Reserv2;

        public double Reserv3;

        public double Reserv4;
    }
}
