// Stands in for the ActiveX wrapper of Ingit's GeoWindow control, version 5 (AxGWX5Lib.AxGWControl, whose event
// classes and multicaster ZalbeNex.GIS.Ingit holds): the GWX5Lib-typed members over the shared plain control.
namespace ZalbeNex.GIS.Ingit.GWX5.AxGWX5Lib
{
    public class AxGWControl : AxGWXLib.GWControl
    {
        private readonly AxGWControlEventMulticaster _eventMulticaster;

        public AxGWControl()
        {
            _eventMulticaster = new AxGWControlEventMulticaster(this);
        }

        public event _IGWControlEvents_MouseActionEventHandler MouseAction;

        public event _IGWControlEvents_SelfDrawEventHandler SelfDraw;

        public event _IGWControlEvents_SelectEventHandler SelectEvent;

        public event _IGWControlEvents_KeyboardActionEventHandler KeyboardAction;

        public event _IGWControlEvents_RouteProgressEventHandler RouteProgress;

        public event _IGWControlEvents_DrawCoordGridEventHandler DrawCoordGrid;

        public GWX_MouseType mouseLeftType
        {
            get { return (GWX_MouseType)MouseLeft; }
            set { MouseLeft = (int)value; }
        }

        public GWX_MouseType mouseRightType
        {
            get { return (GWX_MouseType)MouseRight; }
            set { MouseRight = (int)value; }
        }

        public GWX_Errors AddMap(string MapName, string LookupName)
        {
            return (GWX_Errors)AddMapFile(MapName);
        }

        public GWX_Errors Table2Map(string LoadCmd, string Style, object pTable)
        {
            return (GWX_Errors)LoadTable(pTable);
        }

        public void getMapInfo(out tagGWX_MapType TypeMap, out int Scale, out object paGeoFrame, out object paMetreFrame)
        {
            TypeMap = tagGWX_MapType.GWX_MapTypeChart;
            GetMapFrame(out Scale, out paGeoFrame, out paMetreFrame);
        }

        protected override void RaiseMouseAction(int action, int uMsg, int x, int y)
        {
            int handled;
            _eventMulticaster.MouseAction((tagGWX_MouseAction)action, uMsg, x, y, out handled);
        }

        protected override void RaiseSelfDraw(int hDC, int left, int top, int right, int bottom)
        {
            _eventMulticaster.SelfDraw(hDC, left, top, right, bottom);
        }

        protected override void RaiseSelect(double south, double west, double north, double east)
        {
            _eventMulticaster.Select(south, west, north, east);
        }

        internal void RaiseOnMouseAction(object sender, _IGWControlEvents_MouseActionEvent e)
        {
            if (MouseAction != null)
            {
                MouseAction(sender, e);
            }
        }

        internal void RaiseOnSelfDraw(object sender, _IGWControlEvents_SelfDrawEvent e)
        {
            if (SelfDraw != null)
            {
                SelfDraw(sender, e);
            }
        }

        internal void RaiseOnSelectEvent(object sender, _IGWControlEvents_SelectEvent e)
        {
            if (SelectEvent != null)
            {
                SelectEvent(sender, e);
            }
        }

        internal void RaiseOnKeyboardAction(object sender, _IGWControlEvents_KeyboardActionEvent e)
        {
            if (KeyboardAction != null)
            {
                KeyboardAction(sender, e);
            }
        }

        internal void RaiseOnRouteProgress(object sender, _IGWControlEvents_RouteProgressEvent e)
        {
            if (RouteProgress != null)
            {
                RouteProgress(sender, e);
            }
        }

        internal void RaiseOnDrawCoordGrid(object sender, _IGWControlEvents_DrawCoordGridEvent e)
        {
            if (DrawCoordGrid != null)
            {
                DrawCoordGrid(sender, e);
            }
        }
    }
}
