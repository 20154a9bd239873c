using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using NLog;
using ZalbeNex.GIS.Interface;
using static ZalbeNex.GIS.Interface.GIS_EventHandlers;
using ZalbeNex.GIS.Maps;
using ZalbeNex.GIS.Resident.Properties;

namespace ZalbeNex.GIS.Resident
{
    /// <summary>
    /// MapControl для встроенного картографического компонента ActiveX Резидент
    /// </summary>
    public class ResidentMapControl : UserControl, IMapControl, ISupportInitialize, IToolbarSupport, IGisPlugin
    {
        /// <summary>
        /// контрол Резидента
        /// </summary>
        private Axwmclient.AxWMClientX _mapControl;

        /// <summary>
        /// цвет границы области выделения
        /// </summary>
        private readonly Color _frameColor;

        /// <summary>
        /// перо рамки выделенной области
        /// </summary>
        private readonly Pen _framePen;

        /// <summary>
        /// лог
        /// </summary>
        private readonly Logger _logger;

        /// <summary>
        /// кисть выделенной области
        /// </summary>
        private readonly Brush _selectionBrush;

        /// <summary>
        /// цвет выделенной области
        /// </summary>
        private readonly Color _selectionColor;

        /// <summary>
        /// название плагина
        /// </summary>
        private readonly string _componentName = Resources.ResidentMapControl_ComponentName;

        /// <summary>
        /// точка начала зума
        /// </summary>
        private Point _beginZoomPoint;

        /// <summary>
        /// комбобокс карт
        /// </summary>
        private ToolStripComboBox _comboBoxMapType;

        /// <summary>
        /// конфиг карт
        /// </summary>
        private ResidentMapsConfig _config;

        /// <summary>
        /// точка курсора
        /// </summary>
        private Point _curMousePoint;

        /// <summary>
        /// точка окончания зума
        /// </summary>
        private Point _endZoomPoint;

        /// <summary>
        /// последняя нажатая точка
        /// </summary>
        private Point _lastClickPoint;

        /// <summary>
        /// левая кнопка нажата
        /// </summary>
        private bool _leftMouseDown;

        /// <summary>
        /// правая кнопка нажата
        /// </summary>
        private bool _rightMouseDown;

        /// <summary>
        /// тип действия левой кнопкой мыши
        /// </summary>
        private GIS_MouseType _mouseLeftType = GIS_MouseType.GIS_MouseTypeMove;

        /// <summary>
        /// тип действия правой кнопкой мыши
        /// </summary>
        private GIS_MouseType _mouseRightType = GIS_MouseType.GIS_MouseTypeZoomWindow;

        /// <summary>
        /// контролы карты
        /// </summary>
        private readonly System.Collections.Generic.List<ToolStripItem> _mapControls = new System.Collections.Generic.List<ToolStripItem>();

        /// <summary>
        /// Non-empty text puts the control into error display: OnPaint and ForceRedraw then hide
        /// the ActiveX control and draw this text in the centre. InitMapControl clears it once the
        /// map becomes active. InitMapList asks the server for aliases only while it is empty.
        /// </summary>
        private string _errorMessage;


        /// <summary>
        /// Конструктор пользовательского элемента управления
        /// </summary>
        public ResidentMapControl()
        {
            // InitializeComponent has an empty body, so components stays null and Dispose has
            // nothing to release through it.
            InitializeComponent();
            // Fixed plugin name; the public setter can replace it later.
            PluginName = "Resident";

            //create logger
            _logger = LogManager.GetLogger("ResidentMapControl");

            // Starts with no error, so a message appears only if InitMapControl sets one.
            _errorMessage = string.Empty;

            // The config must be loaded before InitMapControl and InitMapList, because both read
            // its network mode, connection fields and current map. The file ResidentMapControl.xml
            // is looked for beside the running executable, not in the working directory.
            _config = ResidentMapsConfig.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResidentMapControl.xml"));

            //init map control
            InitMapControl(true);

            //init map combobox
            AddMapControls();

            // Runs after InitMapControl because it checks _errorMessage and _mapControl, and after
            // AddMapControls because it fills the combo box created there; with the order reversed
            // the combo would stay empty.
            InitMapList();

            //init colors
            _selectionColor = Color.FromArgb(70, 41, 105, 171);
            // Alpha 70 of 255 keeps the filled drag rectangle translucent, so the map stays
            // visible under it; the frame pen colour below is fully opaque. Both are used only by
            // MapControlOnUserDraw.
            _selectionBrush = new SolidBrush(_selectionColor);
            _frameColor = Color.FromArgb(51, 151, 255);
            // Default one-pixel pen for the outline of the drag rectangle.
            _framePen = new Pen(_frameColor);
        }

        /// <summary>
        /// название плагина
        /// </summary>
        public string PluginName { get; set; }

        /// <summary>
        /// хост приложения
        /// </summary>
        public IGisPluginHost Host
        {
            // Returns whatever was last assigned here or passed to Initialize.
            get { return _host; }
            set
            {
                // Stores the host before registering so the host can read it back during Register.
                _host = value;
                // Registers this plugin on every assignment, including repeats with the same host;
                // the value is dereferenced, so assigning null throws NullReferenceException.
                _host.Register(this);
            }
        }

        /// <summary>
        /// инициализация
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public bool Initialize(IGisPluginHost host)
        {
            // Same effect as the Host setter, but the result of Register is passed back to the
            // caller.
            _host = host;
            // The caller learns from this return value whether registration succeeded; the Host
            // setter discards the same result.
            return _host.Register(this);
        }

