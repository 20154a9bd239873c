/*
 * Receives callbacks through the _IGWControlEvents interface and passes each one to a .NET
 * delegate held in a private field. Each of the six events has a lock-free add/remove pair built
 * on a compare-and-swap loop, plus Set_, Is_ and Clear_ helpers that assign or compare the field
 * directly, and an interface method that invokes the delegate when one is present. When nothing is
 * subscribed, callbacks with out parameters return a default of 0, while ref parameters go back to
 * the caller unchanged. The Cookie field holds the token from the advise call that connects this
 * sink.
 */
namespace ZalbeNex.GIS.Ingit.GWX6
{
    /// <summary>
    /// events implementation class
    /// IGWControlEvents
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class _IGWControlEvents_SinkHelper : _IGWControlEvents
    {
        /// <summary>
        /// Filled in by IConnectionPoint.Advise through an out argument and passed back at
        /// Unadvise; it stays 0 until the sink is advised.
        /// </summary>
        public int Cookie;

        /// <summary>
        /// implement event using delegates
        /// </summary>
        private _IGWControlEvents_MouseActionEventHandler onMouseAction;
        public event _IGWControlEvents_MouseActionEventHandler MouseActionDelegate
        {
            add
            {
                // The add loop reads the current delegate, combines it with the new one, and
                // stores the result only if the field still holds what was read. If another thread
                // changed the field in between, it retries with the new value, so no lock is
                // needed.
                _IGWControlEvents_MouseActionEventHandler handler;
                do
                {
                    handler = this.onMouseAction;
                    // Delegate.Combine returns value itself when the current field is null, and
                    // returns the current delegate when value is null.
                    _IGWControlEvents_MouseActionEventHandler newHandler = (_IGWControlEvents_MouseActionEventHandler)System.Delegate.Combine(handler, value);
                    // CompareExchange returns the field's previous contents, so a match with the
                    // value read earlier means the swap took place.
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_MouseActionEventHandler>(
                        ref this.onMouseAction, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
            remove
            {
                _IGWControlEvents_MouseActionEventHandler handler;
                do
                {
                    handler = this.onMouseAction;
                    // Delegate.Remove drops the last occurrence of value's invocation list. If
                    // value is not subscribed, the result is the current delegate and the swap
                    // changes nothing. Removing the only handler leaves null.
                    _IGWControlEvents_MouseActionEventHandler newHandler = (_IGWControlEvents_MouseActionEventHandler)System.Delegate.Remove(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_MouseActionEventHandler>(
                        ref this.onMouseAction, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
        }
        /// <summary>
        /// Replaces the whole invocation list by plain assignment, bypassing the swap loop and
        /// discarding any handlers added through the event.
        /// </summary>
        public void Set_MouseActionDelegate(_IGWControlEvents_MouseActionEventHandler deleg)
        {
            this.onMouseAction = deleg;
        }
        /// <summary>
        /// Compares references, so it is true only for the exact instance stored, not for an equal
        /// delegate or a list that merely contains it.
        /// </summary>
        public bool Is_MouseActionDelegate(_IGWControlEvents_MouseActionEventHandler deleg)
        {
            return ((object)this.onMouseAction == (object)deleg);
        }
        /// <summary>
        /// Drops every MouseAction handler at once, including those added through the event
        /// accessor.
        /// </summary>
        public void Clear_MouseActionDelegate()
        {
            this.onMouseAction = null;
        }
        /// <summary>
        /// With several handlers, each one writes bHandled in turn, and the caller receives the
        /// last value written. With none, it reports 0.
        /// </summary>
        void _IGWControlEvents.MouseAction(tagGWX_MouseAction Action, int uMsg, int x, int y, out int bHandled)
        {
            if (this.onMouseAction != null)
            {
                this.onMouseAction(Action, uMsg, x, y, out bHandled);
            }
            else
            {
                bHandled = 0;
            }
        }

        /// <summary>
        /// implement event using delegates
        /// </summary>
        private _IGWControlEvents_SelfDrawEventHandler onSelfDraw;
        public event _IGWControlEvents_SelfDrawEventHandler SelfDrawDelegate
        {
            add
            {
                // Same compare-and-swap loop as MouseAction, applied to the SelfDraw field, so
                // concurrent adds cannot lose each other's handlers.
                _IGWControlEvents_SelfDrawEventHandler handler;
                do
                {
                    handler = this.onSelfDraw;
                    _IGWControlEvents_SelfDrawEventHandler newHandler = (_IGWControlEvents_SelfDrawEventHandler)System.Delegate.Combine(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_SelfDrawEventHandler>(
                        ref this.onSelfDraw, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
            remove
            {
                // Repeats the read, remove and swap cycle until no other thread has changed
                // onSelfDraw between the read and the exchange.
                _IGWControlEvents_SelfDrawEventHandler handler;
                do
                {
                    handler = this.onSelfDraw;
                    _IGWControlEvents_SelfDrawEventHandler newHandler = (_IGWControlEvents_SelfDrawEventHandler)System.Delegate.Remove(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_SelfDrawEventHandler>(
                        ref this.onSelfDraw, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
        }
        /// <summary>
        /// Assigning null here has the same effect as Clear_SelfDrawDelegate.
        /// </summary>
        public void Set_SelfDrawDelegate(_IGWControlEvents_SelfDrawEventHandler deleg)
        {
            this.onSelfDraw = deleg;
        }
        /// <summary>
        /// Two separately combined lists with the same handlers are different instances, so this
        /// returns false for them.
        /// </summary>
        public bool Is_SelfDrawDelegate(_IGWControlEvents_SelfDrawEventHandler deleg)
        {
            return ((object)this.onSelfDraw == (object)deleg);
        }
        public void Clear_SelfDrawDelegate()
        {
            this.onSelfDraw = null;
        }
        /// <summary>
        /// The four rectangle edges and the device-context handle are passed on as integers. With
        /// no handler the callback returns without doing anything.
        /// </summary>
        void _IGWControlEvents.SelfDraw(int hDC, int left, int top, int right, int bottom)
        {
            if (this.onSelfDraw != null)
            {
                this.onSelfDraw(hDC, left, top, right, bottom);
            }
        }

        /// <summary>
        /// implement event using delegates
        /// </summary>
        private _IGWControlEvents_SelectEventHandler onSelect;
        public event _IGWControlEvents_SelectEventHandler SelectDelegate
        {
            add
            {
                // A null value leaves onSelect as it was, but the swap still has to succeed before
                // the loop exits.
                _IGWControlEvents_SelectEventHandler handler;
                do
                {
                    handler = this.onSelect;
                    _IGWControlEvents_SelectEventHandler newHandler = (_IGWControlEvents_SelectEventHandler)System.Delegate.Combine(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_SelectEventHandler>(
                        ref this.onSelect, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
            remove
            {
                // Removing a handler that was never added ends the loop on the first pass, since
                // the new delegate equals the one read.
                _IGWControlEvents_SelectEventHandler handler;
                do
                {
                    handler = this.onSelect;
                    _IGWControlEvents_SelectEventHandler newHandler = (_IGWControlEvents_SelectEventHandler)System.Delegate.Remove(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_SelectEventHandler>(
                        ref this.onSelect, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
        }
        /// <summary>
        /// Overwrites without the swap loop, so it can race with a concurrent add or remove.
        /// </summary>
        public void Set_SelectDelegate(_IGWControlEvents_SelectEventHandler deleg)
        {
            this.onSelect = deleg;
        }
        public bool Is_SelectDelegate(_IGWControlEvents_SelectEventHandler deleg)
        {
            return ((object)this.onSelect == (object)deleg);
        }
        public void Clear_SelectDelegate()
        {
            this.onSelect = null;
        }
        /// <summary>
        /// The selection bounds reach handlers in south, west, north, east order. With no handler
        /// the callback has no effect.
        /// </summary>
        void _IGWControlEvents.Select(double South, double West, double North, double East)
        {
            if (this.onSelect != null)
            {
                this.onSelect(South, West, North, East);
            }
        }

        /// <summary>
        /// implement event using delegates
        /// </summary>
        private _IGWControlEvents_KeyboardActionEventHandler onKeyboardAction;
        public event _IGWControlEvents_KeyboardActionEventHandler KeyboardActionDelegate
        {
            add
            {
                // The keyboard field uses the same lock-free add as the other events.
                _IGWControlEvents_KeyboardActionEventHandler handler;
                do
                {
                    handler = this.onKeyboardAction;
                    _IGWControlEvents_KeyboardActionEventHandler newHandler = (_IGWControlEvents_KeyboardActionEventHandler)System.Delegate.Combine(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_KeyboardActionEventHandler>(
                        ref this.onKeyboardAction, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
            remove
            {
                // If another thread removes handlers at the same time, the exchange fails and the
                // loop recomputes from the fresh value.
                _IGWControlEvents_KeyboardActionEventHandler handler;
                do
                {
                    handler = this.onKeyboardAction;
                    _IGWControlEvents_KeyboardActionEventHandler newHandler = (_IGWControlEvents_KeyboardActionEventHandler)System.Delegate.Remove(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_KeyboardActionEventHandler>(
                        ref this.onKeyboardAction, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
        }
        public void Set_KeyboardActionDelegate(_IGWControlEvents_KeyboardActionEventHandler deleg)
        {
            this.onKeyboardAction = deleg;
        }
        /// <summary>
        /// True for null when no handler is set and null is passed.
        /// </summary>
        public bool Is_KeyboardActionDelegate(_IGWControlEvents_KeyboardActionEventHandler deleg)
        {
            return ((object)this.onKeyboardAction == (object)deleg);
        }
        public void Clear_KeyboardActionDelegate()
        {
            this.onKeyboardAction = null;
        }
        /// <summary>
        /// Like MouseAction, reports 0 in bHandled when no handler is subscribed; otherwise the
        /// last handler's value is returned.
        /// </summary>
        void _IGWControlEvents.KeyboardAction(GWX_KeyboardAction Action, int uMsg, int KeyCode, out int bHandled)
        {
            if (this.onKeyboardAction != null)
            {
                this.onKeyboardAction(Action, uMsg, KeyCode, out bHandled);
            }
            else
            {
                bHandled = 0;
            }
        }

        /// <summary>
        /// implement event using delegates
        /// </summary>
        private _IGWControlEvents_RouteProgressEventHandler onRouteProgress;
        public event _IGWControlEvents_RouteProgressEventHandler RouteProgressDelegate
        {
            add
            {
                // Combines route-progress handlers into one multicast delegate, in the order they
                // were added.
                _IGWControlEvents_RouteProgressEventHandler handler;
                do
                {
                    handler = this.onRouteProgress;
                    _IGWControlEvents_RouteProgressEventHandler newHandler = (_IGWControlEvents_RouteProgressEventHandler)System.Delegate.Combine(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_RouteProgressEventHandler>(
                        ref this.onRouteProgress, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
            remove
            {
                // The newest matching subscription is removed first, because Delegate.Remove
                // searches from the end of the list.
                _IGWControlEvents_RouteProgressEventHandler handler;
                do
                {
                    handler = this.onRouteProgress;
                    _IGWControlEvents_RouteProgressEventHandler newHandler = (_IGWControlEvents_RouteProgressEventHandler)System.Delegate.Remove(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_RouteProgressEventHandler>(
                        ref this.onRouteProgress, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
        }
        /// <summary>
        /// Passing a multicast delegate here installs all of its handlers in one step.
        /// </summary>
        public void Set_RouteProgressDelegate(_IGWControlEvents_RouteProgressEventHandler deleg)
        {
            this.onRouteProgress = deleg;
        }
        public bool Is_RouteProgressDelegate(_IGWControlEvents_RouteProgressEventHandler deleg)
        {
            return ((object)this.onRouteProgress == (object)deleg);
        }
        public void Clear_RouteProgressDelegate()
        {
            this.onRouteProgress = null;
        }
        /// <summary>
        /// CanContinue is passed by reference. With no handler it returns unchanged, and with
        /// several handlers each one sees the value left by the one before it.
        /// </summary>
        void _IGWControlEvents.RouteProgress(int PercentDone, ref int CanContinue)
        {
            if (this.onRouteProgress != null)
            {
                this.onRouteProgress(PercentDone, ref CanContinue);
            }
        }

        /// <summary>
        /// implement event using delegates
        /// </summary>
        private _IGWControlEvents_DrawCoordGridEventHandler onDrawCoordGrid;
        public event _IGWControlEvents_DrawCoordGridEventHandler DrawCoordGridDelegate
        {
            add
            {
                // Same compare-and-swap pattern for the coordinate-grid field.
                _IGWControlEvents_DrawCoordGridEventHandler handler;
                do
                {
                    handler = this.onDrawCoordGrid;
                    _IGWControlEvents_DrawCoordGridEventHandler newHandler = (_IGWControlEvents_DrawCoordGridEventHandler)System.Delegate.Combine(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_DrawCoordGridEventHandler>(
                        ref this.onDrawCoordGrid, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
            remove
            {
                // Leaves onDrawCoordGrid null once its last handler is removed, which makes the
                // callback below skip invocation.
                _IGWControlEvents_DrawCoordGridEventHandler handler;
                do
                {
                    handler = this.onDrawCoordGrid;
                    _IGWControlEvents_DrawCoordGridEventHandler newHandler = (_IGWControlEvents_DrawCoordGridEventHandler)System.Delegate.Remove(handler, value);
                    if (
                        ((object)handler) ==
                        ((object)System.Threading.Interlocked.CompareExchange<_IGWControlEvents_DrawCoordGridEventHandler>(
                        ref this.onDrawCoordGrid, newHandler, handler)))
                    {
                        break;
                    }
                }
                while (true);
            }
        }
        /// <summary>
        /// Replaces any handlers set earlier through the event accessor.
        /// </summary>
        public void Set_DrawCoordGridDelegate(_IGWControlEvents_DrawCoordGridEventHandler deleg)
        {
            this.onDrawCoordGrid = deleg;
        }
        public bool Is_DrawCoordGridDelegate(_IGWControlEvents_DrawCoordGridEventHandler deleg)
        {
            return ((object)this.onDrawCoordGrid == (object)deleg);
        }
        public void Clear_DrawCoordGridDelegate()
        {
            this.onDrawCoordGrid = null;
        }
        /// <summary>
        /// Handlers can change any of the four ref values, and the caller receives them. For
        /// example, a handler that sets ZOrder to 2 hands 2 back to the caller. With no handler,
        /// the caller's own values stand.
        /// </summary>
        void _IGWControlEvents.DrawCoordGrid(ref int DeltaLat, ref int DeltaLon, ref int LineColor, ref int ZOrder)
        {
            if (this.onDrawCoordGrid != null)
            {
                this.onDrawCoordGrid(ref DeltaLat, ref DeltaLon, ref LineColor, ref ZOrder);
            }
        }
    }
}
