/*
 * Turns left-button drags on the static map panel into step-by-step shifts of the map plane. It
 * also passes left, right and move mouse events on to MouseAction subscribers as GIS mouse actions
 * with integer panel coordinates. The panel's left down and up handlers only raise MouseAction.
 * The drag itself starts and ends through LeftButtonDownHandler and LeftButtonUpHandler, which are
 * called from outside, while MouseMove both feeds the drag and raises its action. A press records
 * a start point, a move more than 3 units away captures the mouse, and each captured move shifts
 * the plane by the distance from the previous point. While AppState reports busy, new presses and
 * moves are ignored.
 */
using Data;
using MyLib;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using View.PlaneControl;
using View.State;

namespace View.NavigateControl
{
    public class MapDragTrackerView : IDisposable
    {
        private IMapPlaneController _planeController;
        private Panel _staticMapLayout;
        private Panel _renderMapLayout;
        private IMapMouseState _mapMouseState;
        private Log.ILoggerWrite _logger;

        public MapDragTrackerView(
            IMapPlaneController planeController,
            Panel staticMapLayout,
            Panel renderMapLayout,
            IMapMouseState mapMouseState,
            Log.ILoggerWrite logger)
        {
            _planeController = planeController;
            _staticMapLayout = staticMapLayout;
            _renderMapLayout = renderMapLayout;
            _mapMouseState = mapMouseState;
            _logger = logger;
            initialize();
        }

        private void initialize()
        {
            // AppState.Changed is a static event, so it holds this instance until Dispose detaches
            // the handler.
            AppState.Changed += new EventHandler(_appState_Changed);
            subscribeToMouseEvents();
        }

        /// <summary>
        /// Copies AppState.IsBusy into _stopDragging on every state change, so presses and moves
        /// are dropped for as long as the application is busy.
        /// </summary>
        private void _appState_Changed(object o, EventArgs e)
        {
            if (AppState.IsBusy)
            {
                _stopDragging = true;
            }
            else
            {
                _stopDragging = false;
            }
        }

        /// <summary>
        /// _startPoint moves to each handled point after a shift, so during a drag it holds the
        /// last point the plane was shifted to, not the original press point.
        /// </summary>
        private Point _endPoint;
        private bool _leftBtnDown;
        private bool _stopDragging;
        private Point _startPoint;

        /// <summary>
        /// Shifts the plane by _endPoint minus _startPoint, the movement since the previous handled
        /// point; a move from (14,10) to (20,7) shifts by (6,-3).
        /// </summary>
        private void onDragged()
        {
            Data.Vector dragging = (Data.Vector)_endPoint - (Data.Vector)_startPoint;
            _planeController.Shift((Point)dragging);
        }
        /// <summary>
        /// True only from the move that crosses the 3-unit threshold until the next release; it
        /// decides whether the release must give the capture back.
        /// </summary>
        bool _mouseCaptured;
        private void onLeftBtnDown(Point p)
        {
            // A press while busy is not recorded, so the moves that follow do not start a drag.
            if (_stopDragging) return;
             
            _leftBtnDown = true;
            _startPoint = p;          
        }

        private void onLeftBtnUp(Point p)
        {
            // A release during a busy period with no recorded press is ignored; a press recorded
            // before the busy period is still completed so capture and mouse state are cleared.
            if (_stopDragging && !_leftBtnDown) return;
            // Capture is released only if a move took it; a click without movement never captured.
            if (_mouseCaptured)
            {
                _mouseCaptured = false;
                _staticMapLayout.ReleaseMouseCapture();
            }
            _leftBtnDown = false;
            // ShiftingEnd and the None state are applied on every release that gets past the
            // guard, even one with no drag before it.
            _planeController.ShiftingEnd();
            _mapMouseState.CurrentState = View.State.MapMouseStates.None;
        }

        private void onMouseMoved(Point p)
        {
            if (_stopDragging) return;           
            // Distance from the last handled point; its sign does not matter because only its
            // length is compared.
            Data.Vector dragToStartLength = (Data.Vector)_startPoint - (Data.Vector)p;
            if (_leftBtnDown)
            {
                // Example: after a press at (10,10), a move to (12,11) is about 2.24 away and is
                // ignored; a move to (14,10) is 4 away, so the panel captures the mouse and the
                // plane shifts by (4,0) at once.
                if (!_mouseCaptured && dragToStartLength.Length > 3)
                {
                    // With capture, MouseMove and the release keep coming to the panel while the
                    // pointer is outside it.
                    _staticMapLayout.CaptureMouse();
                    _mouseCaptured = true;
                }
                if (_mouseCaptured)
                {
                    _mapMouseState.CurrentState = View.State.MapMouseStates.HoldingMap;
                    _endPoint = p;
                    onDragged();
                    // Moving the start up to the end makes the next shift cover only the new
                    // movement, not the whole drag.
                    _startPoint = _endPoint;
                }
            }
        }