        /// <summary>
        /// Инициализация контрола карт
        /// </summary>
        /// <param name="configChanged">параметры подключения изменены</param>
        private void InitMapControl(bool configChanged)
        {
            // Reads the registration of the ActiveX component from HKEY_CLASSES_ROOT. The default
            // value of the InprocServer32 subkey is the library path. If the key is missing, only
            // the error message is set. If the key exists but the library file is absent, the
            // method ends without creating a control or setting a message.
            RegistryKey hkml = Registry.ClassesRoot;
            RegistryKey key = hkml.OpenSubKey(@"CLSID\{C37EB2D7-C445-4D25-9B81-3ACA09F9BC74}\InprocServer32", false);
            if (key != null)
            {
                // GetValue(null) reads the key's unnamed default value; that path is reused below
                // to look for wmdirect.dll in the same folder.
                string compPath = key.GetValue(null).ToString();
                if (File.Exists(compPath))
                {
                    try
                    {
                        // The control is created at most once; later calls (from SaveConfig) reuse
                        // the existing instance and only reconfigure it.
                        if (_mapControl == null)
                        {
                            CreateMapControl();
                        }

                        if (_mapControl != null)
                        {
                            // With configChanged false nothing else happens, so the connection,
                            // map file and active state stay as they were.
                            if (configChanged)
                            {
                                // The control is deactivated before NetMode and MPR are changed,
                                // and is reactivated only by a branch below that succeeds.
                                _mapControl.Active = false;
                                // The config's mode is copied first; the switch then handles the
                                // local modes, and the network modes pass through it untouched to
                                // the block after it.
                                _mapControl.NetMode = _config.TxNetMode;
                                switch (_mapControl.NetMode)
                                {
                                    case wmclient.TxNetMode.nmNONE:
                                        {
                                            // nmNONE means no mode was chosen, so the control
                                            // stays inactive and this message is shown instead of
                                            // a map.
                                            _errorMessage = "Компонент Резидент не настроен.\r\nВ настройках программы необходимо указать сетевой режим работы компонента Резидент ActiveX.";
                                        }
                                        break;
                                    case wmclient.TxNetMode.nmOLE:
                                    case wmclient.TxNetMode.nmMTX:
                                        {
                                            // The OLE and MTX modes need a second CLSID to be
                                            // registered; only its presence is checked here, not
                                            // its server file.
                                            RegistryKey hklEx = hkml.OpenSubKey(@"CLSID\{54F3578F-1DD5-4CF7-960B-F3F2FDE14619}\InprocServer32", false);
                                            if (hklEx != null)
                                            {
                                                // In the local modes the map is the file named by
                                                // MapCurr; the control is activated only when that
                                                // file exists.
                                                if (File.Exists(_config.MapCurr))
                                                {
                                                    _mapControl.MPR = _config.MapCurr;
                                                    _mapControl.Active = true;
                                                }
                                                else
                                                {
                                                    _errorMessage = "Не найден файл карты.";
                                                }
                                            }
                                            else
                                            {
                                                _errorMessage = "COM сервер Резидент не установлен.\r\nДля использования данного режима произведите установку COM сервера согласно документации Резидент.";
                                            }
                                        }
                                        break;
                                    case wmclient.TxNetMode.nmDirect:
                                        {
                                            // Direct mode needs wmdirect.dll in the same folder as
                                            // the registered ActiveX library. For example, a
                                            // library at C:\X\lib.ocx makes this
                                            // C:\X\wmdirect.dll.
                                            string dllPath = Path.Combine(Path.GetDirectoryName(compPath), "wmdirect.dll");
                                            if (File.Exists(dllPath))
                                            {
                                                if (File.Exists(_config.MapCurr))
                                                {
                                                    _mapControl.MPR = _config.MapCurr;
                                                    _mapControl.Active = true;
                                                }
                                                else
                                                {
                                                    _errorMessage = "Не найден файл карты.";
                                                }
                                                // Activates the control whenever the library exists,
                                                // whether or not the map file was found. If the file
                                                // is missing, the error text is still set, so the
                                                // success check below leaves it on screen.
                                                _mapControl.Active = true;
                                            }
                                            else
                                            {
                                                _errorMessage = "Не найдена бибилиотека wmdirect.dll\r\nУбедитесь, что картографическое ПО Резидент поддерживает данный режим работы.";
                                            }
                                        }
                                        break;
                                }

                                // Only these three network modes connect to a server;
                                // SetConnection copies the host, port and proxy values before the
                                // aliases are requested.
                                if (_config.TxNetMode == wmclient.TxNetMode.nmTTCP ||
                                    _config.TxNetMode == wmclient.TxNetMode.nmHTTP ||
                                    _config.TxNetMode == wmclient.TxNetMode.nmRTMP)
                                {
                                    SetConnection();
                                    try
                                    {
                                        // This text is drawn at once by ForceRedraw, because the
                                        // alias request that follows must finish before any normal
                                        // paint message is handled.
                                        _errorMessage = "Подключение к картографическому серверу Резидент. Пожалуйста подождите...";
                                        ForceRedraw();

                                        // GetAliases(0) returns one alias per CRLF-separated line,
                                        // and blank lines are dropped. For example, "a\r\nb\r\n"
                                        // gives ["a", "b"], and the map is set to "a". An empty
                                        // reply leaves MPR unchanged.
                                        string alliases = _mapControl.GetAliases(0);
                                        var aliasesList = alliases.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                                        if (aliasesList.Length > 0)
                                        {
                                            _mapControl.MPR = aliasesList[0];
                                        }
                                        // Activates the control even when the alias list was
                                        // empty.
                                        _mapControl.Active = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Only errors whose text contains "NetError 552" become a
                                        // connection message here. Any other exception is rethrown
                                        // to the outer catch, which shows its raw message instead.
                                        if (ex.Message.Contains("NetError 552"))
                                        {
                                            _errorMessage = "Не удалось подключится к картографическому серверу Резидент.\r\nПроверьте настройки подключения.\r\n" + ex.Message;
                                            _logger.Error(ex);
                                            ForceRedraw();
                                        }
                                        else
                                        {
                                            throw;
                                        }
                                    }
                                }

                                // Success clears the error and makes the control visible again,
                                // undoing the hiding done by OnPaint and ForceRedraw while a
                                // message was set.
                                if (_mapControl.Active)
                                {
                                    _errorMessage = string.Empty;
                                    _mapControl.Visible = true;
                                }
                                else
                                {
                                    // The control is still inactive, so the error text set above
                                    // is painted in its place.
                                    ForceRedraw();
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure during creation or configuration is shown as the exception
                        // message and logged, so the constructor and SaveConfig do not throw from
                        // here.
                        _errorMessage = e.Message;
                        _logger.Error(e);
                        ForceRedraw();
                    }
                }
            }
            else
            {
                // The same text is written to the log and shown in the control.
                _logger.Info("Картографический компонет ActiveX Резидент не зарегестрирован в системе.\r\nПроизведите установку компонента согласно инструкции ПО Резидент.");
                _errorMessage = "Картографический компонет ActiveX Резидент не зарегестрирован в системе.\r\nПроизведите установку компонента согласно инструкции ПО Резидент.";
                ForceRedraw();
            }
        }

        /// <summary>
        /// создание контрола Резидент
        /// </summary>
        private void CreateMapControl()
        {
            // Mirrors designer-generated setup: the ActiveX persisted state (OcxState) is read
            // from this class's embedded resources under the key "_mapControl.OcxState".
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ResidentMapControl));
            _mapControl = new Axwmclient.AxWMClientX();
            ((System.ComponentModel.ISupportInitialize)(_mapControl)).BeginInit();
            // Layout is suspended while the child is configured and resumed after EndInit, so the
            // control is laid out once.
            SuspendLayout();
            // 
            // _mapControl
            // 
            _mapControl.Dock = DockStyle.Fill;
            _mapControl.Location = new Point(0, 0);
            _mapControl.Name = "_mapControl";
            _mapControl.OcxState = ((AxHost.State)(resources.GetObject("_mapControl.OcxState")));
            // The size is taken from the parent when it has a positive area, and falls back to
            // 200×200 otherwise. DockStyle.Fill resizes the control to this UserControl once
            // layout runs.
            if ((Parent != null) && (Parent.Width > 0) && (Parent.Height > 0))
            {
                _mapControl.Size = new Size(Parent.Width, Parent.Height);
            }
            else
            {
                _mapControl.Size = new Size(200, 200);
            }
            _mapControl.TabIndex = 0;
            // The ActiveX control becomes the only child of this UserControl, which is why OnPaint
            // must hide it before the error text can be seen.
            Controls.Add(_mapControl);
            Name = "ResidentMapControl";
            ((System.ComponentModel.ISupportInitialize)(_mapControl)).EndInit();
            ResumeLayout(false);

            // These properties are set after EndInit and ResumeLayout, so they apply to the
            // initialized control.
            _mapControl.DrawScale = true;
            // The scroll tool is the resting tool; the mouse handlers switch to the rectangle tool
            // only while a select-window drag is under way.
            _mapControl.CurrentTool = wmclient.TxMapTool.mtScroll;
            // OnUserDraw is the hook through which the SelfDraw event and the drag rectangle are
            // painted over the map.
            _mapControl.OnUserDraw += MapControlOnUserDraw;
            // The ActiveX control receives the mouse input, so these handlers and not the
            // UserControl's own mouse events drive all mouse behaviour.
            _mapControl.OnMouseMove += MapControlOnMouseMove;
            _mapControl.OnViewChange += MapControlOnViewChange;
            _mapControl.OnDblClick += MapControlOnDblClick;
            _mapControl.OnMouseDown += MapControlOnMouseDown;
            _mapControl.OnMouseUp += MapControlOnMouseUp;
            _mapControl.OnClick += MapControlOnClick;
        }

        /// <summary>
        /// указывает что теущий контрол находится в wpf контроле
        /// </summary>
        public bool IsWpfControl
        {
            // Always false: this is a WinForms control.
            get { return false; }
        }

        /// <summary>
        /// Заполнение списка карт
        /// </summary> 
        public void InitMapList()
        {
            // Does nothing until AddMapControls has created the combo box.
            if (_comboBoxMapType != null && _comboBoxMapType.ComboBox != null)
            {
                _comboBoxMapType.ComboBox.SuspendLayout();
                // Clearing first lets this run again without duplicating entries.
                _comboBoxMapType.Items.Clear();
                try
                {
                    string selectMap = null;
                    // Only TTCP and HTTP list server aliases. RTMP, like the local modes, lists
                    // the maps named in the config.
                    if (_config.TxNetMode == wmclient.TxNetMode.nmTTCP || _config.TxNetMode == wmclient.TxNetMode.nmHTTP)
                    {
                        // While an error is shown, or before the control exists, no server request
                        // is made and the combo stays empty.
                        if (string.IsNullOrEmpty(_errorMessage) && _mapControl != null)
                        {
                            string alliases = _mapControl.GetAliases(0);
                            var aliasesList = alliases.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            if (aliasesList.Length > 0)
                            {
                                // Filling the list also switches the control to the first alias,
                                // even if the config names another map. The combo selection made
                                // below does not change the map back.
                                _mapControl.MPR = aliasesList[0];
                            }
                            _comboBoxMapType.Items.AddRange((object[])aliasesList);
                            // The entry equal to MapCurr is remembered so it can be preselected.
                            // If no entry matches, the first item is selected instead.
                            for (int i = 0; i < aliasesList.Length; i++)
                            {
                                if (_config.MapCurr == aliasesList[i])
                                {
                                    selectMap = aliasesList[i];
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var mapInfo in _config.Maps)
                        {
                            // The ListViewItem carries the MapInfo in its Tag, but only its text
                            // is added to the combo, so the selection handler has to look the map
                            // up again by name.
                            var item = new ListViewItem(mapInfo.Name) { Tag = mapInfo };
                            _comboBoxMapType.Items.Add(item.Text);
                            //выделение выбранной карты по умолчанию
                            MapInfo info = _config.Maps.Find(o => o.Name == item.Text);
                            if (_config.MapCurr == info.Path)
                            {
                                selectMap = item.Text;
                            }
                        }
                    }

                    // Setting SelectedItem or SelectedIndex in code does not raise DropDownClosed,
                    // so this selection never reloads the map; only a user closing the drop-down
                    // does.
                    if (selectMap != null)
                    {
                        _comboBoxMapType.SelectedItem = selectMap;
                    }
                    else
                    {
                        if (_comboBoxMapType.Items.Count > 0)
                        {
                            _comboBoxMapType.SelectedIndex = 0;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors while filling are logged, and the combo keeps whatever items were
                    // added before the failure.
                    _logger.Error("InitMapList: " + e.Message);
                }

                // Reached even after a logged exception, so the layout suspended above is always
                // resumed.
                _comboBoxMapType.ComboBox.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Установка параметров подключения
        /// </summary>
        private void SetConnection()
        {
            // Copies the connection settings of the configured network mode into the ActiveX
            // control; it does not activate it.
            switch (_config.TxNetMode)
            {
                case wmclient.TxNetMode.nmTTCP:
                    _mapControl.NetMode = wmclient.TxNetMode.nmTTCP;
                    // TTCP copies all four connection values as they are, including nulls.
                    _mapControl.Host = _config.Host;
                    _mapControl.Port = _config.Port;
                    _mapControl.ProxyServer = _config.ProxyServer;
                    _mapControl.ProxyPort = _config.ProxyPort;
                    break;
                case wmclient.TxNetMode.nmHTTP:
                    _mapControl.NetMode = wmclient.TxNetMode.nmHTTP;
                    // A null Host leaves the host already set on the control in place.
                    if (_config.Host != null)
                    {
                        _mapControl.Host = _config.Host;
                    }
                    _mapControl.Port = _config.Port;
                    _mapControl.ProxyServer = _config.ProxyServer;
                    // The proxy port is copied only when a proxy server is set.
                    if (_mapControl.ProxyServer != null)
                    {
                        _mapControl.ProxyPort = _config.ProxyPort;
                    }
                    break;
                case wmclient.TxNetMode.nmRTMP:
                    _mapControl.NetMode = wmclient.TxNetMode.nmRTMP;
                    // RTMP copies only the port; host and proxy keep their previous values on the
                    // control.
                    _mapControl.Port = _config.Port;
                    break;
                default:
                // Any other mode just sets NetMode and copies no connection values.
                _mapControl.NetMode = _config.TxNetMode;
                break;
            }
        }

        /// <summary>
        /// Действие на отпускание любой клавиши мыши
        /// </summary>
        private void MapControlOnMouseUp(object sender, Axwmclient.IWMClientXEvents_OnMouseUpEvent e)
        {
            // Every release returns the tool to scrolling, undoing the rectangle tool chosen on
            // press for select-window mode.
            _mapControl.CurrentTool = wmclient.TxMapTool.mtScroll;
            if (e.button == wmclient.TxMouseButton.mbLeft)
            {
                // Clearing the flag ends the drag state checked by MapControlOnMouseMove and
                // MapControlOnUserDraw.
                _leftMouseDown = false;
                if (_mouseAction != null)
                {
                    _mouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonUp, e.x, e.y));
                }
            }

            if (_mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow)
            {
                _mapControl.CurrentTool = wmclient.TxMapTool.mtScroll;
            }

            // The right-button flag is cleared here; ZoomSelectedLocation also clears it after a
            // zoom.
            if (e.button == wmclient.TxMouseButton.mbRight)
            {
                _rightMouseDown = false;
                if (_mouseAction != null)
                {
                    _mouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_RButtonUp, e.x, e.y));
                }
            }

            // зумирование по выделенной рамке
            if ((e.button == wmclient.TxMouseButton.mbLeft && _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow) ||
                (e.button == wmclient.TxMouseButton.mbRight && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))
            {
                // Zooming needs a frame with non-zero width and height. For example, a press at
                // (10,10) and release at (10,50) has zero width, so the view is not changed.
                if (Math.Abs(_beginZoomPoint.X - _endZoomPoint.X) > 0 && Math.Abs(_beginZoomPoint.Y - _endZoomPoint.Y) > 0)
                {
                    ZoomSelectedLocation();
                }
            }

            // Resets the cursor set to Hand or Cross on press or move.
            Cursor = Cursors.Arrow;

            //выделение объектов
            if ((e.button == wmclient.TxMouseButton.mbLeft && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
                (e.button == wmclient.TxMouseButton.mbRight && _mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow))
            {
                // MouseSelect is raised only when someone subscribes. With no map layers, Dev2Geo
                // returns 0,0 for both corners.
                if (_mouseSelect != null)
                {
                    double lat0, lon0, lat1, lon1;
                    // Both frame corners are converted with Dev2Geo and passed as south, west,
                    // north, east, whatever the direction of the drag.
                    Dev2Geo(_beginZoomPoint.X, _beginZoomPoint.Y, out lat0, out lon0);
                    Dev2Geo(_endZoomPoint.X, _endZoomPoint.Y, out lat1, out lon1);
                    // Min and max give a frame with south ≤ north and west ≤ east. For example,
                    // corners (60.1, 30.5) and (59.9, 30.2) give 59.9, 30.2, 60.1, 30.5.
                    _mouseSelect(this, new MouseSelectEventArgs(Math.Min(lat0, lat1), Math.Min(lon0, lon1), Math.Max(lat0, lat1), Math.Max(lon0, lon1)));
                }
            }
        }

        /// <summary>
        /// Действие на нажатие любой клавиши мыши
        /// </summary>
        private void MapControlOnMouseDown(object sender, Axwmclient.IWMClientXEvents_OnMouseDownEvent e)
        {
            if (e.button == wmclient.TxMouseButton.mbLeft)
            {
                // A left press starts the drag at the press point, with the end point equal to it,
                // so a release without movement gives an empty frame and no zoom.
                _leftMouseDown = true;
                _beginZoomPoint = new Point(e.x, e.y);
                _endZoomPoint = new Point(e.x, e.y);
                // Stored for MapControlOnDblClick, which receives no coordinates of its own.
                _lastClickPoint.X = e.x;
                _lastClickPoint.Y = e.y;
                Cursor = Cursors.Hand;
                if (_mouseAction != null)
                {
                    _mouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDown, e.x, e.y));
                }
            }

            if (_mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow)
            {
                // Switches the ActiveX control to its rectangle tool for a select-window drag;
                // MapControlOnMouseUp switches back to scrolling.
                _mapControl.CurrentTool = wmclient.TxMapTool.mtUserRect;
            }

            if (e.button == wmclient.TxMouseButton.mbRight)
            {
                // The right press only raises the event here; the drag anchor for right-button
                // modes is set below.
                _rightMouseDown = true;
                if (_mouseAction != null)
                {
                    _mouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_RButtonDown, e.x, e.y));
                }
            }

            // сохраняем координаты
            _curMousePoint = new Point(e.x, e.y);
            // если ЛКМ + выделение по рамке или ПКМ + выделение по рамке/зумирование по рамке
            if (((_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
                 (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
                 (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow)))
            {
                // Re-anchors the frame at the press point for right-button select or zoom and for
                // left-button select; the Cross cursor marks a frame drag.
                _beginZoomPoint = _curMousePoint;
                _endZoomPoint = _curMousePoint;
                Cursor = Cursors.Cross;
            }
            // The overridden Refresh clears any selection on the map on every press, including one
            // made by MarkObject.
            Refresh();
        }

        /// <summary>
        /// Действие на двойное нажатие любой клавиши мыши
        /// </summary>
        private void MapControlOnDblClick(object sender, EventArgs e)
        {
            // Always reported as a left double click at the last left press, because the ActiveX
            // event carries neither a button nor a position.
            var ne = new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDblClk, _lastClickPoint.X, _lastClickPoint.Y);
            if (_mouseAction != null)
            {
                _mouseAction(this, ne);
            }

            // Restores the default cursor after a double click.
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Действие на перемещение курсора мыши на компоненте
        /// </summary>
        private void MapControlOnMouseMove(object sender, Axwmclient.IWMClientXEvents_OnMouseMoveEvent e)
        {
            // если нажата правая кнопка и выделена действия перемещения карты или зумирования области
            _curMousePoint = new Point(e.x, e.y);
            // These three combinations track a frame while the mouse moves. A right-button drag in
            // move mode also updates the end point here.
            if ((_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeMove) ||
                (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
                (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))
            {
                Point currPoint = new Point(e.x, e.y);
                Cursor = Cursors.Cross;
                // The end point is clamped to the control's area. For example, with Width 400, x =
                // -5 becomes 0 and x = 420 becomes 400, so the zoom frame cannot leave the view.
                if (currPoint.Y < 0) currPoint.Y = 0;
                if (currPoint.X < 0) currPoint.X = 0;
                if (currPoint.Y > Height) currPoint.Y = Height;
                if (currPoint.X > Width) currPoint.X = Width;

                // IsReallyEmptyPoint is true only when both coordinates are negative, and end
                // points always come from mouse positions, so the control is in practice
                // invalidated on every move.
                if (!IsReallyEmptyPoint(_endZoomPoint))
                {
                    Invalidate(false);
                }
                _endZoomPoint = currPoint;
            }
            else
            {
                // A left drag in move or zoom-window mode shows the hand cursor. Any other move
                // without a frame drag shows the arrow.
                if (_leftMouseDown && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeMove || _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow))
                {
                    Cursor = Cursors.Hand;
                }
                else
                {
                    Cursor = Cursors.Arrow;
                }
            }

            // MouseMove is raised on every movement, whether or not a button is held.
            if (_mouseAction != null)
            {
                _mouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_MouseMove, e.x, e.y));
            }
        }

