using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// Sequential ANSI layout with fixed inline string buffers. The field order and sizes must stay
    /// exactly as declared, or every field after a change is read at the wrong offset. Length
    /// should hold Marshal.SizeOf of this struct. The first block repeats the APPENDPLANELIST
    /// fields in the same order. After it come geodetic corner coordinates in the same corner
    /// order, south-west, north-west, north-east, south-east.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct LISTREGISTER
    {
        /// <summary>
        ///Размер структуры.
        /// </summary>
        public int Length;

        /// <summary>
        ///Номенклатура карты.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Nomenclature;

        /// <summary>
        ///Название карты .
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string ListName;

        /// <summary>
        ///Имя растрового файла.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileName;

        /// <summary>
        ///Координата X юго-западной точки углов в пикселах на
        ///плоскости растра.
        /// </summary>
        public double XSouthWest;

        /// <summary>
        ///Координата Y юго-западной точки углов в пикселах на
        ///плоскости растра.
        /// </summary>
        public double YSouthWest;

        /// <summary>
        ///Координата X северо-западной точки углов в пикселах на
        ///плоскости растра.
        /// </summary>
        public double XNorthWest;

        /// <summary>
        ///Координата Y северо-западной точки углов в пикселах на
        ///плоскости растра.
        /// </summary>
        public double YNorthWest;

        /// <summary>
        ///Координата X северо-восточной точки углов в пикселах на 
        ///плоскости растра.
        /// </summary>
        public double XNorthEast;

        /// <summary>
        ///Координата Y северо-восточной точки углов в пикселах на 
        ///плоскости растра.
        /// </summary>
        public double YNorthEast;

        /// <summary>
        ///Координата X юго-восточной точки углов в пикселах на 
        ///плоскости растра.
        /// </summary>
        public double XSouthEast;

        /// <summary>
        ///Координата Y юго-восточной точки углов в пикселах на 
        ///плоскости растра.
        /// </summary>
        public double YSouthEast;

        /// <summary>
        ///Геодезическая долгота юго-западной точки.
        /// </summary>
        public double BSouthWestCoordinate;

        /// <summary>
        ///Геодезическая широта юго-западной точки.
        /// </summary>
        public double LSouthWestCoordinate;

        /// <summary>
        ///Геодезическая долгота  северо-западной точки.
        /// </summary>
        public double BNorthWestCoordinate;

        /// <summary>
        ///Геодезическая широта    северо-западной точки.
        /// </summary>
        public double LNorthWestCoordinate;

        /// <summary>
        ///Геодезическая долгота  северо-восточной точки.
        /// </summary>
        public double BNorthEastCoordinate;

        /// <summary>
        ///Геодезическая широта северо-восточной точки.
        /// </summary>
        public double LNorthEastCoordinate;

        /// <summary>
        ///Геодезическая долгота  юго-восточной точки.
        /// </summary>
        public double BSouthEastCoordinate;

        /// <summary>
        ///Геодезическая широта юго-восточной точки.
        /// </summary>
        public double LSouthEastCoordinate;

        /// <summary>
        ///Вариант нижнего материала.
        /// </summary>
        public int MaterialKind;

        /// <summary>
        ///Вариант верхнего материала.
        /// </summary>
        public int MaterialType;

        /// <summary>
        ///Высота основного слоя рельефа.
        /// </summary>
        public int ReliefHeight;

        /// <summary>
        ///Дата создания растра.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string Date;

        /// <summary>
        ///Магнитное склонение.
        /// </summary>
        public double MagneticAngle;

        /// <summary>
        ///Год магнитного склонения.
        /// </summary>
        public double YearMagneticAngle;

        /// <summary>
        ///Сближение меридианов.
        /// </summary>
        public double MeridianAngle;

        /// <summary>
        ///Дата привязки растра.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string DateAngle;

        /// <summary>
        /// The Reserv fields keep the struct at its full expected size. Removing them, or changing
        /// any of their types, shifts the total size and the value set in Length.
        /// </summary>
        public int Reserv1;

        public int Reserv2;

        public int Reserv3;

        public double Reserv4;

        public double Reserv5;
    }

}
