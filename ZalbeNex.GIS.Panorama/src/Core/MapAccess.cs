using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// <title>Класс MapAccess</title>
    /// </summary>
    public class MapAccess
    {
        /// <summary>
        /// Every import below resolves against this name. The loader adds the .dll extension and
        /// searches the usual DLL paths the first time one of these methods is called. A missing
        /// library therefore shows up as DllNotFoundException at that call, not when the class
        /// loads. A name the library does not export fails the same way with
        /// EntryPointNotFoundException. With CharSet.Ansi, string arguments are sent as single-byte
        /// text in the system ANSI code page.
        /// </summary>
        const string GisLibrary = "gssacces"; // this functions get from gssacces.dll

        #region IMPORT

#pragma warning disable 1591
        #region MAP

        #region File functions

        /// <summary>
        /// width and height are passed by reference, so their current values go in and the results
        /// come back through the same variables.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapGetPictureSize(int hmap, ref int width, ref int height);

        /// <summary>
        /// The map handle returned here is the caller's to keep, since this class holds none. Each
        /// map opened here should be closed with mapCloseData.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapOpenData(string name, int mode); //EXEC22 MAPENTRY mapOpenData(LPCSTR name, int mode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetStructureControlFlag(int flag);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapAppendData(int hMap, string name, int mode); //EXEC22 MAPENTRY mapAppendData(int hmap, LPCSTR name, int mode)

        /// <summary>
        /// This import and the other private IntPtr imports are reached only through the net*
        /// wrappers below. Those wrappers turn the returned pointer into a managed string.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetMainName(int hMap); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetMainName(int hmap)
        
        /// <summary>
        /// The registration records are passed by reference, and the native side can write into
        /// them. The managed structures must match the native field order and sizes exactly, or the
        /// values read back will be shifted.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCheckAndUpdate(ref MAPREGISTEREX mapreg, ref LISTREGISTER listreg, int priority); //EXEC22 MAPENTRY mapCheckAndUpdate(LPMAPREGISTEREX mapreg, LPLISTREGISTER listreg, int priority)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapRegisterFromMapType(int maptype, ref MAPREGISTEREX mapreg); //EXEC22 MAPENTRY mapRegisterFromMapType(int maptype, LPMAPREGISTEREX mapreg)

        /// <summary>
        /// mapCreateMapEx takes the same two records as mapCheckAndUpdate. The same layout rule
        /// applies to them here.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateMapEx(string mapname, string rscname, ref MAPREGISTEREX mapreg, ref LISTREGISTER listreg); //EXEC22 MAPENTRY mapCreateMapEx(LPCSTR mapname, LPCSTR rscname, LPMAPREGISTEREX mapreg, LPLISTREGISTER listreg)

        /// <summary>
        /// CREATEPLANE is passed by reference, so its managed layout must match the native record.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreatePlane(string mapname, string rscname, ref CREATEPLANE listreg); //EXEC22 MAPENTRY mapCreatePlane(LPCSTR mapname, LPCSTR rscname, LPCREATEPLANE listreg)

        /// <summary>
        /// CREATESITEEX goes by reference and must match the native layout; mapCreateAndAppendSite
        /// takes the shorter CREATESITE instead.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateSiteEx(string mapname, string rscname, ref CREATESITEEX createsite); //EXEC22 MAPENTRY mapCreateSiteEx(LPCSTR mapname, LPCSTR rscname, LPCREATESITEEX createsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateAndAppendSite(int hMap, string mapname, string rscname, ref CREATESITE createsite); //EXEC22 MAPENTRY mapCreateAndAppendSite(int hmap, LPCSTR mapname, LPCSTR rscname, LPCREATESITE createsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateAndAppendTempSite(int hMap, string rscname); //EXEC22 MAPENTRY mapCreateAndAppendTempSite(int hmap, LPCSTR rscname)

        /// <summary>
        /// This closes a map handle returned by mapOpenData; the map handle should not be used
        /// after this call.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapCloseData(int hMap); //EXEC22 MAPENTRY mapCloseData(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapIsActive(int hMap); //EXEC22 MAPENTRY mapIsActive(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapAdjustData(int hMap); //EXEC22 MAPENTRY mapAdjustData(int hmap)

        #endregion File functions

        #region Distance objects functions

        /// <summary>
        /// Objects created here pair with mapFreeObject, and nothing in this class frees them.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateObject(int hMap, int sheetnumber, int kind, int text); //EXEC22 MAPENTRY mapCreateObject(int hmap, int sheetnumber, int kind, int text)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapClearObject(int hObj, int sheetnumber, int kind, int text); //EXEC22 MAPENTRY mapClearObject(int hinfo, int sheetnumber, int kind, int text)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateCopyObject(int hMap, int hObj); //EXEC22 MAPENTRY mapCreateCopyObject(int hmap, int hinfo)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapReadCopyObject(int dest, int src); //EXEC22 MAPENTRY mapReadCopyObject(int hinfo1, int hinfo2)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateCopyObjectAsNew(int hMap, int hObj); //EXEC22 MAPENTRY mapCreateCopyObjectAsNew(int hmap, int hinfo)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCopyObjectAsNew(int dest, int src); //EXEC22 MAPENTRY mapCopyObjectAsNew(int hinfo1, int hinfo2)

        /// <summary>
        /// This releases an object handle from mapCreateObject or one of the copy calls above. The
        /// handle should not be used afterwards.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapFreeObject(int hObj); //EXEC22 MAPENTRY mapFreeObject(int hinfo)

        #endregion Distance objects functions

        #region Scale functions

        /// <summary>
        /// This call and mapGetPictureWidth return whole pixel counts, while the pixel-size calls
        /// below return doubles.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetPictureHeight(int hMap); //EXEC22 MAPENTRY mapGetPictureHeight(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetPictureWidth(int hMap); //EXEC22 MAPENTRY mapGetPictureWidth(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapGetPixelWidth(int hMap); //EXEC22 MAPENTRY double mapGetPixelWidth(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapGetPixelHeight(int hMap); //EXEC22 MAPENTRY double mapGetPixelHeight(int hmap)

        #endregion Scale functions

        #region Paint functions

        /// <summary>
        /// rect goes by address, so the RECT layout must match the Win32 one: four ints in left,
        /// top, right, bottom order.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapPaint95(int hmap, int handle, int erase, ref RECT rect); //EXEC22 MAPENTRY mapPaint95(int hmap, THANDLE handle, int erase, LPRECT rect)

        /// <summary>
        /// color is a COLORREF too, laid out as 0x00BBGGRR. Its top byte is zero, so every valid
        /// color fits in a non-negative int.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapPaint95AndSelect(int hMap, int handle, int erase, ref RECT rect, int hSelect, int color); //EXEC22 MAPENTRY mapPaint95AndSelect(int hmap, THANDLE handle, int erase, LPRECT rect, int hselect, COLORREF color)

        /// <summary>
        /// point is passed by address as a DOUBLEPOINT; the native side takes LPDOUBLEPOINT.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapView(int hMap, int handle, int erase, ref DOUBLEPOINT point, int place); //EXEC22 MAPENTRY mapView(int hmap, THANDLE handle, int erase, LPDOUBLEPOINT point, int place)

        /// <summary>
        /// This is the Win32 SetViewportOrgEx. Its fourth argument is an optional pointer that
        /// receives the previous origin, and passing 0 sends a null pointer, so the old origin is
        /// not reported. A nonzero return means success.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Ansi)] //EXEC22 LIBENTRY 27180542 SetViewportOrgEx(HDC hdc, int left, int top, int zero)
        public static extern int SetViewportOrgEx(int hDC, int left, int top, int zero);

        #endregion Paint functions

        #region Zoom functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetShowScale(int hmap); //EXEC22 MAPENTRY mapGetShowScale(int hmap)

        /// <summary>
        /// scale is declared float to match the native 4-byte float. Declaring it double would
        /// change how the arguments are laid out for the call. w and h go by address because the
        /// native side takes pointers and can write back through them.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetViewScale(int hMap, ref int w, ref int h, float scale); //EXEC22 MAPENTRY mapSetViewScale(int hmap, int* w, int* h, float scale)

        /// <summary>
        /// change is a float for the same reason as in mapSetViewScale, and x and y go by address
        /// for the same reason.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapChangeViewScale(int hmap, ref int x, ref int y, float change); //EXEC22 MAPENTRY mapChangeViewScale(int hmap, int* x, int* y, float change)

        /// <summary>
        /// This takes the scale as a double and returns a rounded whole value as int.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapScaleToRoundScale(double scale); //EXEC22 MAPENTRY mapScaleToRoundScale(double scale)

        #endregion Zoom functions

        #region Attributes functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetSelectLineThick(int hmap, int thick); //EXEC22 MAPENTRY mapSetSelectLineThick(int hmap, int thick)

        /// <summary>
        /// COLORREF is laid out as 0x00BBGGRR, not the 0xAARRGGBB of Color.ToArgb. For example, red
        /// 0x12, green 0x34 and blue 0x56 is 0x00563412 here, but ToArgb gives 0xFF123456. Convert
        /// with ColorTranslator.ToWin32 rather than ToArgb.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern uint mapSetBackColor(int hmap, uint color); //EXEC22 MAPENTRY COLORREF mapSetBackColor(int hmap, COLORREF color)

        #endregion Attributes functions

        #region image functions

        /// <summary>
        /// Images created here pair with mapCloseImage; this class holds no image handles of its
        /// own.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateImageEx(int width, int height);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateImage(int handle); //EXEC22 MAPENTRY mapCreateImage(THANDLE handle)

        /// <summary>
        /// This releases an image handle from mapCreateImage or mapCreateImageEx.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapCloseImage(int handle); //EXEC22 MAPENTRY mapCloseImage(THIMAGE handle)

        /// <summary>
        /// The device context comes back as an int, the same type that SetViewportOrgEx takes for
        /// hDC.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetImageDC(int himage); //EXEC22 MAPENTRY mapGetImageDC(THIMAGE himage)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapViewImage(int himage, int hdc, ref RECT rect); //EXEC22 MAPENTRY mapViewImage(int himage, THANDLE hdc, LPRECT rect)

        /// <summary>
        /// <title>Функция mapViewImageEx</title>
        /// </summary>
        /// <param name="hwnd">Окно, в котором отображается карта</param>
        /// <param name="rect">Отображаемый квадрат на карте. В имеющейся версии ситка "квадрат" = "прямоугольник"</param>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapViewImageEx(int himage, int hwnd, ref RECT rect);

        /// <summary>
        /// <title>Функция mapViewImageEx</title>
        /// </summary>
        /// <param name="himage">Картинка, построенная на основе карты</param>
        /// <param name="hwnd">Окно, в котором отображается карта</param>
        /// <param name="rect">Отображаемый квадрат на карте. В имеющейся версии ситка "квадрат" = "прямоугольник"</param>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapViewImageEx(int himage, int hwnd, int rect); //EXEC22 MAPENTRY mapViewImageEx(int himage, THWND hwnd, int rect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapChangeImageSize(int himage); //EXEC22 MAPENTRY mapChangeImageSize(THIMAGE himage)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapScrollImage(int himage, int dx, int dy); //EXEC22 MAPENTRY mapScrollImage(THIMAGE himage, int dx, int dy)

        /// <summary>
        /// System.Drawing.Point holds two 32-bit ints in X, Y order, the same layout as a Win32
        /// POINT, so it can be passed where the native side expects LPPOINT.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapDrawImageMap(int himage, int hMap, ref RECT rect, ref System.Drawing.Point position); //EXEC22 MAPENTRY mapDrawImageMap(int himage, int hmap, LPRECT rect, LPPOINT position)

        /// <summary>
        /// This overload takes the pointer parameter as int so that 0 can be passed in place of a
        /// POINT pointer.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapDrawImageMap(int himage, int hMap, ref RECT rect, int position); //EXEC22 MAPENTRY mapDrawImageMap(int himage, int hmap, LPRECT rect, int position)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapClearImageObjects(int himage, ref RECT rect); //EXEC22 MAPENTRY mapClearImageObjects(int himage, LPRECT rect)

        /// <summary>
        /// This is the same int-for-pointer overload; passing 0 sends no rectangle address.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapClearImageObjects(int himage, int rect); //EXEC22 MAPENTRY mapClearImageObjects(int himage, int* rect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapDrawImageMapObject(int himage, int hmap, ref PAINTPARM parm, int hobj); //EXEC22 MAPENTRY mapDrawImageMapObject(int himage, int hmap, LPPAINTPARM parm, int hobj)

        /// <summary>
        /// This overload also takes the pointer as int, so 0 can be passed instead of a PAINTPARM
        /// address.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapDrawImageMapObject(int himage, int hmap, int parm, int hobj); //EXEC22 MAPENTRY mapDrawImageMapObject(int himage, int hmap, int* parm, int hobj)

        #endregion image functions

        #region BITMAP functions

        /// <summary>
        /// The bitmap comes back as IntPtr, while mapCloseBitmap and mapPaintToBitmap take it as
        /// int. It has to be converted with ToInt32 before it is passed on. Each bitmap created
        /// here pairs with a mapCloseBitmap call, because this class keeps no bitmap handles.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern IntPtr mapCreateBitmapEx(int width, int height); //EXEC22 LIBENTRY 270BE7EB mapCreateBitmapEx(int width, int height)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern IntPtr mapCloseBitmap(int bitmap); //EXEC22 LIBENTRY 270BE8C8 mapCloseBitmap(THBITMAP bitmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern IntPtr mapPaintToBitmap(int map, int bitmap, int erase, ref RECT rect); //EXEC22 LIBENTRY 270BE9A5 mapPaintToBitmap(int hmap, THBITMAP bitmap, int erase, LPRECT rect)

        #endregion BITMAP functions

        #region Scale functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetMapScale(int hmap); //EXEC22 MAPENTRY mapGetMapScale(int hmap)

        #endregion Scale functions

        #region Data functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetMapName(int hmap); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetMapName(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetListName(int hmap, int number); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetListName(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetListCount(int hmap); //EXEC22 MAPENTRY mapGetListCount(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetObjectCount(int hmap, int list); //EXEC22 MAPENTRY mapGetObjectCount(int hmap, int list)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapWhatListLayoutIs(int hmap, string listname); //EXEC22 MAPENTRY mapWhatListLayoutIs(int hmap, LPCSTR listname)

        /// <summary>
        /// frame is passed by address and receives the border, so DFrame must match the native
        /// record layout.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetTotalBorder(int hmap, ref DFrame frame, int place); //EXEC22 MAPENTRY mapGetTotalBorder(int hmap, LPDFRAME frame, int place)

        #endregion Data functions

        #region Convertation functions

        /// <summary>
        /// The native side takes both coordinates by address, so the values passed in are
        /// overwritten with the result. The same holds for the conversions below. Keep copies if
        /// the original coordinates are still needed after the call.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapGeoToPlane(int hmap, ref double Bx, ref double By); //EXEC22 MAPENTRY mapGeoToPlane(int hmap, double *Bx, double *By)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapPictureToPlane(int hmap, ref double x, ref double y); //EXEC22 MAPENTRY mapPictureToPlane(int hmap, double* x, double* y)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapPlaneToPicture(int hmap, ref double x, ref double y); //EXEC22 MAPENTRY mapPlaneToPicture(int hmap, double* x, double* y)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapPlaneToGeo(int hMap, ref double Bx, ref double Ly); //EXEC22 MAPENTRY mapPlaneToGeo(int hmap, double *Bx, double *Ly)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapIsGeoSupported(int hMap); //EXEC22 MAPENTRY mapIsGeoSupported(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapMapToPlane(int hmap, ref double x, ref double y); //EXEC22 MAPENTRY mapMapToPlane(int hmap, double* x, double* y)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapPlaneToGeoWGS84(int hmap, ref double x, ref double y); //EXEC22 MAPENTRY mapPlaneToGeoWGS84(int hmap, double* x, double* y)

        /// <summary>
        /// radian is passed by address and the result is written into the GEODEGREE structure. The
        /// managed layout of that structure must match the native record field for field.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapRadianToDegree(ref double radian, ref GEODEGREE degree); //EXEC22 MAPENTRY mapRadianToDegree(double* radian, LPGEODEGREE degree)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapPlaneToGeo42(int hMap, ref double Bx, ref double Ly); //EXEC22 MAPENTRY mapPlaneToGeo42(int hmap, double *Bx, double *Ly)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapGeo42ToGeoWGS84(int hmap, ref double Bx, ref double Ly); //EXEC22 MAPENTRY mapGeo42ToGeoWGS84(int hmap, double* Bx, double* Ly)

        /// <summary>
        /// Unlike the variants that take hmap, this conversion and the next one take no map handle.
        /// Bx, Ly and the height H are all passed by address and all three are written back.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapGeo42ToGeoWGS84Ex(ref double Bx, ref double Ly, ref double H); //EXEC22 MAPENTRY mapGeo42ToGeoWGS84Ex(double* Bx, double* Ly, double* H)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGeoWGS84ToGeo42Ex(ref double Bx, ref double Ly, ref double H); //EXEC22 MAPENTRY mapGeoWGS84ToGeo42Ex(double* Bx, double* Ly, double* H)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGeoWGS84ToGeo42(int hmap, ref double Bx, ref double Ly); //EXEC22 MAPENTRY mapGeoWGS84ToGeo42(int hmap, double* Bx, double* Ly)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGeoWGS84ToGeo423D(int hmap, ref double Bx, ref double Ly, ref double H); //EXEC22 MAPENTRY mapGeoWGS84ToGeo423D(int hmap, double* Bx, double* Ly, double* H)

        /// <summary>
        /// This one also takes no map handle; both coordinates are passed by address.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapGeo42ToPlaneByOwnZone(ref double Bx, ref double Ly); //EXEC22 MAPENTRY mapGeo42ToPlaneByOwnZone(double* Bx, double* Ly)

        #endregion Convertation functions

        #region Info object

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapListName(int hObj); //EXEC22 MAPENTRY LPPANORAMACHAR mapListName(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscIdentByObject(int hobj); //EXEC22 MAPENTRY mapGetRscIdentByObject(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapRegisterObjectByKey(int hObj, string key); //EXEC22 MAPENTRY mapRegisterObjectByKey(int hobj, LPCSTR key)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetListNumber(int hobj); //EXEC22 MAPENTRY mapGetListNumber(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapSegmentName(int hobj); //EXEC22 MAPENTRY LPPANORAMACHAR mapSegmentName(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetObjectNumber(int hobj); //EXEC22 MAPENTRY mapGetObjectNumber(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapObjectKey(int hobj); //EXEC22 MAPENTRY mapObjectKey(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapObjectExcode(int hobj); //EXEC22 MAPENTRY mapObjectExcode(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapObjectLocal(int info); //EXEC22 MAPENTRY mapObjectLocal(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapObjectCode(int info); //EXEC22 MAPENTRY mapObjectCode(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapObjectName(int hobj); //EXEC22 MAPENTRY LPPANORAMACHAR mapObjectName(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapObjectTopScale(int hobj); //EXEC22 MAPENTRY mapObjectTopScale(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSemanticAmount(int hobj); //EXEC22 MAPENTRY mapSemanticAmount(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapSemanticName(int hobj, int number); //EXEC22 MAPENTRY LPPANORAMACHAR mapSemanticName(int hobj, int number)

        /// <summary>
        /// place is declared as an out string; the native side fills a buffer of maxsize characters,
        /// like the semantic value calls below, and its text is copied into place.
        /// </summary>
        public static int mapSemanticCodeValue(int info, int code, out string place, int maxsize, int number)
        {
            StringBuilder sb = new StringBuilder(Math.Max(maxsize, 1));
            int result = mapSemanticCodeValueBuffer(info, code, sb, maxsize, number);
            place = sb.ToString();
            return result;
        }

        [DllImport(GisLibrary, CharSet = CharSet.Ansi, EntryPoint = "mapSemanticCodeValue")]
        static extern int mapSemanticCodeValueBuffer(int info, int code, StringBuilder place, int maxsize, int number);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSemanticCode(int info, int number); //EXEC22 MAPENTRY mapSemanticCode(int hobj, int number)

        /// <summary>
        /// These three imports fill a caller-supplied buffer instead of returning a pointer. They
        /// are private and reached through the net* wrappers, which size the buffer. bufsize must
        /// not exceed the builder's Capacity, because the marshaler sizes the native buffer from
        /// it.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern int mapSemanticValueFullName(int info, int number, StringBuilder sb, int bufsize);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern int mapSemanticValue(int info, int number, StringBuilder sb, int bufsize);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern int mapSemanticValueName(int info, int number, StringBuilder sb, int bufsize);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSemanticNumber(int hobj, int code); //EXEC22 MAPENTRY mapSemanticNumber(int hobj, int code)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapSemanticDoubleValue(int info, int number); //EXEC22 MAPENTRY mapSemanticDoubleValue(int hobj, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapAppendSemantic(int info, int code, string place, int maxsize); //EXEC22 MAPENTRY mapAppendSemantic(int hobj, int code, LPCSTR place, int maxsize)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetSemanticValue(int info, int number, string place, int maxsize); //EXEC22 MAPENTRY mapSetSemanticValue(int hobj, int number, LPCSTR place, int maxsize)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapDeleteSemantic(int info, int number); //EXEC22 MAPENTRY mapDeleteSemantic(int hobj, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapPointCount(int hobj, int subject); //EXEC22 MAPENTRY mapPointCount(int hobj, int subject)

        /// <summary>
        /// The object's frame is written into the structure passed by reference.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapObjectFrame(int hobj, ref DFrame frame); //EXEC22 MAPENTRY mapObjectFrame(int hobj, LPDFRAME frame)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapXPlane(int hobj, int number, int subject); //EXEC22 MAPENTRY double mapXPlane(int hobj, int number, int subject)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapYPlane(int hobj, int number, int subject); //EXEC22 MAPENTRY double mapYPlane(int hobj, int number, int subject)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapAppendPointPlane(int hobj, double x, double y, int subject); //EXEC22 MAPENTRY mapAppendPointPlane(int hobj, double x, double y, int subject)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapUpdatePointPlane(int hobj, double x, double y, int number, int subject); //EXEC22 MAPENTRY mapUpdatePointPlane(int hobj, double x, double y, int number, int subject)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCommitObject(int info); //EXEC22 MAPENTRY mapCommitObject(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCommitObjectAsNew(int info); //EXEC22 MAPENTRY mapCommitObjectAsNew(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapSquare(int hobj); //EXEC22 MAPENTRY double mapSquare(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapPerimeter(int hobj); //EXEC22 MAPENTRY double mapPerimeter(int hobj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapLength(int hobj); //EXEC22 MAPENTRY double mapLength(int hobj)

        /// <summary>
        /// point goes by address, so DOUBLEPOINT must keep the native layout of two doubles.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapDistancePointSubject(int hmap, int info, int subject, ref DOUBLEPOINT point); //EXEC22 MAPENTRY double mapDistancePointSubject(int hmap, int hobj, int subject, LPDOUBLEPOINT point)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapDistanceObject(int info1, int info2); //EXEC22 MAPENTRY double mapDistanceObject(int hobj1, int hobj2)

        #endregion ObjectInfo

        #region message function

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapMessageEnable(int enable); //EXEC22 MAPENTRY mapMessageEnable(int enable)

        /// <summary>
        /// Unlike most IntPtr results in this class, this one is public and not wrapped. The caller
        /// must check for IntPtr.Zero and copy the text with Marshal.PtrToStringAnsi itself.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern IntPtr mapSetMapAccessLanguage(int language); //EXEC22 MAPENTRY LPPANORAMACHAR mapSetMapAccessLanguage(int language)

        #endregion message function

        #region misceleneous functions

        /// <summary>
        /// text is marshaled as a native buffer of text.Capacity characters, so size must not
        /// exceed that capacity.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapScaleToString(double scale, StringBuilder text, int size); //EXEC22 MAPENTRY mapScaleToString(double scale, char* text, int size)

        /// <summary>
        /// The same rule applies here: size must not exceed text.Capacity.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapLongToString(int number, StringBuilder text, int size); //EXEC22 MAPENTRY mapLongToString(int number, char* text, int size)

        #endregion misceleneous functions

        #region SITE functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapOpenSiteForMap(int hMap, string sitename, int mode); //EXEC22 MAPENTRY mapOpenSiteForMap(int hmap, LPCSTR sitename, int mode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCloseSiteForMapByName(int hmap, string name);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCloseSiteForMap(int hMap, int hSite); //EXEC22 MAPENTRY mapCloseSiteForMap(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapClearSite(int hMap, int hSite); //EXEC22 MAPENTRY mapClearSite(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapDeleteSite(int hMap, int number); //EXEC22 MAPENTRY mapDeleteSite(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapDeleteSiteByName(string filename);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteIdent (int hMap, int number); //EXEC22 MAPENTRY mapGetSiteIdent(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteCount(int hmap); //EXEC22 MAPENTRY mapGetSiteCount(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteNumber(int hMap, int hSite); //EXEC22 MAPENTRY mapGetSiteNumber(int hmap, THSITE hsite)

        /// <summary>
        /// This call also takes a site handle. netGetSiteFileNameByObject obtains that handle from
        /// an object before calling it.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetSiteFileName(int hMap, int hSite); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetSiteFileName(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteEditFlag(int hMap, int hSite); //EXEC22 MAPENTRY mapGetSiteEditFlag(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetSiteEditFlag(int hMap, int hSite, int flag); //EXEC22 MAPENTRY mapSetSiteEditFlag(int hmap, THSITE hsite, int flag)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteViewFlag(int hMap, int hSite); //EXEC22 MAPENTRY mapGetSiteViewFlag(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetSiteViewFlag(int hMap, int hSite, int flag); //EXEC22 MAPENTRY mapSetSiteViewFlag(int hmap, THSITE hsite, int flag)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateSiteObject(int hmap, int hSite, int kind, int istxt); //EXEC22 MAPENTRY mapCreateSiteObject(int hmap, THSITE hsite, int kind, int istxt)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetObjectSiteIdent(int hMap, int hObj); //EXEC22 MAPENTRY mapGetObjectSiteIdent(int hmap, int hobj)

        /// <summary>
        /// This call takes a site handle, not a site number. netGetSiteName does the conversion
        /// from number to handle first.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetSiteName(int hmap, int hsite);

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapGetSiteX1(int hMap, int hSite); //EXEC22 MAPENTRY double mapGetSiteX1(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapGetSiteY1(int hMap, int hSite); //EXEC22 MAPENTRY double mapGetSiteY1(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapGetSiteX2(int hMap, int hSite); //EXEC22 MAPENTRY double mapGetSiteX2(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern double mapGetSiteY2(int hMap, int hSite); //EXEC22 MAPENTRY double mapGetSiteY2(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteUsedSelect(int hMap, int hSite, int select); //EXEC22 MAPENTRY mapGetSiteUsedSelect(int hmap, THSITE hsite, int select)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteViewSelect(int hmap, int hSite, int hselect); //EXEC22 MAPENTRY mapGetSiteViewSelect(int hmap, THSITE hsite, int hselect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSetSiteViewSelect(int hmap, int hSite, int select); //EXEC22 MAPENTRY mapSetSiteViewSelect(int hmap, THSITE hsite, int select)

        #endregion SITE functions

        #region SEEK/SELECT functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapWhatObject(int hMap, int info, ref DFrame frame, int flag, int place); //EXEC22 MAPENTRY mapWhatObject(int hmap, int hobj, LPDFRAME frame, int flag, int place)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapReadObjectByNumber(int hMap, int hSite, int hobj, int list, int number); //EXEC22 MAPENTRY mapReadObjectByNumber(int hmap, THSITE hsite, int hobj, int list, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSeekSelectObject(int hMap, int hobj, int hselect, int flag); //EXEC22 MAPENTRY mapSeekSelectObject(int hmap, int hobj, int hselect, int flag)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCheckLocal(int select, int local); //EXEC22 MAPENTRY mapCheckLocal(int hselect, int local)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSelectLocal(int select, int local, int check); //EXEC22 MAPENTRY mapSelectLocal(int hselect, int local, int check)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSelectLayer(int select, int layer, int check); //EXEC22 MAPENTRY mapSelectLayer(int hselect, int layer, int check)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCheckLayer(int select, int layer); //EXEC22 MAPENTRY mapCheckLayer(int hselect, int layer)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetTotalSeekMapRule(int hMap); //EXEC22 MAPENTRY mapGetTotalSeekMapRule(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSetTotalSeekMapRule(int hMap, int number); //EXEC22 MAPENTRY mapSetTotalSeekMapRule(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSetTotalSelectFlag(int hMap, int flag); //EXEC22 MAPENTRY mapSetTotalSelectFlag(int hmap, int flag)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetTotalSelectFlag(int hMap); //EXEC22 MAPENTRY mapGetTotalSelectFlag(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetTotalSeekViewRule(int hMap); //EXEC22 MAPENTRY mapGetTotalSeekViewRule(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSetTotalSeekViewRule(int hMap, int view); //EXEC22 MAPENTRY mapSetTotalSeekViewRule(int hmap, int view)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapTotalSeekObjectCount(int hMap); //EXEC22 MAPENTRY mapTotalSeekObjectCount(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapTotalSeekObject(int hMap, int hobj, int flag); //EXEC22 MAPENTRY mapTotalSeekObject(int hmap, int hobj, int flag)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSelectSemanticClear(int hselect); //EXEC22 MAPENTRY mapSelectSemanticClear(int hselect)

        /// <summary>
        /// value is sent as ANSI text, like every string argument here, so characters outside the
        /// system code page cannot reach the native side intact.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSelectSemanticAppend(int hselect, int code, int semcode, string value); //EXEC22 MAPENTRY mapSelectSemanticAppend(int hselect, int code, int semcode, LPCSTR value)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSelectSemanticLink(int hSelect, int linkcode); //EXEC22 MAPENTRY mapSelectSemanticLink(int hselect, int linkcode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSelectAreaEx(int hMap, int hobj_area, double distance, int filter, int inside, int visible, int action, int nmap); //EXEC22 MAPENTRY mapSelectAreaEx(int hmap, int hobj_area, double distance, int filter, int inside, int visible, int action, int nmap)

        /// <summary>
        /// Select contexts created here pair with mapDeleteSelectContext, while
        /// mapClearSelectContext empties a context without deleting it.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCreateSiteSelectContext(int hmap, int hsite); //EXEC22 MAPENTRY mapCreateSiteSelectContext(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapClearSelectContext(int hselect); //EXEC22 MAPENTRY mapClearSelectContext(int hselect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapDeleteSelectContext(int hselect); //EXEC22 MAPENTRY mapDeleteSelectContext(int hselect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetTotalSeekAccess(int hMap, int access); //EXEC22 MAPENTRY mapSetTotalSeekAccess(int hmap, int access)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetTotalSeekSample(int hMap, string listname, int key); //EXEC22 MAPENTRY mapSetTotalSeekSample(int hmap, LPCSTR listname, int key)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSelectSample(int hselect, string listname, int linkobject); //EXEC22 MAPENTRY mapSelectSample(int hselect, LPCSTR listname, int linkobject)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapIsSample(int hselect); //EXEC22 MAPENTRY mapIsSample(int hselect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapClearSample(int hselect); //EXEC22 MAPENTRY mapClearSample(int hselect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetSiteSeekSelect(int hMap, int hSite, int hselect); //EXEC22 MAPENTRY mapSetSiteSeekSelect(int hmap, THSITE hsite, int hselect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetSiteSeekSelect(int hMap, int hSite, int hselect); //EXEC22 MAPENTRY mapGetSiteSeekSelect(int hmap, THSITE hsite, int hselect)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSeekObject(int hMap, int hobj, string listname, int basekey); //EXEC22 MAPENTRY mapSeekObject(int hmap, int hobj, LPCSTR listname, int basekey)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSeekSiteSelectObject(int hMap, int hSite, int hobj, int hselect, int flag); //EXEC22 MAPENTRY mapSeekSiteSelectObject(int hmap, THSITE hsite, int hobj, int hselect, int flag)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern void mapSelectObject(int select, int rscobj, int check); //EXEC22 MAPENTRY mapSelectObject(int hselect, int rscobj, int check)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCheckObject(int select, int rscobject); //EXEC22 MAPENTRY mapCheckObject(int hselect, int rscobject)

        #endregion SEEK/SELECT functions

        #region LOG functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapLogAccess(int hMap, int hSite, int mode); //EXEC22 MAPENTRY mapLogAccess(int hmap, THSITE hsite, int mode)
        #endregion LOG functions

        #region RSC functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscIdent(int hmap, int hsite); //EXEC22 MAPENTRY mapGetRscIdent(int hmap, THSITE hsite)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscLocalCount(int hRsc); //EXEC22 MAPENTRY mapGetRscLocalCount(int hrsc)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticCount(int hrsc); //EXEC22 MAPENTRY mapGetRscSemanticCount(int hrsc)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticCodeByNumber(int hrsc, int number); //EXEC22 MAPENTRY mapGetRscSemanticCodeByNumber(int hrsc, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetRscSemanticNameByNumber(int hrsc, int number); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetRscSemanticNameByNumber(int hrsc, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetRscLocalName(int hRsc, int local, int language); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetRscLocalName(int hrsc, int local, int language)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticTypeByCode(int hRsc, int code); //EXEC22 MAPENTRY mapGetRscSemanticTypeByCode(int hrsc, int code)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticClassificatorCount(int hRsc, int code); //EXEC22 MAPENTRY mapGetRscSemanticClassificatorCount(int hrsc, int code)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetRscSemanticClassificatorName(int hRsc, int code, int number); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetRscSemanticClassificatorName(int hrsc, int code, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticClassificatorCode(int hRsc, int code, int number); //EXEC22 MAPENTRY mapGetRscSemanticClassificatorCode(int hrsc, int code, int number)

        /// <summary>
        /// This result is also a raw, public pointer. The caller must check it for IntPtr.Zero
        /// before copying the text out.
        /// </summary>
        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern IntPtr mapGetRscObjectKey(int hRsc, int incode); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetRscObjectKey(int hrsc, int incode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticObjectCount(int hRsc, int incode, int semstatus); //EXEC22 MAPENTRY mapGetRscSemanticObjectCount(int hrsc, int incode, int semstatus)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticObjectCode(int hRsc, int incode, int number, int semstatus); //EXEC22 MAPENTRY mapGetRscSemanticObjectCode(int hrsc, int incode, int number, int semstatus)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticObjectUsed(int hRsc, int incode, int semcode); //EXEC22 MAPENTRY mapGetRscSemanticObjectUsed(int hrsc, int incode, int semcode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetRscSemanticKey(int hRsc, int semcode); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetRscSemanticKey(int hrsc, int semcode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticByKey(int hRsc, string key); //EXEC22 MAPENTRY mapGetRscSemanticByKey(int hrsc, LPCSTR key)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern int mapGetRscObject(int hrsc, int incode, ref RSCOBJECT obj); //EXEC22 MAPENTRY mapGetRscObject(int hrsc, int incode, LPRSCOBJECT obj)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscObjectKeyIncode(int hRsc, string key); //EXEC22 MAPENTRY mapGetRscObjectKeyIncode(int hrsc, LPCSTR key)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetRscSegmentName(int hRsc, int number); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetRscSegmentName(int hrsc, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscObjectCount(int hRsc); //EXEC22 MAPENTRY mapGetRscObjectCount(int hrsc)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSemanticExByCode(int hRsc, ref RscSemantic rscsem, int semcode); //EXEC22 MAPENTRY mapGetRscSemanticExByCode(int hrsc, LPRSCSEMANTIC rscsem, int semcode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRscSegmentCount(int hRsc); //EXEC22 MAPENTRY mapGetRscSegmentCount(int hrsc)

        #endregion RSC functions

        #region RST/MTR functions

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRstView(int hMap, int number); //EXEC22 MAPENTRY mapGetRstView(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetRstView(int hMap, int number, int view); //EXEC22 MAPENTRY mapSetRstView(int hmap, int number, int view)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRstCount(int hMap); //EXEC22 MAPENTRY mapGetRstCount(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetRstName(int hMap, int number); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetRstName(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCloseRstForMap(int hMap, int number); //EXEC22 MAPENTRY mapCloseRstForMap(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapOpenMtrForMap(int hMap, string mtrname, int mode); //EXEC22 MAPENTRY mapOpenMtrForMap(int hmap, LPCSTR mtrname, int mode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapOpenRstForMap(int hMap, string rstname, int mode); //EXEC22 MAPENTRY mapOpenRstForMap(int hmap, LPCSTR rstname, int mode)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetMtrCount(int hMap); //EXEC22 MAPENTRY mapGetMtrCount(int hmap)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        static extern IntPtr mapGetMtrName(int hMap, int number); //EXEC22 MAPENTRY LPPANORAMACHAR mapGetMtrName(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapCloseMtrForMap(int hMap, int number); //EXEC22 MAPENTRY mapCloseMtrForMap(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetMtrView(int hMap, int number); //EXEC22 MAPENTRY mapGetMtrView(int hmap, int number)

        [DllImport(GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetMtrView(int hMap, int number, int view); //EXEC22 MAPENTRY mapSetMtrView(int hmap, int number, int view)

        #endregion RST/MTR functions

        #endregion MAP

#pragma warning restore 1591
        #endregion IMPORT

        #region Convert IntPrt to String

        /// <summary>
        /// <title>Функция netGetMainName</title>
        /// </summary>
        public static string netGetMainName(int hMap)
        {
            // The native call returns a pointer to text held by the library, and nothing here
            // frees it. IntPtr.Zero becomes string.Empty, so these wrappers never return null.
            // PtrToStringAnsi copies the bytes up to the first zero byte into a new managed
            // string, decoding them with the system ANSI code page. Because of the copy, a later
            // native call cannot change a string that was already returned.
            IntPtr retptr = mapGetMainName(hMap);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetMapName</title>
        /// </summary>
        public static string netGetMapName(int hmap)
        {
            IntPtr retptr = mapGetMapName(hmap);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetListName</title>
        /// </summary>
        public static string netGetListName(int hmap, int number)
        {
            IntPtr retptr = mapGetListName(hmap, number);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netListName</title>
        /// </summary>
        public static string netListName(int hObj)
        {
            IntPtr retptr = mapListName(hObj);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netSegmentName</title>
        /// </summary>
        public static string netSegmentName(int hobj)
        {
            IntPtr retptr = mapSegmentName(hobj);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netObjectName</title>
        /// </summary>
        public static string netObjectName(int hobj)
        {
            IntPtr retptr = mapObjectName(hobj);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netSemanticName</title>
        /// </summary>
        public static string netSemanticName(int hobj, int number)
        {
            IntPtr retptr = mapSemanticName(hobj, number);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netSemanticValueFullName</title>
        /// </summary>
        public static string netSemanticValueFullName(int hobj, int number)
        {
            // The builder starts with room for 256 characters, and its Capacity is what the native
            // side is told it may fill. The limit therefore always follows the constructor
            // argument. A value longer than that cannot come back whole; to allow longer values,
            // raise the constructor argument.
            StringBuilder sb = new StringBuilder(256);

            // A zero result is read as failure and answered with an empty string, so the buffer is
            // only read after a nonzero result.
            if (mapSemanticValueFullName(hobj, number, sb, sb.Capacity) == 0)
                return "";
            else
                return sb.ToString();
        }

        /// <summary>
        /// <title>Функция netSemanticValue</title>
        /// </summary>
        public static string netSemanticValue(int hobj, int number)
        {
            StringBuilder sb = new StringBuilder(256);

            if (mapSemanticValue(hobj, number, sb, sb.Capacity) == 0)
                return "";
            else
                return sb.ToString();
        }

        /// <summary>
        /// <title>Функция netSemanticValueName</title>
        /// </summary>
        public static string netSemanticValueName(int hobj, int number)
        {
            StringBuilder sb = new StringBuilder(256);

            if (mapSemanticValueName(hobj, number, sb, sb.Capacity) == 0)
                return "";
            else
                return sb.ToString();
        }

        /// <summary>
        /// <title>Функция netGetSiteFileName</title>
        /// </summary>
        public static string netGetSiteFileName(int hMap, int hSite)
        {
            IntPtr retptr = mapGetSiteFileName(hMap, hSite);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetSiteFileNameByObject</title>
        /// </summary>
        public static string netGetSiteFileNameByObject(int hMap, int hObj)
        {
            // An object that mapGetObjectSiteIdent ties to no site gives zero here. Returning
            // early keeps that zero from reaching mapGetSiteFileName, and the caller gets an empty
            // string, never null.
            int hSite = mapGetObjectSiteIdent(hMap, hObj);

            if (hSite == 0)
                return string.Empty;

            return (netGetSiteFileName(hMap, hSite));
        }

        /// <summary>
        /// <title>Функция netGetSiteName</title>
        /// </summary>
        public static string netGetSiteName(int hmap, int number)
        {
            // Sites are looked up by number, but mapGetSiteName takes a site handle, so the number
            // is first turned into a handle with mapGetSiteIdent. A zero handle is taken to mean
            // there is no such site. The method then returns an empty string before the name call
            // is made.
            int hSite = mapGetSiteIdent(hmap, number);

            if (hSite == 0)
                return string.Empty;

            IntPtr retptr = mapGetSiteName(hmap, hSite);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetRscSemanticNameByNumber</title>
        /// </summary>
        public static string netGetRscSemanticNameByNumber(int hrsc, int number)
        {
            IntPtr retptr = mapGetRscSemanticNameByNumber(hrsc, number);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetRscLocalName</title>
        /// </summary>
        public static string netGetRscLocalName(int hRsc, int local, int language)
        {
            IntPtr retptr = mapGetRscLocalName(hRsc, local, language);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetRscSemanticClassificatorName</title>
        /// </summary>
        public static string netGetRscSemanticClassificatorName (int hRsc, int code, int number)
        {
            IntPtr retptr = mapGetRscSemanticClassificatorName(hRsc, code, number);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetRscSemanticKey</title>
        /// </summary>
        public static string netGetRscSemanticKey(int hRsc, int semcode)
        {
            IntPtr retptr = mapGetRscSemanticKey(hRsc, semcode);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetRscObject</title>
        /// </summary>
        public static string netGetRscObject(int hrsc, int incode, ref RSCOBJECT obj)
        {
            // The structure is filled in place and stays with the caller after the call. The
            // returned name is the Name member of that same structure. On a zero result only an
            // empty string comes back, and the contents of obj should not be relied on.
            if (mapGetRscObject(hrsc, incode, ref obj) == 0)
                return string.Empty;

            return obj.Name;
        }

        /// <summary>
        /// <title>Функция netGetRscSegmentName</title>
        /// </summary>
        public static string netGetRscSegmentName(int hRsc, int number)
        {
            IntPtr retptr = mapGetRscSegmentName(hRsc, number);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetRstName</title>
        /// </summary>
        public static string netGetRstName(int hMap, int number)
        {
            IntPtr retptr = mapGetRstName(hMap, number);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }

        /// <summary>
        /// <title>Функция netGetMtrName</title>
        /// </summary>
        public static string netGetMtrName(int hMap, int number)
        {
            IntPtr retptr = mapGetMtrName(hMap, number);

            if (retptr == IntPtr.Zero)
                return string.Empty;

            return (Marshal.PtrToStringAnsi(retptr));
        }
        #endregion Convert IntPrt to String
    }
}
