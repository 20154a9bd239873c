/*
 * Tracks the map's mouse mode and mirrors it, together with the global busy flag, onto the cursor
 * of registered UI elements. MapMouseState raises Changed only when its value really changes.
 * MouseStateView keeps all state statically: Initialize must receive the mouse state source, then
 * subscribes to both events and applies the current state at once. A busy application shows the
 * wait cursor; otherwise the cursor follows the mouse mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace View.State
{
    public class MapMouseState : IMapMouseState
    {
        private MapMouseStates _current;

        public event MouseStateChangedHandler Changed;

        public MapMouseStates CurrentState
        {
            get
            {
                return _current;
            }
            set
            {
                if (_current != value)
                {
                    _current = value;
                    if (Changed != null)
                    {
                        Changed(this);
                    }
                }
            }
        }
    }

    public class MouseStateView : IDisposable
    {
        /// <summary>
        /// Registered elements; a duplicate AddElement throws, and a newly added element keeps its
        /// cursor until the next state change.
        /// </summary>
        private static Dictionary<UIElement, int> _elements = new Dictionary<UIElement, int>();
        /// <summary>
        /// Cursor for the current mouse mode, restored whenever the application is not busy.
        /// </summary>
        private static Cursor _normalCursor = Cursors.Arrow;
        private static IMapMouseState _mapMouseStater;

        static void _mapMouseStater_Changed(IMapMouseState mapMouseStater)
        {
            onMouseStateChanged(mapMouseStater.CurrentState);
        }

        public static void AddElement(UIElement element)
        {
            _elements.Add(element, 0);
        }

        private static void applyCursor(Cursor cursor)
        {
            // Keys are cast to FrameworkElement, so a registered UIElement of another kind throws
            // here.
            foreach (FrameworkElement element in _elements.Keys)
            {
                element.Cursor = cursor;
            }
        }

        private static void AppState_Changed(object obj, EventArgs args)
        {
            onAppStateChanged(State.AppState.IsBusy);
        }

        private static void initialize()
        {
            State.AppState.Changed += AppState_Changed;
            _mapMouseStater.Changed += _mapMouseStater_Changed;

            onMouseStateChanged(_mapMouseStater.CurrentState);
            onAppStateChanged(State.AppState.IsBusy);
        }

        public static void Initialize(IMapMouseState mapMouseStater)
        {
            _mapMouseStater = mapMouseStater;
            initialize();
        }

        private static void onAppStateChanged(bool appBusy)
        {
            if (appBusy)
            {
                applyCursor(Cursors.Wait);
            }
            else
            {
                applyCursor(_normalCursor);
            }
        }

        /// <summary>
        /// Modes other than None and HoldingMap keep the previous normal cursor; while busy, the
        /// new cursor is stored but the wait cursor stays.
        /// </summary>
        private static void onMouseStateChanged(MapMouseStates state)
        {
            switch (state)
            {
                case MapMouseStates.None:
                    _normalCursor = Cursors.Arrow;
                    break;
                case MapMouseStates.HoldingMap:
                    _normalCursor = Cursors.Hand;
                    break;
            }

            if (!View.State.AppState.IsBusy)
            {
                applyCursor(_normalCursor);
            }
        }

        public static void RemoveElement(UIElement element)
        {
            _elements.Remove(element);
        }

        /// <summary>
        /// Detaches only the mouse-state handler, from the static source shared by all instances.
        /// </summary>
        public void Dispose()
        {
            _mapMouseStater.Changed -= _mapMouseStater_Changed;
        }
    }
}
