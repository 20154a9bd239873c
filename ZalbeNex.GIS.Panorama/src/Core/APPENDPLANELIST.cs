using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// Sequential ANSI layout so the native engine reads these fields in declared order with
    /// single-byte strings. ByValTStr fields are fixed inline buffers, so a longer string is cut to
    /// fit, and the struct has a fixed size. Length should hold that size, from Marshal.SizeOf,
    /// before the struct is passed. The eight doubles give the four sheet corners in raster pixels,
    /// in the order south-west, north-west, north-east, south-east.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct APPENDPLANELIST
    {
        /// <summary>
        ///Размер структуры.
        /// </summary>
        public int Length;
        /// <summary>
        ///<para>[Optional]</para> Номенклатура карты. В формате кода НГКЛ.
        /// <para>[Опционально]</para>
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Nomenclature;

        /// <summary>
        ///<para>[Optional]</para> Название карты .
        /// <para>[Опционально]</para>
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
    }

}