        /// <summary>
        /// обработчик события клик Резидента (просто перерисовать)
        /// </summary>
        private void MapControlOnClick(object sender, EventArgs e)
        {
            // A plain click only redraws, and through the overridden Refresh this also clears any
            // selection on the map.
            Refresh();
        }

        /// <summary>
        /// Проверка установления координат
        /// </summary>
        /// <param name="pt">координаты</param>
        /// <returns>установлены ли координаты</returns>
        private static bool IsReallyEmptyPoint(Point pt)
        {
            // Only a point with both coordinates negative counts as empty: (-1,-1) is empty, while
            // (-1,5) and (0,0) are not.
            if (pt.X < 0 && pt.Y < 0) return true;
            return false;
        }

        /// <summary>
        /// Настройки карт
        /// </summary>
        public IMapControlConfig MapControlConfig
        {
            get
            {
                // Hands out the live config object, so a caller's changes act on it directly,
                // without the clone used by SettingsView.
                return _config;
            }
            set
            {
                // A config of any other IMapControlConfig type throws InvalidCastException.
                // Assigning here does not reconnect; that happens only through SaveConfig.
                _config = (ResidentMapsConfig) value;
            }
        }

        /// <summary>
        /// контрол
        /// </summary>
        public Control Control { get { return this; } }

