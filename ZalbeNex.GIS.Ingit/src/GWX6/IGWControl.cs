/*
 * Declares the COM contracts through which managed code drives a map component. The main control
 * interface covers map loading, search, coordinate conversion, table loading and route creation,
 * and further interfaces cover graphics, map objects, projections, routes and string lists. The
 * dispatch interfaces are called by DispId, so each DispId must match the component. The
 * IUnknown-based projection interfaces are called by vtable slot, so their method order matters.
 * Many members return a bare object marshalled as IUnknown, which must be cast to a more specific
 * interface before use. Status results reuse the GWX5 and GWX6 enums: for example, AddMap returns
 * GWX_Errors while DBF2Map returns tagGWX_DBF2MapResult.
 */
using System;
using ZalbeNex.GIS.Ingit.GWX5;

namespace ZalbeNex.GIS.Ingit.GWX6 {


    /// <summary>
    /// ComImport with this Guid makes IGWControl a view of an existing COM interface. Casting a COM
    /// object to it queries the object for this interface ID and throws InvalidCastException if the
    /// object does not expose it. InterfaceIsIDispatch routes every call through IDispatch by
    /// DispId, so member order here has no effect, but every DispId must stay equal to the
    /// component's.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("FA7A5EAF-D402-11D2-A719-00C00CB08F5B")]
    public interface IGWControl {
        
        /// <summary>
        /// The getter and setter share DispId 41. IDispatch tells a property read from a write by
        /// the invoke kind, not by the number, so both accessors of every property here must carry
        /// the same DispId.
        /// </summary>
        int CoordGrid {
            [global::System.Runtime.InteropServices.DispIdAttribute(41)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(41)]
            set;
        }
        
        int SmoothDrawing {
            [global::System.Runtime.InteropServices.DispIdAttribute(42)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(42)]
            set;
        }
        
        /// <summary>
        /// CurAngle uses DispId 40 and CurScale uses DispId 2. Declaration order differs from the
        /// numbering, which does not matter for a dispatch interface.
        /// </summary>
        double CurAngle {
            [global::System.Runtime.InteropServices.DispIdAttribute(40)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(40)]
            set;
        }
        
        double CurScale {
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            set;
        }
        
        int ClientEdge {
            [global::System.Runtime.InteropServices.DispIdAttribute(44)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(44)]
            set;
        }
        
        int InfoTooltip {
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            set;
        }
        
