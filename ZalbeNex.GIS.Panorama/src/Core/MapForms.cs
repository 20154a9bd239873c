/*
 * Declares native-compatible layouts for two parameter blocks and imports entry points from the
 * gssforms library that take them. Callers create a TASKPARM, and an OBJECTFORM for
 * formSeekObject, then call Init to set their defaults. They then pass the blocks by reference
 * together with a map or object handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// C# structs default to sequential layout, so field order and field widths define the native
    /// layout; reordering fields or changing a field's type shifts every later field.
    /// </summary>
    public struct TASKPARM
    {
        public int Language;
        public int Resource;
        /// <summary>
        /// These IntPtr fields hold unmanaged string pointers, not managed strings, so CharSet.Ansi
        /// on the imports does not convert them.
        /// </summary>
        public IntPtr HelpName;
        public IntPtr IniName;
        public IntPtr PathShell;
        public IntPtr ApplicationName;
        public int Handle;

        /// <summary>
        /// A default-constructed struct has every field zeroed, so Init differs from it only in
        /// setting Language to 1.
        /// </summary>
        public void Init()
        {
            Language = 1;
            Resource = 0;
            HelpName = IntPtr.Zero;
            IniName = IntPtr.Zero;
            PathShell = IntPtr.Zero;
            ApplicationName = IntPtr.Zero;
            Handle = 0;
        }
    };

    public struct OBJECTFORM
    {
        public int Window;
        public int PositionX;
        public int PositionY;
        public int LeftTopPositionX;
        public int LeftTopPositionY;
        public int PlaceSystem;
        public int FormMode;
        public int hMap;

        /// <summary>
        /// Only PlaceSystem and FormMode end up different from a zeroed struct.
        /// </summary>
        public void Init()
        {
            Window = 0; /* Window Handle */
            PositionX = 0; /* Position Object*/
            PositionY = 0; /* Position Object*/
            LeftTopPositionX = 0; /* High-left Corner Window*/
            LeftTopPositionY = 0; /* High-left Corner Window*/
            PlaceSystem = 1; /* system coordinate */
            FormMode = 1; /* OF_Modal as the dialog box */
            hMap = 0; /* MAP handler */
        }
    };

    public class MapForms
    {
        const string sGisForms = "gssforms";

        /// <summary>
        /// Passing by ref lets the native side read and write the caller's struct and note value in
        /// place.
        /// </summary>
        [DllImport(sGisForms, CharSet = CharSet.Ansi)]
        public static extern int selSetViewStaff(int map, ref TASKPARM parm, ref int note);
        [DllImport(sGisForms, CharSet = CharSet.Ansi)]
        public static extern int selSetObjectsSearch(int map, ref TASKPARM parm, ref int note);
        [DllImport(sGisForms, CharSet = CharSet.Ansi)]
        public static extern int LoadMapListDialogEx(int map, ref TASKPARM parm);
        [DllImport(sGisForms, CharSet = CharSet.Ansi)]
        public static extern int gssLink();
        [DllImport(sGisForms, CharSet = CharSet.Ansi)]
        public static extern int formSeekObject(int hobj, int flag, int hselect,	ref OBJECTFORM objform, ref TASKPARM parm);
    }
}