        /// <summary>
        /// возвращает список карт
        /// </summary>
        /// <param name="maplist">карты</param>
        public int GetMapList(out string[] maplist)
        {
            // Always returns an empty array and -1; the toolbar combo box is the place where the
            // map list is kept.
            maplist = new string[0];
            return -1;
        }

        public MapType MapType
        {
            // Always reports the Resident map type.
            get { return MapType.Resident; }
        }

        /// <summary>
        /// Заголовок карты
        /// </summary>
        /// <returns>название карты</returns>
        public string DisplayName
        {
            // Both DisplayName and MapName return the plugin title from resources, not the name of
            // the loaded map.
            get { return _componentName; }
        }

        /// <summary>
        /// Получения ссылки на карту
        /// </summary>
        /// <returns>ссылка на карту</returns>
        public string MapName
        {
            get { return _componentName; }
            // Assignments are ignored, so MapName keeps returning the plugin title.
            set { }
        }

        /// <summary>
        /// Состояние - подключена ли карта
        /// </summary>
        /// <returns>подключена ли карта</returns>
        public int MapAttached
        {
            // Always reports an attached map, whether or not the ActiveX control was created or
            // connected.
            get { return 1; }
        }

        /// <summary>
        /// Масштаб
        /// </summary>
        public double CurScale { get { return _mapControl.Zoom / (_mapControl.Width / 96.0 * 2.54 / 100.0); } set { _mapControl.Zoom = value * _mapControl.Width / 96.0 * 2.54 / 100.0; } }

        /// <summary>
        /// Преобразование координат из экрана в геоданные
        /// </summary>
        /// <param name="x">горизонталь</param>
        /// <param name="y">вертикаль</param>
        /// <param name="lat">широта</param>
        /// <param name="lon">долгота</param>
        public void Dev2Geo(int x, int y, out double lat, out double lon)
        {
            // Converts in three steps through the first layer: screen point to map coordinates,
            // then to that layer's geo coordinates, then to WGS. With no layers the result is 0,0.
            if (_mapControl.Map.LayersCount > 0)
            {
                wmclient.ScreenPointClass pnts = new wmclient.ScreenPointClass();
                pnts.x = x;
                pnts.y = y;

                var geo = _mapControl.Map.ScreenToMap(pnts);
                geo = ((wmclient.ILayer)_mapControl.Map.Layers[0]).MapToGeo(geo);
                wmclient.RealPoint wgs = ((wmclient.ILayer)_mapControl.Map.Layers[0]).LocalToWGS(geo);
                // The WGS point stores longitude in x and latitude in y, so they are swapped into
                // the lat, lon order of the out parameters.
                lat = wgs.y;
                lon = wgs.x;
                return;
            }

            lat = 0.0;
            lon = 0.0;
        }

        /// <summary>
        /// Перерисовка
        /// </summary>
        public override void Refresh()
        {
            // Unlike Control.Refresh, the base method is not called, so this UserControl is not
            // repainted. Any selection on the map is cleared, and the ActiveX control is asked to
            // redraw with the ifMap flag. During disposal, or before the control exists, nothing
            // happens.
            if (!Disposing && _mapControl != null)
            {
                // сбрасываем выделение
                _mapControl.Map.ClearSelection();

                _mapControl.InvalidateMap((int)wmclient.TxInvalidateFlags.ifMap);
            }
        }

        /// <summary>
        /// Преобразование координат из геоданных в экранные
        /// </summary>
        /// <param name="lat">широта</param>
        /// <param name="lon">долгота</param>
        /// <param name="x">горизонталь</param>
        /// <param name="y">вертикаль</param>
        public void Geo2Dev(double lat, double lon, out int x, out int y)
        {
            // Zero is returned when there are no layers, which cannot be told apart from a real
            // point at the top-left corner.
            x = 0;
            y = 0;
            if (_mapControl.Map.LayersCount > 0)
            {
                // Mirrors Dev2Geo in reverse through the same first layer: WGS to local, then geo
                // to map, then map to screen.
                var geo = _mapControl.Map.Layers[0];

                var gd = new wmclient.RealPointClass();
                // As in Dev2Geo, longitude goes to x and latitude to y.
                gd.x = lon;
                gd.y = lat;
                var map = ((wmclient.ILayer) geo).WGSToLocal(gd);
                map = _mapControl.Map.Layers[0].GeoToMap(map);
                var screen = _mapControl.Map.MapToScreen(map);

                x = screen.x;
                y = screen.y;
            }
        }

        /// <summary>
        /// Центр карты в координатах
        /// </summary>
        /// <param name="lat">широта</param>
        /// <param name="lon">долгота</param>
        public void SetGeoCenter(double lat, double lon)
        {
            // The ActiveX control recentres only by screen position, so the geographic point is
            // converted first. With no layers, Geo2Dev gives 0,0 and the view is recentred on the
            // top-left corner.
            int x, y;
            Geo2Dev(lat, lon, out x, out y);
            _mapControl.Map.RecenterByScreen(x, y);
        }

        /// <summary>
        /// данные полигона
        /// </summary>
        /// <returns>полигон</returns>
        public GeoFrame GetGeoFrame()
        {
            // Returns the same fixed frame on every call, whatever part of the map is shown.
            var result = new GeoFrame
                           {
                               NorthLat = 90,
                               SouthLat = 0,
                               WestLon = 0,
                               EastLon = 179.9
                           };
            return result;
        }

        /// <summary>
        /// Добавить
        /// </summary>
        /// <param name="path">путь</param>
        public void AddMap(string path) { }

        /// <summary>
        /// Интегральное измерение
        /// </summary>
        /// <param name="dist">расстояния</param>
        /// <returns>измерение</returns>
        public double GetMeasure(double[] dist) { return 0; }

        /// <summary>
        /// Получение информации о карте
        /// </summary>
        /// <param name="typeMap">тип</param>
        /// <param name="scale">масштаб</param>
        /// <param name="paGeoFrame">рамка</param>
        /// <param name="paMetreFrame">метры</param>
        public void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame)
        {
            // Fixed values: the scale is always 15 and both frames are four zeros, whatever the
            // current view is.
            typeMap = MapType.Resident;
            scale = 15;
            paGeoFrame = new double[4];
            paMetreFrame = new double[4];
        }

        /// <summary>
        /// Ближайший адрес
        /// </summary>
        /// <param name="lat">широта</param>
        /// <param name="lon">долгота</param>
        /// <returns>адрес</returns>
        public string FindNearestAddress(double lat, double lon)
        {
            // Without layers there is nothing to search, so an empty string is returned.
            if (_mapControl.Map.LayersCount == 0)
            {
                return string.Empty;
            }

            var layer = _mapControl.Map.Layers[0];
            var gd = new wmclient.RealPointClass();
            gd.x = lon;
            gd.y = lat;
            // The WGS point is converted into map coordinates once, through the first layer, and
            // the same point is used for every layer searched below.
            var map = ((wmclient.ILayer)layer).WGSToLocal(gd);
            map = _mapControl.Map.Layers[0].GeoToMap(map);

            int layerCount = _mapControl.Map.LayersCount;
            // First pass: in layers named SpbLO_house_a, NearestObjects is called with the
            // arguments 5 and 500, and the first record with a non-blank adres_full field is
            // returned.
            for (int i = 0; i < layerCount; i++)
            {
                var edges = _mapControl.Map.Layers[i];
                if (edges.Name == "SpbLO_house_a")
                {
                    var coll = edges.Table.NearestObjects(map, 5, 500);
                    for (int j = 0; j < coll.Count; j++)
                    {
                        var dat = coll.records[j];
                        for (int k = 0; k < dat.FieldsCount; k++)
                        {
                            var field = dat.Fields[k];
                            if (field.Name == "adres_full")
                            {
                                // The field value is cast to string, and Trim is called on it only
                                // to test for blank content; the untrimmed value is what gets
                                // returned.
                                string result = (string)dat.FieldValues[k];
                                if (!string.IsNullOrEmpty(result.Trim()))
                                {
                                    return result;
                                }
                            }
                        }
                    }
                }
            }

            // Second pass, used only when no house address was found: layers named SpbLO_town_a
            // are searched with the arguments 2 and 5000, and the first non-blank name_full is
            // returned.
            for (int i = 0; i < layerCount; i++)
            {
                var edges = _mapControl.Map.Layers[i];
                if (edges.Name == "SpbLO_town_a")
                {
                    var coll = edges.Table.NearestObjects(map, 2, 5000);
                    for (int j = 0; j < coll.Count; j++)
                    {
                        var dat = coll.records[j];
                        for (int k = 0; k < dat.FieldsCount; k++)
                        {
                            var field = dat.Fields[k];
                            if (field.Name == "name_full")
                            {
                                string result = (string)dat.FieldValues[k];
                                if (!string.IsNullOrEmpty(result.Trim()))
                                {
                                    return result;
                                }
                            }
                        }
                    }
                }
            }

            // An empty string means neither pass found a non-blank name.
            return "";
        }