        /// <summary>
        /// Read-only: it has no setter, so assigning MapAttached does not compile.
        /// </summary>
        int MapAttached {
            [global::System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
        }
        
        /// <summary>
        /// The result comes back as an IUnknown-marshalled object wrapped in a runtime callable
        /// wrapper. The wrapper keeps the COM object alive until it is collected or released with
        /// Marshal.ReleaseComObject. The same holds for every IUnknown-marshalled return in this
        /// file.
        /// </summary>
        object DBFLoadedList {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            [global::System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }
        
        /// <summary>
        /// The name travels as a BSTR in both directions: the getter's return is marked BStr, and a
        /// string set through IDispatch is also sent as a BSTR.
        /// </summary>
        string MapName {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            set;
        }
        
        /// <summary>
        /// Typed with GWX_MouseType, so the value crosses as the enum's underlying int. A C# enum
        /// accepts any int, so values outside the nine named members are passed through unchanged.
        /// </summary>
        GWX_MouseType mouseLeftType {
            [global::System.Runtime.InteropServices.DispIdAttribute(23)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(23)]
            set;
        }

        GWX_MouseType mouseRightType {
            [global::System.Runtime.InteropServices.DispIdAttribute(24)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(24)]
            set;
        }

        /// <summary>
        /// Typed with GWX_ProjectionType, whose zero value is GWX_Projection_Null.
        /// </summary>
        GWX_ProjectionType Projection {
            [global::System.Runtime.InteropServices.DispIdAttribute(46)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(46)]
            set;
        }
        
        int QuickRedraw {
            [global::System.Runtime.InteropServices.DispIdAttribute(45)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(45)]
            set;
        }
        
        int ScrollBars {
            [global::System.Runtime.InteropServices.DispIdAttribute(43)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(43)]
            set;
        }
        
        /// <summary>
        /// A read-only IUnknown-marshalled object, declared the same way as DBFLoadedList but with
        /// DispId 47.
        /// </summary>
        object LoadedMaps {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            [global::System.Runtime.InteropServices.DispIdAttribute(47)]
            get;
        }
        
        /// <summary>
        /// DispId 60, the highest in this interface. The string is read as a BSTR.
        /// </summary>
        string LicenceDialogLanguage {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.InteropServices.DispIdAttribute(60)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(60)]
            set;
        }
        
        /// <summary>
        /// Arguments are latitude first, then longitude. This order is shared by GetInfo, Geo2Dev,
        /// FindNearestAddress, GetDistancePath and IGWRoute.AddPoint. The bounding-box methods use
        /// their own edge orders instead.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        void SetGeoCenter(double Lat, double Lon);
        
        /// <summary>
        /// Both results arrive through out parameters, which IDispatch passes by reference. If the
        /// call fails, the HRESULT surfaces as an exception and the out values must not be used.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        void GetGeoCenter(out double Lat, out double Lon);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        void Overview();
        
        /// <summary>
        /// Returns the GWX5 enum tagGWX_DBF2MapResult, not GWX_Errors. A return of 0 is
        /// GWX_DBF2Map_Ok, and 3, for example, is GWX_DBF2Map_DBFNotFound. DBFPathName and Style
        /// are both marshalled as BSTRs.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        tagGWX_DBF2MapResult DBF2Map([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string DBFPathName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Style);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        void DeleteDBF([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string DBFName);
        
        /// <summary>
        /// Returns an IUnknown-marshalled object for the point (Lat, Lon). Its interface is not
        /// fixed by this declaration, so the result must be cast before use.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        object GetInfo(double Lat, double Lon);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        object Search([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Context);
        
        /// <summary>
        /// Returns an int status and writes coordinates to the out parameters. The meaning of the
        /// int is set by the component, not by this declaration.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        int SearchAddress([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Address, out double Lat, out double Lon);
        
        /// <summary>
        /// Edges are given as South, West, North, East, whereas getBitmap takes North, West, South,
        /// East. All four are doubles, so mixing up the two orders compiles and passes the wrong
        /// edges.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        object GetInfoRect(double South, double West, double North, double East);

        /// <summary>
        /// ID is an int, the same type as IGWObject.ID and as the argument of getObject,
        /// getObjectTable and setObjectVisibility. Select is also a plain int.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        void selectObject(int ID, int Select);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        void Refresh();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        object getAliasCodes();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        object getAliasAttributes();
        
        /// <summary>
        /// Looks up by int ID and returns an IUnknown-marshalled object, which must be cast to an
        /// interface such as IGWObject before use. The cast throws InvalidCastException if the
        /// object does not expose that interface.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        object getObject(int ID);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        string getModulePath();

        /// <summary>
        /// Has four out values: the map type as tagGWX_MapType, an int scale, and two frames. The
        /// frame parameters are objects with no MarshalAs, so they arrive as VARIANTs converted to
        /// managed values whose type depends on their content.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(25)]
        void getMapInfo(out tagGWX_MapType TypeMap, out int Scale, out object paGeoFrame, out object paMetreFrame);
        
        /// <summary>
        /// coord is an object with no MarshalAs, so it is passed as a VARIANT. A managed array
        /// placed here is marshalled as a SAFEARRAY inside that VARIANT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(26)]
        int getMeasure(object coord);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(27)]
        object getUnloaderDBF();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(28)]
        int showAddress([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Address);
        
        /// <summary>
        /// paPolygon is marshalled as a VARIANT, the same way as getMeasure's coord, and mode is a
        /// plain int. The result is an IUnknown-marshalled object.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(29)]
        object GetInfoPolygon(object paPolygon, int mode);
        
        /// <summary>
        /// Takes a file name, the bounds in North, West, South, East order (unlike GetInfoRect's
        /// South-first order), a pixel width and height, and a font size. It returns nothing, so a
        /// failure can only surface as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(30)]
        void getBitmap([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileName, double North, double West, double South, double East, int pixWidth, int pixHeight, int nFontSize);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(31)]
        object getExplore();
        
        /// <summary>
        /// Same signature as exploreDbApply: Name and Type are BSTRs and set is an int. Only the
        /// DispId differs (33 and 35), so calling the wrong one reaches a different component
        /// method without a compile error.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(33)]
        void exploreApply([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, int set, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Type);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(34)]
        object getExploreDb();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(35)]
        void exploreDbApply([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, int set, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Type);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(36)]
        void setPassWord([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string pw);
        
        /// <summary>
        /// Latitude and longitude go in as doubles and come out as int device coordinates. Because
        /// x and y are integers, converting back with Dev2Geo gives the geo point of that device
        /// position, which may not equal the original input.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(37)]
        void Geo2Dev(double Lat, double Lon, out int x, out int y);
        
        /// <summary>
        /// Takes the same input as Dev2Geo but returns latitude and longitude as BSTR strings
        /// instead of doubles. The text format is set by the component.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(38)]
        void Dev2GeoString(int x, int y, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string Lat, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string Lon);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(39)]
        void Dev2Geo(int x, int y, out double Lat, out double Lon);