        #region MouseEvents
        /// <summary>
        /// Marked handled even when no one listens, so the press does not bubble further up the
        /// element tree.
        /// </summary>
        private void staticMapLayout_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MouseAction != null)
            {
                MouseAction(this, new ZalbeNex.GIS.Interface.MouseActionEventArgs(
                    ZalbeNex.GIS.Interface.GIS_MouseAction.GIS_LButtonDown,
                    (int)e.GetPosition(_staticMapLayout).X,
                    (int)e.GetPosition(_staticMapLayout).Y));
            }
            e.Handled = true;
        }

        public void LeftButtonDownHandler(Point p)
        {
            onLeftBtnDown(p);
        }

        private void staticMapLayout_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (MouseAction != null)
            {
                MouseAction(this, new ZalbeNex.GIS.Interface.MouseActionEventArgs(
                    ZalbeNex.GIS.Interface.GIS_MouseAction.GIS_LButtonUp,
                    (int)e.GetPosition(_staticMapLayout).X,
                    (int)e.GetPosition(_staticMapLayout).Y));
            }
            e.Handled = true;
        }

        public void LeftButtonUpHandler(Point p)
        {
            onLeftBtnUp(p);
        }

        private void staticMapLayout_MouseMove(object sender, MouseEventArgs e)
        {
            // The drag is updated before subscribers hear of the move, and unlike the button
            // events this one is not marked handled.
            onMouseMoved(e.GetPosition(_staticMapLayout));
            if (MouseAction != null)
            {
                MouseAction(this, new ZalbeNex.GIS.Interface.MouseActionEventArgs(
                   ZalbeNex.GIS.Interface.GIS_MouseAction.GIS_MouseMove,
                   (int)e.GetPosition(_staticMapLayout).X,
                   (int)e.GetPosition(_staticMapLayout).Y));
            }
        }

        private void subscribeToMouseEvents()
        {
            _staticMapLayout.MouseLeftButtonDown += new MouseButtonEventHandler(staticMapLayout_MouseLeftButtonDown);
            _staticMapLayout.MouseLeftButtonUp += new MouseButtonEventHandler(staticMapLayout_MouseLeftButtonUp);
            _staticMapLayout.MouseMove += new MouseEventHandler(staticMapLayout_MouseMove);

            _staticMapLayout.MouseRightButtonDown += new MouseButtonEventHandler(_staticMapLayout_MouseRightButtonDown);
            _staticMapLayout.MouseRightButtonUp += new MouseButtonEventHandler(_staticMapLayout_MouseRightButtonUp);
        }

        private void _staticMapLayout_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (MouseAction != null)
            {
                MouseAction(this, new ZalbeNex.GIS.Interface.MouseActionEventArgs(
                   ZalbeNex.GIS.Interface.GIS_MouseAction.GIS_RButtonUp,
                   (int)e.GetPosition(_staticMapLayout).X,
                   (int)e.GetPosition(_staticMapLayout).Y));
                // Right-button events are marked handled only when MouseAction has subscribers,
                // unlike the left-button ones.
                e.Handled = true;
            }
            // Capture is released on every right release, matching the capture taken on every
            // right press.
            _staticMapLayout.ReleaseMouseCapture();
        }

        private void _staticMapLayout_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            _staticMapLayout.CaptureMouse();
            if (MouseAction != null)
            {
                MouseAction(this, new ZalbeNex.GIS.Interface.MouseActionEventArgs(
                    ZalbeNex.GIS.Interface.GIS_MouseAction.GIS_RButtonDown,
                    (int)e.GetPosition(_staticMapLayout).X,
                    (int)e.GetPosition(_staticMapLayout).Y));
                e.Handled = true;
            }
        }

        #endregion MouseEvents

        public event ZalbeNex.GIS.Interface.GIS_EventHandlers.MouseActionEventHandler MouseAction;

        /// <summary>
        /// Removes the handlers added in initialize and subscribeToMouseEvents; a new delegate for
        /// the same method and instance compares equal, so each removal matches.
        /// </summary>
        public void Dispose()
        {
            AppState.Changed -= new EventHandler(_appState_Changed);
            _staticMapLayout.MouseLeftButtonDown -= new MouseButtonEventHandler(staticMapLayout_MouseLeftButtonDown);
            _staticMapLayout.MouseLeftButtonUp -= new MouseButtonEventHandler(staticMapLayout_MouseLeftButtonUp);
            _staticMapLayout.MouseMove -= new MouseEventHandler(staticMapLayout_MouseMove);
            _staticMapLayout.MouseRightButtonDown -= new MouseButtonEventHandler(_staticMapLayout_MouseRightButtonDown);
            _staticMapLayout.MouseRightButtonUp -= new MouseButtonEventHandler(_staticMapLayout_MouseRightButtonUp);
        }
    }
}