        /// <summary>
        /// Поиск адреса
        /// </summary>
        /// <param name="address">адрес</param>
        /// <param name="lat">широта</param>
        /// <param name="lon">долгота</param>
        /// <returns>найден ли</returns>
        public int SearchAddress(string address, out double lat, out double lon)
        {
            // Returns 1 on success and 0 otherwise; on every failure path both coordinates are set
            // to 0.
            if (_mapControl.Map.LayersCount == 0)
            {
                lat = 0;
                lon = 0;
                return 0;
            }

            //поиск по дому
            if (!address.Contains("ДОМ"))
            {
                // Text without the substring "ДОМ" is matched as a whole against the
                // adres_full_index field of layer SpbLO_house_p.
                var houseLayer = _mapControl.Map.Layers["SpbLO_house_p"];
                var houseCursor = houseLayer.Table.CreateCursor();
                houseCursor.AddCondition("adres_full_index", address);
                var houseCollection = houseCursor.GetResults();

                if (houseCollection.Count == 0)
                {
                    lat = 0;
                    lon = 0;
                    return 0;
                }

                // The centre of the first matching feature that converts is used. Only MapToGeo is
                // applied here, without the LocalToWGS step used by Dev2Geo, and y is returned as
                // latitude.
                for (int i = 0; i < houseCollection.Count; i++)
                {
                    var feature = houseCollection.records[i].Feature;
                    var geo = feature.Center;
                    geo = ((wmclient.ILayer)_mapControl.Map.Layers[0]).MapToGeo(geo);
                    if (geo != null)
                    {
                        lon = geo.x;
                        lat = geo.y;
                        return 1;
                    }
                }

                lat = 0;
                lon = 0;
                return 0;
            }

            //поиск по улице
            var streetParams = address.Split(',');
            // This branch needs at least three comma-separated parts, used as street, house and
            // town; any other text falls through and returns 0.
            if (streetParams.Length > 2)
            {
                var street = streetParams[0].Trim(); //Улица
                // A house part of exactly three characters after trimming, such as a bare "ДОМ",
                // carries no number, so no search is made.
                if (streetParams[1].Trim().Length == 3)
                {
                    lat = 0;
                    lon = 0;
                    return 0;
                }

                // The first 4 characters of the untrimmed part are skipped. This assumes one
                // leading space plus a 3-character prefix. A non-numeric rest gives no
                // result.
                int house; //Дом
                // For " ДОМ 12" the rest after the skipped characters is " 12", and int.TryParse
                // accepts the leading space, giving 12.
                if (!int.TryParse(streetParams[1].Substring(4), out house))
                {
                    lat = 0;
                    lon = 0;
                    return 0;
                }
                var town = streetParams[2].Trim(); //Город

                // Streets are searched by a like-condition on the text field of layer
                // SpbLO_road_full_3; the two boolean arguments are passed through to the ActiveX
                // cursor as they stand.
                var townLayer = _mapControl.Map.Layers["SpbLO_road_full_3"];
                var townCursor = townLayer.Table.CreateCursor();
                townCursor.AddLikeCondition("text", street, false, true);
                var townCollection = townCursor.GetResults();
                if (townCollection.Count == 0)
                {
                    lat = 0;
                    lon = 0;
                    return 0;
                }

                for (int i = 0; i < townCollection.Count; i++)
                {
                    // Among the matching streets, only those whose adm2 field equals the town part
                    // exactly are used; the comparison is case-sensitive and no trimming is done
                    // on the field value.
                    if (town == (string)townCollection.records[i].FieldValues["adm2"])
                    {
                        int obj = Convert.ToInt32(townCollection.records[i].FieldValues["OBJ_COD"]);
                        var houseLayer = _mapControl.Map.Layers["SpbLO_house_p"];
                        var houseCursor = houseLayer.Table.CreateCursor();
                        // Houses are tied to a street through the shared OBJ_COD value.
                        houseCursor.AddCondition("OBJ_COD", obj);

                        var houseCollection = houseCursor.GetResults();
                        // The search stops with 0 at the first matching street that has no houses;
                        // later streets with the same name and town are not tried.
                        if (houseCollection.Count == 0)
                        {
                            lat = 0;
                            lon = 0;
                            return 0;
                        }

                        for (int j = 0; j < houseCollection.Count; j++)
                        {
                            // Both sides are compared as strings, so house 12 matches an adres of
                            // "12" but not "12А" or "012".
                            if (house.ToString() == houseCollection.records[j].FieldValues["adres"].ToString())
                            {
                                var feature = houseCollection.records[j].Feature;
                                var geo = feature.Center;
                                // As in the branch above, only MapToGeo is applied, and x and y
                                // become longitude and latitude.
                                geo = ((wmclient.ILayer)_mapControl.Map.Layers[0]).MapToGeo(geo);
                                lon = geo.x;
                                lat = geo.y;
                                return 1;
                            }
                        }
                    }
                }
            }

            lat = 0;
            lon = 0;
            return 0;
        }

        /// <summary>
        /// Поиск
        /// </summary>
        /// <param name="context">запрос</param>
        /// <returns>таблица</returns>
        public DataTable Search(string context) { return null; }

        /// <summary>
        /// обзор карты
        /// </summary>
        public void Overview()
        {
            try
            {
                if (_mapControl.Map.LayersCount > 0)
                {
                    // The bounds of the first layer's table define the extent to centre on; they
                    // are in map coordinates, so both corners are converted to screen points
                    // below.
                    var bound = ((wmclient.IDbTable)_mapControl.Map.Layers[0].Table).Bounds;
                    var ll = new wmclient.RealPointClass();
                    ll.x = bound.minx;
                    ll.y = bound.miny;
                    wmclient.RealPoint lp = ll;

                    var ur = new wmclient.RealPointClass();
                    ur.x = bound.maxx;
                    ur.y = bound.maxy;
                    wmclient.RealPoint up = ur;

                    var ss = _mapControl.Map.MapToScreen(lp);
                    var se = _mapControl.Map.MapToScreen(up);

                    var pnt = new wmclient.ScreenPointClass();
                    // The midpoint is computed in screen pixels. For example, corners at (100,400)
                    // and (500,0) give the centre (300,200).
                    pnt.x = Math.Min(se.x, ss.x) + Math.Abs(ss.x - se.x)/2;
                    pnt.y = Math.Min(se.y, ss.y) + Math.Abs(ss.y - se.y)/2;

                    _mapControl.Map.RecenterByScreen(pnt.x, pnt.y);
                    // The zoom is set to a fixed value after recentring, whatever the size of the
                    // layer extent.
                    _mapControl.Zoom = 140500;
                    // Redraws the layers so the new centre and zoom appear at once.
                    _mapControl.InvalidateMap((int)wmclient.TxInvalidateFlags.ifLayer);
                }
            }
            catch (Exception e)
            {
                // Failures, for example before the control exists, are logged and leave the view
                // unchanged.
                _logger.Error("Overview: "+e.Message);
            }
        }

        /// <summary>
        /// Приблизить
        /// </summary>
        public void ZoomIn()
        {
            // Halves the control's Zoom value. ZoomOut doubles it, and ZoomSelectedLocation also
            // divides it to move closer.
            _mapControl.Zoom = _mapControl.Zoom / 2;
        }

        /// <summary>
        /// Отдалить
        /// </summary>
        public void ZoomOut()
        {
            _mapControl.Zoom = _mapControl.Zoom * 2;
        }