        /// <summary>
        /// Returns GWX_Errors, where GWX_Ok (0) is success and 2, for example, is
        /// GWX_MapFileMissing. MapName comes before LookupName here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(48)]
        GWX_Errors AddMap([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string MapName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LookupName);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(49)]
        void RemoveMap([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string MapName);
        
        /// <summary>
        /// Argument order is LookupName then MapName, the reverse of AddMap. Both are strings, so
        /// swapping them compiles.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(50)]
        int SetLookup([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LookupName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string MapName);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(51)]
        object GetAvailableLookups([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string MapOrCodifierName);
        
        /// <summary>
        /// LoadCmd and Style go as BSTRs and pTable as a raw IUnknown pointer, so any COM object
        /// can be passed. Status comes back as GWX_Errors.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(52)]
        GWX_Errors Table2Map([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LoadCmd, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Style, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pTable);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(53)]
        object CreateGWTable();
        
        /// <summary>
        /// Returns an IUnknown-marshalled object for the named map. Using it through IGWRoute needs
        /// a cast, which throws InvalidCastException if the object does not expose that interface.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(54)]
        object CreateGWRoute([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string MapName);

        /// <summary>
        /// Unlike the other object-returning methods, the result has no MarshalAs, so it comes back
        /// as a VARIANT. That VARIANT is converted to whatever managed value it holds: a number,
        /// string, array or COM wrapper.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(55)]
        object GetDistancePath(double Lat1, double Lon1, double Lat2, double Lon2, int ResType);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(56)]
        string FindNearestAddress(double Lat, double Lon);

        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(57)]
        object getObjectTable(int ID);
        
        /// <summary>
        /// Visibility is set here by int ID and a BSTR mode string. IGWObject exposes a separate
        /// int Visible property.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(58)]
        void setObjectVisibility(int ID, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string visMode);
        
        /// <summary>
        /// command is a BSTR and redraw a plain int. The int result is defined by the component.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(59)]
        int ModifyTable([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string command, int redraw);
    }


    /// <summary>
    /// A small dispatch interface: load and write each take a file name as a BSTR, and getTable
    /// returns an IUnknown-marshalled object.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("D61686E3-7BD3-11D3-B4A2-004033280B14")]
    public interface IGWGraphics {
        
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void load([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string filename);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        void write([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string filename);
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        object getTable();
    }


    /// <summary>
    /// Has no InterfaceType attribute, so the runtime treats it as dual. Calls bind through the
    /// vtable in declaration order, while the DispIds serve late-bound callers, so both the member
    /// order and the DispIds must match the component.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    [global::System.Runtime.InteropServices.GuidAttribute("84BB8F21-FB50-11D2-A754-00C00CB08F5B")]
    public interface IGWObject {
        
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        int ID {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// Typed with tagGWX_ObjectType, where GWX_UnknownObject is -1. Any other int the component
        /// returns is still stored in the enum unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        tagGWX_ObjectType Type {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        string Acronym {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// Declared as uint, unlike the other numeric members of this interface, which are int.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        uint MetricsType {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
        }
        
        /// <summary>
        /// Declared as a method rather than a property. It returns one VARIANT and writes another
        /// to paLen, and both become managed objects whose type follows the VARIANT content; for
        /// example, a SAFEARRAY of doubles arrives as double[].
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        object get_Metrics([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object paLen);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        object Attributes {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
        }
        
        /// <summary>
        /// The In attribute marks nameDbf as input only, sent to the component as a BSTR and not
        /// copied back.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        object getLinks([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string nameDbf);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        int Length {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(8)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        int Square {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(9)]
            get;
        }

        /// <summary>
        /// Links takes no argument, while getLinks takes a DBF name. Both return
        /// IUnknown-marshalled objects.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        object Links {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }
        
        /// <summary>
        /// An int get/set pair sharing DispId 11. The setter's value is marked In, so it is only
        /// sent to the component.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        int Visible {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(11)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(11)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Marked, Contoured and Twinkling follow the same pattern as Visible: int get/set pairs
        /// that share DispIds 12, 13 and 14 and have In-marked setters.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        int Marked {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(12)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(12)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        int Contoured {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(13)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(13)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        int Twinkling {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(14)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [global::System.Runtime.InteropServices.DispIdAttribute(14)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
    

    /// <summary>
    /// Based on IUnknown, so DispIds play no part and each call uses a fixed vtable slot after the
    /// three IUnknown methods, in declaration order. Reordering or inserting a method sends calls
    /// to the wrong slot. PreserveSig is not applied, so a failing HRESULT is thrown as an
    /// exception.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    [global::System.Runtime.InteropServices.GuidAttribute("BBC4DE60-D974-11D2-A72A-00C00CB08F5B")]
    public interface IGWProjection {
        
        void Dev2Geo(int x, int y, out double Lat, out double Lon);
        
        void Geo2Dev(double Lat, double Lon, out int x, out int y);
        
        void Dev2GeoString(int x, int y, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string Lat, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string Lon);
    }

    /// <summary>
    /// Has the same vtable layout as IGWProjection, with Acc-suffixed names, but its own GUID. An
    /// object may expose one interface and not the other, so each cast can fail independently.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    [global::System.Runtime.InteropServices.GuidAttribute("EE91F415-4DE1-4789-9516-63DC1845617C")]
    public interface IGWProjectionAcc {
        
        void Dev2GeoAcc(int x, int y, out double Lat, out double Lon);
        
        void Geo2DevAcc(double Lat, double Lon, out int x, out int y);
        
        void Dev2GeoStringAcc(int x, int y, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string Lat, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string Lon);
    }

    /// <summary>
    /// A dispatch interface: every call is made by DispId, and each property's getter and setter
    /// share one number.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("EB64D84A-4BC9-463D-B8FF-69E2220A3B06")]
    public interface IGWRoute {
        
        double Width {
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            set;
        }

        double Height {
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            set;
        }

        double Weight {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            set;
        }
        
        string VehicleType {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            set;
        }
        
        /// <summary>
        /// DateTime is marshalled as an OLE Automation DATE, a double day count. Its Kind and any
        /// time-zone meaning are not kept across the call.
        /// </summary>
        DateTime StartTime {
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            set;
        }
        
        int OptimizeByTime {
            [global::System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(6)]
            set;
        }
        
        int ReorderPoints {
            [global::System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(7)]
            set;
        }
        
        int ProgressDelay {
            [global::System.Runtime.InteropServices.DispIdAttribute(8)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(8)]
            set;
        }
        
        /// <summary>
        /// VehicleTypes returns an IUnknown-marshalled object, while VehicleType is a single BSTR
        /// string.
        /// </summary>
        object VehicleTypes {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            [global::System.Runtime.InteropServices.DispIdAttribute(9)]
            get;
        }
        
        /// <summary>
        /// RouteLength, RouteDuration and RoutePointsCount are read-only ints.
        /// </summary>
        int RouteLength {
            [global::System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }
        
        int RouteDuration {
            [global::System.Runtime.InteropServices.DispIdAttribute(11)]
            get;
        }
        
        int RoutePointsCount {
            [global::System.Runtime.InteropServices.DispIdAttribute(12)]
            get;
        }
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        string GetPointName(double Lat, double Lon);

        /// <summary>
        /// Takes no arguments and returns nothing, so a failure can only surface as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        void DeletePoints();
        
        /// <summary>
        /// PointType uses GWX_RoutePointType, whose zero value is GWX_RoutePointRestrict. Passing
        /// default(GWX_RoutePointType) or a zeroed field therefore gives a Restrict point, not a
        /// Start point. Name goes as a BSTR, and Index is a plain int.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        void AddPoint(double Lat, double Lon, GWX_RoutePointType PointType, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, int Index);
        
        /// <summary>
        /// Returns an int whose meaning is set by the component. The route object itself comes from
        /// GetRoute as an IUnknown-marshalled object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        int CalculateRoute();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        object GetRoute();
        
        int Priority {
            [global::System.Runtime.InteropServices.DispIdAttribute(18)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(18)]
            set;
        }
        
        /// <summary>
        /// OptimizeTimeRatio and OptimizePriorityRatio are plain doubles, and Priority is an int.
        /// No range is enforced on this side of the call.
        /// </summary>
        double OptimizeTimeRatio {
            [global::System.Runtime.InteropServices.DispIdAttribute(19)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(19)]
            set;
        }
        
        double OptimizePriorityRatio {
            [global::System.Runtime.InteropServices.DispIdAttribute(20)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(20)]
            set;
        }
        
        /// <summary>
        /// GetVariants and GetVariantsTable both return IUnknown-marshalled objects, which must be
        /// cast before use.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        object GetVariants();

        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        object GetVariantsTable();
    }

    /// <summary>
    /// Dispatch interface, so attribute order does not matter and calls go by DispId.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("BD885540-EAA1-11D2-A748-00C00CB08F5B")]
    public interface IGWStringList {
        
        int ItemCount {
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// MoveFirst and MoveNext take no arguments and return an int defined by the component.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        int MoveFirst();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        int MoveNext();
        
        /// <summary>
        /// Item has no index parameter, so the string it returns depends on position state inside
        /// the object, which MoveFirst and MoveNext change. Each read is a separate dispatch call
        /// that returns a new BSTR-converted string.
        /// </summary>
        string Item {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
        }
    }
}