        /// <summary>
        /// Информация по объектам прямоугольного выделения
        /// </summary>
        /// <param name="southLat">южная широта</param>
        /// <param name="westLon">западная долгота</param>
        /// <param name="northLat">северная широта</param>
        /// <param name="eastLon">восточная долгота</param>
        /// <returns>таблица</returns>
        public DataTable GetInfoRect(double southLat, double westLon, double northLat, double eastLon)
        {
            // The result has nine columns in a fixed order, ID, Text, Town, X, Y, MaxX, MaxY,
            // MinX, MinY, which callers read by name or position.
            int layerCount = _mapControl.Map.LayersCount;
            var data = new DataTable();
            var c1 = new DataColumn("ID", Type.GetType("System.Int32"));
            var c2 = new DataColumn("Text", Type.GetType("System.String"));
            var c3 = new DataColumn("Town", Type.GetType("System.String"));
            var c4 = new DataColumn("X", Type.GetType("System.Double"));
            var c5 = new DataColumn("Y", Type.GetType("System.Double"));
            var c6 = new DataColumn("MaxX", Type.GetType("System.Double"));
            var c7 = new DataColumn("MaxY", Type.GetType("System.Double"));
            var c8 = new DataColumn("MinX", Type.GetType("System.Double"));
            var c9 = new DataColumn("MinY", Type.GetType("System.Double"));

            data.Columns.AddRange(new[] { c1, c2, c3, c4, c5, c6, c7, c8, c9 });

            for (int i = 0; i < layerCount; i++)
            {
                var edges = _mapControl.Map.Layers[i];
                // Only layers named SpbLO_road_full_3 are read, and one row is added for every
                // record the cursor returns.
                if (edges.Name == "SpbLO_road_full_3")
                {
                    var townCursor = edges.Table.CreateCursor();
                    // The filter string is passed to the ActiveX cursor as it stands.
                    townCursor.SQLWhere = "WHERE name NOT NULL";
                    var townCollection = townCursor.GetResults();

                    for (int j = 0; j < townCollection.Count; j++)
                    {
                        // OBJ_COD is stored as the raw field value, and the DataTable converts it
                        // to the Int32 column type when the row is added.
                        var id = townCollection.records[j].FieldValues["OBJ_COD"];
                        var text = (string)townCollection.records[j].FieldValues["text"];
                        var town = (string)townCollection.records[j].FieldValues["adm2"];

                        var feature = townCollection.records[j].Feature;
                        var geo = feature.Center;
                        // The centre and the two bound corners are each converted with MapToGeo
                        // through the first layer, without a WGS step.
                        geo = ((wmclient.ILayer)_mapControl.Map.Layers[0]).MapToGeo(geo);


                        var pb = feature.Bounds;

                        var minll = new wmclient.RealPointClass();
                        minll.x = pb.minx;
                        minll.y = pb.miny;
                        wmclient.RealPoint minlp = minll;

                        var maxur = new wmclient.RealPointClass();
                        maxur.x = pb.maxx;
                        maxur.y = pb.maxy;
                        wmclient.RealPoint maxup = maxur;

                        minlp = ((wmclient.ILayer)_mapControl.Map.Layers[0]).MapToGeo(minlp);
                        maxup = ((wmclient.ILayer)_mapControl.Map.Layers[0]).MapToGeo(maxup);

                        // The upper-right corner fills MaxX and MaxY and the lower-left corner
                        // fills MinX and MinY, matching the column order set above.
                        data.Rows.Add(new object[] { id, text, town, geo.x, geo.y, maxup.x, maxup.y, minlp.x, minlp.y });

                    }
                }
            }

            return data;
        }

        /// <summary>
        /// выделить объект
        /// </summary>
        /// <param name="s">объект</param>
        public void Select(string s) { }

        /// <summary>
        /// выделить объект
        /// </summary>
        /// <param name="code">код объекта</param>
        /// <param name="param">тип</param>
        public void SelectObject(int code, int param) { }

        /// <summary>
        /// Получить объект
        /// </summary>
        /// <param name="code">код объекта</param>
        /// <returns>объект</returns>
        public IGisObject GetObject(int code) { return null; }

        /// <summary>
        /// Сохранение картинки карты
        /// </summary>
        /// <param name="fileName">имя файла</param>
        /// <param name="north">север</param>
        /// <param name="west">запад</param>
        /// <param name="south">юг</param>
        /// <param name="east">восток</param>
        /// <param name="w">ширина</param>
        /// <param name="h">высота</param>
        /// <param name="m">карта</param>
        public void GetBitmap(string fileName, double north, double west, double south, double east, int w, int h, int m)
        {
            // Captures this control at its current size with DrawToBitmap and writes it as BMP to
            // the given path, whatever the file extension.
            using (var b = new Bitmap(Width, Height))
            {
                DrawToBitmap(b, new Rectangle(0, 0, Width, Height));
                b.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }

        /// <summary>
        /// Создание маршрута
        /// </summary>
        /// <param name="mapName">карта</param>
        /// <returns>маршрут</returns>
        public IGISRoute CreateGWRoute(string mapName)
        {
            return null;
        }

        /// <summary>
        /// A single settings view is cached and reused until it is disposed; SaveConfig reads the
        /// edited config back from it.
        /// </summary>
        private MapSettingsView _settingsView;

        /// <summary>
        /// представление настроек карты
        /// </summary>
        public UserControl SettingsView
        {
            get
            {
                // A new view is created only when none exists yet or the previous one was
                // disposed, for example together with a closed settings dialog.
                if (_settingsView == null || _settingsView.IsDisposed)
                {
                    _settingsView = new MapSettingsView();
                }
                // Each read gives the view a fresh clone of the current config, so edits in the
                // view leave the live config alone until SaveConfig copies them back, and
                // reopening discards edits that were not saved.
                _settingsView.Config = (ResidentMapsConfig)_config.Clone();
                return _settingsView;
            }
            // Assignments are ignored; the view is always the one built by the getter.
            set { }
        }

        /// <summary>
        /// Информация по координатам
        /// </summary>
        /// <param name="lat">широта</param>
        /// <param name="lon">долгота</param>
        /// <returns>таблица</returns>
        public DataTable GetInfo(double lat, double lon)
        {
            return null;
        }

        /// <summary>
        /// показ скроллбаров
        /// </summary>
        public bool ShowScrollBars { get { return true; } set { } }

        /// <summary>
        /// Тип действия левой кнопки мыши на карте
        /// </summary>
        public GIS_MouseType MouseLeftType
        {
            get { return _mouseLeftType; }
            // The mouse handlers read this value on each event, so a change takes effect with the
            // next press, move or release.
            set { _mouseLeftType = value; }
        }

        /// <summary>
        /// Тип действия правой кнопки мыши на карте
        /// </summary>
        public GIS_MouseType MouseRightType
        {
            get { return _mouseRightType; }
            // The right button starts in zoom-window mode, matching the field's initial value.
            set { _mouseRightType = value; }
        }

        /// <summary>
        /// Поддержка рста
        /// </summary>
        public bool SupportRstCorrection { get { return false; } }

        /// <summary>
        /// Получить список типов графических объетов, с которыми работает карта.
        /// </summary>
        /// <returns></returns>
        public DataTable GetAliasCodes()
        {
            // Returns an empty table with no columns, while GetAliasAttributes returns null, so
            // callers must handle both forms.
            return new DataTable();
        }

        /// <summary>
        /// Получить атрибутивную подсказку
        /// </summary>
        /// <returns>таблица альясов карты</returns>
        public DataTable GetAliasAttributes()
        {
            return null;
        }

        /// <summary>
        /// Получить дополнительную информацию о метрики объекта.
        /// </summary>
        /// <param name="paLen">подпись</param>
        /// <param name="obj">объект, для которого нужно получить данные</param>
        /// <returns>метрика</returns>
        public double[] GetObjectMetrics(out object paLen, object obj)
        {
            // The out value is the boxed integer 0 and the metrics array is empty.
            paLen = 0;
            return new double[] { };
        }

        /// <summary>
        /// Подсветка объекта на карте (по ссылке на объект)
        /// </summary>
        /// <param name="obj">Ссылка  на карту</param>
        /// <param name="value">Цвет</param>
        public void MarkObject(object obj, int value)
        {
            // Any earlier selection is cleared first, so only one street is highlighted at a time.
            _mapControl.Map.ClearSelection();
            string streetName = (string)obj;
            // The text is split on parentheses. For example, "Nevsky (Town)" gives ["Nevsky ",
            // "Town", ""], so the street is "Nevsky" and the town is "Town"; without parentheses
            // only the street is used.
            var streetParams = streetName.Split(new[] {'(', ')'}); //Разделение имени и муниципального образвания
            object resData = null;

            string name = streetParams[0].Trim(); //Название улицы
            var townLayer = _mapControl.Map.Layers["SpbLO_road_full_3"];
            var townCursor = townLayer.Table.CreateCursor();
            // Like-condition search on the text field of SpbLO_road_full_3; the two boolean
            // arguments differ from those in SearchAddress and are passed through as they stand.
            townCursor.AddLikeCondition("text", name, false, false);
            var townCollection = townCursor.GetResults();

            if (townCollection.Count == 0)
            {
                return;
            }

            // With a town given, the last street record whose adm2 equals it is chosen; if none
            // matches, nothing is highlighted.
            if (streetParams.Length >= 2)
            {
                //разделение на улицы с одинаковыми названиями
                var town = streetParams[1].Trim();
                for (int i = 0; i < townCollection.Count; i++)
                {
                    if (town == (string) townCollection.records[i].FieldValues["adm2"])
                    {
                        resData = townCollection.records[i];
                    }
                }
            }
            else
            {
                //только одно совпадение
                resData = townCollection.records[0];
            }

            if (resData != null)
            {
                // The chosen record is selected in its layer and shown with the colour value
                // passed in. A later Refresh, which runs on every click and press, clears this
                // highlight.
                townLayer.Select((wmclient.DataRecord) resData);
                _mapControl.Map.ShowSelection(value, 0);
            }
        }

        /// <summary>
        /// Удалить маршрут
        /// </summary>
        /// <param name="obj">объект</param>
        public void DeletePoints(object obj) { }

        /// <summary>
        /// Добавление точки маршрута
        /// </summary>
        /// <param name="obj">маршрут</param>
        /// <param name="lat">широта</param>
        /// <param name="lon">долгота</param>
        /// <param name="pointType">тип</param>
        /// <param name="name">имя</param>
        /// <param name="index">индекс</param>
        public void AddPoint(object obj, double lat, double lon, GIS_RoutePointType pointType, string name, int index)
        {

        }

        /// <summary>
        /// расчет маршрута
        /// </summary>
        /// <param name="obj">маршрут</param>
        /// <returns>результат</returns>
        public int CalculateRoute(object obj)
        {
            // Always 0, as routing is not supported here.
            return 0;
        }

        /// <summary>
        /// маршруты
        /// </summary>
        /// <param name="obj">данные маршрута</param>
        /// <returns>таблица</returns>
        public DataTable GetRoute(object obj)
        {
            return null;
        }

        /// <summary>
        /// Получить тип транспортного средства
        /// </summary>
        /// <param name="obj">Ссылка на объект</param>
        /// <returns>Тип транспортного средства</returns>
        public string GetVehicleType(object obj)
        {
            return null;
        }

        /// <summary>
        /// Установить новый тип транспортного средства
        /// </summary>
        /// <param name="obj">Ссылка на объект</param>
        /// <param name="vehicleType">Новый тип транспортного средства</param>
        public void SetVehicleType(object obj, string vehicleType)
        {
        }

        /// <summary>
        /// Получить список типов транспортных средств
        /// </summary>
        /// <param name="obj">Ссылка на объект</param>
        /// <returns>Список доступных типов транспортных средств</returns>
        public System.Collections.Generic.List<string> GetVehicleTypes(object obj)
        {
            return null;
        }

        /// <summary>
        /// масштабирование по координатам полигона
        /// </summary>
        /// <param name="geoPoins">координаты полигона</param>
        public void ScaleMap(System.Collections.Generic.List<GeoPoint> geoPoins)
        {

        }

        /// <summary>
        /// перерисовка
        /// </summary>
        public void DoResize()
        {
        }

        /// <summary>
        /// Пакетное преобразование координат из геоданных в экранные координаты
        /// </summary>
        /// <param name="points">Список пар координат (lat, lon) в геоданных</param>
        /// <returns>Список пар координат (x, y) в экранных координатах</returns>
        public System.Collections.Generic.List<Point> BatchGeo2Dev(System.Collections.Generic.List<PointF> points)
        {
            // Each PointF is read as X = latitude and Y = longitude.
            var result = new System.Collections.Generic.List<Point>();
            try
            {
                foreach (var point in points)
                {
                    int x, y;
                    Geo2Dev(point.X, point.Y, out x, out y);
                    result.Add(new Point(x, y));
                }
            }
            catch (Exception ex)
            {
                // After a failure the points converted so far are still returned, so the result
                // can be shorter than the input.
                _logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Название карты
        /// </summary>
        /// <param name="file">файл</param>
        /// <returns>название</returns>
        public string GetMapName(string file)
        {
            // Always an empty string, for any file.
            return string.Empty;
        }

        /// <summary>
        /// Сохранение настроек в конфиг
        /// </summary>
        public void SaveConfig()
        {
            // Only these five connection fields decide whether the control reconnects; changing
            // the map list or MapCurr alone saves without reconnecting.
            var configChanged = false;
            // Without a settings view the live config is saved unchanged and no reconnect happens.
            if (_settingsView != null)
            {
                var tmp = _settingsView.Config;
                if (tmp.Host != _config.Host ||
                    tmp.Port != _config.Port ||
                    tmp.ProxyServer != _config.ProxyServer ||
                    tmp.ProxyPort != _config.ProxyPort ||
                    tmp.TxNetMode != _config.TxNetMode)
                {
                    configChanged = true;
                }
                // Another clone is taken so the view and the live control never share one config
                // object.
                _config = (ResidentMapsConfig)_settingsView.Config.Clone();
            }
            // The config is saved before reconnecting, so the settings are stored even if
            // InitMapControl then shows an error.
            _config.Save();
            // With configChanged false, InitMapControl only creates the control if it is missing.
            // The map combo box is not refilled here.
            InitMapControl(configChanged);
        }

        /// <summary>
        /// старт инициализации
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// окончание инициализации
        /// </summary>
        public void EndInit()
        {
        }

        /// <summary>
        /// контролы карты
        /// </summary>
        public System.Collections.Generic.List<ToolStripItem> MapToolStripItems
        {
            // Returns the live list holding the map combo box, so the host can place it on its
            // toolbar; changes to the list affect this control's items.
            get { return _mapControls; }
        }

        /// <summary>
        /// Поддержка маршрутизации
        /// </summary>
        public bool SupportRouting { get { return false; } }

        /// <summary>
        /// Поддержка геокодинга
        /// </summary>
        public bool SupportGeocoding { get { return true; } }


        /// <summary>
        /// Перерисовка
        /// </summary>
        private void MapControlOnViewChange(object sender, EventArgs e)
        {
            // Repaints this UserControl after the view changes, which runs OnPaint and redraws the
            // error text if one is set.
            Invalidate();
        }

        /// <summary>
        /// Пользовательская отрисовка поверх карты
        /// </summary>
        private void MapControlOnUserDraw(object sender, Axwmclient.IWMClientXEvents_OnUserDrawEvent e)
        {
            try
            {
                // Draws into the device context supplied by the ActiveX control, so everything
                // drawn here appears on top of the rendered map.
                using (var gr = Graphics.FromHdc((IntPtr)e.ahdc))
                {
                    //перерисовка карты
                    if (_selfDraw != null)
                    {
                        // SelfDraw subscribers receive the client rectangle's edges of this
                        // UserControl as left, top, right and bottom.
                        _selfDraw(this,
                                 new SelfDrawEventArgs(gr, ClientRectangle.Left, ClientRectangle.Top,
                                                       ClientRectangle.Right,
                                                       ClientRectangle.Bottom));
                    }
                    //прямоугольник создания увеличения
                    if (_beginZoomPoint != Point.Empty)
                    {
                        // A frame is drawn during any right-button drag, or a left-button drag in
                        // select-window mode. A start point of exactly (0,0) equals Point.Empty,
                        // so no frame is drawn for it.
                        if (_rightMouseDown || (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow))
                        {
                            // The frame follows the live cursor position and not the clamped
                            // _endZoomPoint. For example, a start at (50,80) with the cursor at
                            // (20,100) draws the rectangle (20,80,30,20).
                            var mousePos = PointToClient(MousePosition);
                            var rect = new Rectangle(Math.Min(_beginZoomPoint.X, mousePos.X),
                                                     Math.Min(_beginZoomPoint.Y, mousePos.Y),
                                                     Math.Abs(mousePos.X - _beginZoomPoint.X),
                                                     Math.Abs(mousePos.Y - _beginZoomPoint.Y));

                            gr.FillRectangle(_selectionBrush, rect);
                            gr.DrawRectangle(_framePen, rect);
                            // Asks the ActiveX control to repaint its user layer so the frame
                            // keeps following the cursor.
                            _mapControl.InvalidateMap((int)wmclient.TxInvalidateFlags.ifUser);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Drawing errors are logged and not rethrown into the ActiveX event.
                _logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// перерисовка карты
        /// если задан текст ошибки то рисуем строку с текстом ошибки
        /// </summary>
        /// <param name="e">аргументы</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The error text replaces the map: the ActiveX child is hidden, and the background is
            // cleared before the message is drawn.
            if (!string.IsNullOrEmpty(_errorMessage))
            {
                if (_mapControl != null)
                {
                    _mapControl.Visible = false;
                }

                e.Graphics.Clear(Color.WhiteSmoke);
                DrawErrorMessage(e.Graphics);
            }
        }

        /// <summary>
        /// форсированная перерисовка контрола
        /// </summary>
        private void ForceRedraw()
        {
            // Paints straight onto the control with CreateGraphics instead of waiting for a paint
            // message, so a message appears even while the UI thread is busy connecting.
            using (Graphics gr = CreateGraphics())
            {
                if (!string.IsNullOrEmpty(_errorMessage))
                {
                    if (_mapControl != null)
                    {
                        _mapControl.Visible = false;
                    }
                    gr.Clear(Color.WhiteSmoke);
                    DrawErrorMessage(gr);
                    return;
                }
            }
            // With no error, the overridden Refresh is used instead, which redraws the map and
            // does nothing if the control does not exist.
            Refresh();
        }

        /// <summary>
        /// отображение сообщения об ошибке
        /// </summary>
        /// <param name="g">контекст рисования</param>
        private void DrawErrorMessage(Graphics g)
        {
            using (Font font = new Font("Tahoma", 8, FontStyle.Regular))
            {
                using (Pen borderPen = new Pen(Color.Red))
                {
                    using (SolidBrush backBrush = new SolidBrush(Color.White))
                    {
                        using (SolidBrush textBrush = new SolidBrush(Color.Red))
                        {
                            var text = _errorMessage;
                            var size = g.MeasureString(text, font);
                            borderPen.Width = 2;
                            // The frame adds 8 pixels of padding on each side around the centred
                            // text. For example, a 400×300 control with a 200×30 text gives the
                            // frame (92,127,216,46) and draws the text at (100,135).
                            Rectangle frame = new Rectangle((int)(Width / 2.0 - size.Width / 2.0 - 8),
                                                            (int)(Height / 2.0 - size.Height / 2.0 - 8),
                                                            (int)size.Width + 16,
                                                            (int)size.Height + 16);

                            g.FillRectangle(backBrush, frame);
                            g.DrawRectangle(borderPen, frame);
                            g.DrawString(text, font, textBrush, (int)(Width / 2.0) - size.Width / 2, (int)(Height / 2.0) - size.Height / 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// добавление контролов
        /// </summary>
        private void AddMapControls()
        {
            // карты
            _comboBoxMapType = new ToolStripComboBox
                                   {
                                       FlatStyle = FlatStyle.Popup,
                                       DropDownStyle = ComboBoxStyle.DropDownList,
                                       Margin = new Padding(4),
                                       Name = "_comboBoxMapType",
                                       Size = new Size(165, 24),
                                       Anchor = AnchorStyles.Top | AnchorStyles.Right
                                   };

            // ComboBox is the hosted WinForms control; the handler is attached to it because
            // ToolStripComboBox is only its toolbar wrapper.
            if (_comboBoxMapType.ComboBox != null)
            {
                _comboBoxMapType.ComboBox.SuspendLayout();
                // Only closing the drop-down switches maps; selections made in code, as in
                // InitMapList, do not.
                _comboBoxMapType.ComboBox.DropDownClosed += ComboBoxMapTypeDropDownClosed;
                _comboBoxMapType.ComboBox.ResumeLayout(false);
            }

            // The combo box is offered to the host through MapToolStripItems.
            _mapControls.Add(_comboBoxMapType);
        }

        /// <summary>
        /// обработчик комбобокса карт
        /// </summary>
        private void ComboBoxMapTypeDropDownClosed(object sender, EventArgs e)
        {
            if (_comboBoxMapType.ComboBox != null)
            {
                if (_comboBoxMapType.SelectedItem != null)
                {
                    // выбрана карта
                    object selectedMapType = _comboBoxMapType.SelectedItem;
                    string mapPath;
                    // For TTCP and HTTP the item text is itself the server alias; in the other
                    // modes the item is a map name whose path comes from the config.
                    if (_config.TxNetMode == wmclient.TxNetMode.nmTTCP || _config.TxNetMode == wmclient.TxNetMode.nmHTTP)
                    {
                        mapPath = _comboBoxMapType.SelectedItem.ToString();
                    }
                    else
                    {
                        // Looks the map up by its displayed name; with duplicate names the first
                        // map's path is used.
                        var mapInfo = _config.Maps.Find(o => o.Name == selectedMapType.ToString());
                        mapPath = mapInfo.Path;
                    }

                    // Nothing is reloaded when the chosen map is already loaded.
                    if (_mapControl != null && _mapControl.MPR != mapPath)
                    {
                        try
                        {
                            _mapControl.MPR = mapPath;
                            _mapControl.Update();

                            //сохранение текущей карты
                            _config.MapCurr = mapPath;
                            _config.Save();
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// масштабирование до выделенной области
        /// </summary>
        private void ZoomSelectedLocation()
        {
            // The zoom factor is the map height divided by the frame height, as an integer. For
            // example, a map 600 high and a frame 150 high give 4, and the frame width plays no
            // part.
            int k = _mapControl.Map.Height / Math.Abs(_beginZoomPoint.Y - _endZoomPoint.Y);

            var pnt = new wmclient.ScreenPointClass();
            // The view is recentred on the frame's midpoint. For example, corners (100,100) and
            // (300,250) give (200,175).
            pnt.x = Math.Min(_beginZoomPoint.X, _endZoomPoint.X) + Math.Abs(_beginZoomPoint.X - _endZoomPoint.X) / 2;
            pnt.y = Math.Min(_beginZoomPoint.Y, _endZoomPoint.Y) + Math.Abs(_beginZoomPoint.Y - _endZoomPoint.Y) / 2;

            _mapControl.Map.RecenterByScreen(pnt.x, pnt.y);
            // Dividing Zoom by the factor moves closer; recentring first keeps the frame's
            // midpoint in the middle of the view.
            _mapControl.Zoom = _mapControl.Zoom / k;
            _mapControl.InvalidateMap((int)wmclient.TxInvalidateFlags.ifLayer);
            // Clears the right-button flag so the drag rectangle stops being drawn after the zoom.
            _rightMouseDown = false;
        }

        /// <summary>
        ///  Освобождение всех используемых ресурсов.
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы должны быть удалены; иначе — false.</param>
        protected override void Dispose(bool disposing)
        {
            // A repeated call returns at once, so the ActiveX control is disposed only once.
            if (disposed) return;

            if (disposing)
            {
                try
                {
                    if (_mapControl != null)
                    {
                        // Exceptions from disposing the ActiveX control are logged so that the
                        // base disposal below still runs.
                        _mapControl.Dispose();
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e.Message);
                }
            }

            // components is null here, so this branch does not run.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The flag is set only after the base disposal has finished.
            disposed = true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Runs the full disposal path and suppresses finalization, as in the standard dispose
            // pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Has an empty body; the child control is built in CreateMapControl instead.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Never assigned in this class, so it stays null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Set once by Dispose(bool) to stop repeated disposal.
        /// </summary>
        private bool disposed = false;

        #region Events

        #region Self Draw

        /// <summary>
        /// Структура для потокобезопасной работы с <see cref="SelfDraw"/>.
        /// </summary>
        private SelfDrawEventHandler _selfDraw;

        /// <summary>
        /// Событие перерисовки карты.
        /// </summary>
        public event SelfDrawEventHandler SelfDraw
        {
            add
            {
                // Lock-free subscription: the current delegate list is read and combined with the
                // new handler, and CompareExchange stores it only if the field has not changed in
                // between; otherwise the loop retries with the newer list.
                SelfDrawEventHandler original = _selfDraw;
                SelfDrawEventHandler comparand;
                do
                {
                    comparand = original;
                    var @new = (SelfDrawEventHandler)Delegate.Combine(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref _selfDraw, @new, comparand);
                }
                while (original != comparand);
            }
            remove
            {
                // Removal uses the same compare-and-swap loop as adding, so concurrent add and
                // remove calls do not lose a handler.
                SelfDrawEventHandler original = _selfDraw;
                SelfDrawEventHandler comparand;
                do
                {
                    comparand = original;
                    var @new = (SelfDrawEventHandler)Delegate.Remove(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref _selfDraw, @new, comparand);
                }
                while (original != comparand);
            }
        }

        #endregion

        #region Mouse Action

        /// <summary>
        /// Структура для потокобезопасной работы с <see cref="MouseAction"/>.
        /// </summary>
        private MouseActionEventHandler _mouseAction;

        /// <summary>
        /// Событие действия мыши на компоненте
        /// </summary>
        public event MouseActionEventHandler MouseAction
        {
            add
            {
                // Same compare-and-swap subscription as SelfDraw, applied to the MouseAction
                // handler list.
                MouseActionEventHandler original = _mouseAction;
                MouseActionEventHandler comparand;
                do
                {
                    comparand = original;
                    var @new = (MouseActionEventHandler)Delegate.Combine(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref _mouseAction, @new, comparand);
                }
                while (original != comparand);
            }
            remove
            {
                // Same compare-and-swap removal loop as for SelfDraw.
                MouseActionEventHandler original = _mouseAction;
                MouseActionEventHandler comparand;
                do
                {
                    comparand = original;
                    var @new = (MouseActionEventHandler)Delegate.Remove(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref _mouseAction, @new, comparand);
                }
                while (original != comparand);
            }
        }

        #endregion

        #region Mouse Select

        /// <summary>
        /// Структура для потокобезопасной работы с <see cref="MouseSelect"/>.
        /// </summary>
        private MouseSelectEventHandler _mouseSelect;

        /// <summary>
        /// Событие выделения нового объекта карте.
        /// </summary>
        public event MouseSelectEventHandler MouseSelect
        {
            add
            {
                // Same compare-and-swap subscription as SelfDraw, applied to the MouseSelect
                // handler list that MapControlOnMouseUp invokes.
                MouseSelectEventHandler original = _mouseSelect;
                MouseSelectEventHandler comparand;
                do
                {
                    comparand = original;
                    var @new = (MouseSelectEventHandler)Delegate.Combine(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref _mouseSelect, @new, comparand);
                }
                while (original != comparand);
            }
            remove
            {
                // Same compare-and-swap removal loop as for SelfDraw.
                MouseSelectEventHandler original = _mouseSelect;
                MouseSelectEventHandler comparand;
                do
                {
                    comparand = original;
                    var @new = (MouseSelectEventHandler)Delegate.Remove(comparand, value);
                    original = System.Threading.Interlocked.CompareExchange(ref _mouseSelect, @new, comparand);
                }
                while (original != comparand);
            }
        }

        #endregion

        #endregion

        #region Explicit implements

        /// <summary>
        /// The explicit interface members pass straight through to the Control properties of this
        /// UserControl.
        /// </summary>
        int IMapControl.Height
        {
            get { return Height; }
            // Setting the height resizes this UserControl, and the docked ActiveX control follows
            // on the next layout.
            set { Height = value; }
        }
        int IMapControl.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        /// <summary>
        /// Read-only through the interface: the client size is reported but cannot be set here.
        /// </summary>
        Size IMapControl.ClientSize
        {
            get { return ClientSize; }
        }

        /// <summary>
        /// The same rectangle whose edges are passed to SelfDraw subscribers.
        /// </summary>
        Rectangle IMapControl.ClientRectangle
        {
            get { return ClientRectangle; }
        }

        #endregion

        /// <summary>
        /// Host-интерфейс для плагинов.
        /// </summary>
        private IGisPluginHost _host;
    }
}
