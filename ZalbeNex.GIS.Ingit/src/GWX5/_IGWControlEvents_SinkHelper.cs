/*
 * Receives callbacks from a COM event source through the _IGWControlEvents interface and hands
 * each one to a .NET delegate. Each of the six callbacks has a private delegate field and a public
 * event whose add and remove update that field with a lock-free compare-and-swap loop. Each also
 * has plain Set_, Is_ and Clear_ methods that overwrite or test the field, and an explicit
 * interface method that invokes it. The provider creates an instance, advises it on a connection
 * point and stores the returned cookie in Cookie. Callbacks with out parameters report 0 when no
 * delegate is attached.
 */
namespace ZalbeNex.GIS.Ingit.GWX5
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM callers
    /// reach this object only through the interfaces it implements, here _IGWControlEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal class _IGWControlEvents_SinkHelper : _IGWControlEvents
    {
        /// <summary>
        /// Written by the provider's Advise call and read back for Unadvise; nothing in this class
        /// reads it.
        /// </summary>
        public int Cookie;
        /// <summary>
        /// Each of these fields holds a multicast delegate, null when no handler is attached; the
        /// callback methods test it before invoking.
        /// </summary>
        private _IGWControlEvents_MouseActionEventHandler mouseActionHandler;
        private _IGWControlEvents_SelfDrawEventHandler selfDrawHandler;
        private _IGWControlEvents_SelectEventHandler selectHandler;
        private _IGWControlEvents_KeyboardActionEventHandler keyboardActionHandler;
        private _IGWControlEvents_RouteProgressEventHandler routeProgressHandler;
        private _IGWControlEvents_DrawCoordGridEventHandler drawCoordGridHandler;

        public  event _IGWControlEvents_MouseActionEventHandler MouseActionDelegate
        {
            add
            {
                // Snapshot of the current list; the loop retries until no other thread has changed
                // the field between this read and the swap.
                _IGWControlEvents_MouseActionEventHandler handler = this.mouseActionHandler;
                _IGWControlEvents_MouseActionEventHandler objA = null;
                do
                {
                    objA = handler;
                    // Delegate.Combine returns value itself when objA is null, and otherwise
                    // builds a new delegate with value appended, leaving the old list unchanged.
                    _IGWControlEvents_MouseActionEventHandler handler3 = (_IGWControlEvents_MouseActionEventHandler) Delegate.Combine((Delegate) objA, (Delegate) value);
                    // CompareExchange stores handler3 only if the field still equals objA, and
                    // returns the field's prior value either way. Example: the field holds A, this
                    // thread builds A+B, another thread meanwhile stores A+C; the call returns
                    // A+C, which differs from A, so the loop runs again and builds A+C+B.
                    handler = Interlocked.CompareExchange<_IGWControlEvents_MouseActionEventHandler>(ref this.mouseActionHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
            remove
            {
                _IGWControlEvents_MouseActionEventHandler handler = this.mouseActionHandler;
                _IGWControlEvents_MouseActionEventHandler objA = null;
                do
                {
                    objA = handler;
                    // Delegate.Remove drops the last matching occurrence of value; if value is
                    // absent the list comes back unchanged, and removing the only entry yields
                    // null.
                    _IGWControlEvents_MouseActionEventHandler handler3 = (_IGWControlEvents_MouseActionEventHandler) Delegate.Remove((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_MouseActionEventHandler>(ref this.mouseActionHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
        }

        /// <summary>
        /// Overwrites the whole list with a plain assignment, outside the compare-and-swap used by
        /// the event, so it replaces any handlers added through MouseActionDelegate.
        /// </summary>
        public void Set_MouseActionDelegate(_IGWControlEvents_MouseActionEventHandler deleg)
        {
            this.mouseActionHandler = deleg;
        }

        /// <summary>
        /// Delegate equality compares invocation lists, so this is true only when the field holds
        /// the same targets and methods in the same order as deleg; two nulls also compare equal.
        /// </summary>
        public bool Is_MouseActionDelegate(_IGWControlEvents_MouseActionEventHandler deleg)
        {
            return (this.mouseActionHandler == deleg);
        }

        /// <summary>
        /// Detaches every MouseAction handler at once, including those added through the event.
        /// </summary>
        public void Clear_MouseActionDelegate()
        {
            this.mouseActionHandler = null;
        }

        /// <summary>
        /// Entry point the COM source calls for each mouse action; it passes all four inputs
        /// straight through.
        /// </summary>
        void _IGWControlEvents.MouseAction(tagGWX_MouseAction Action, int uMsg, int x, int y, out int bHandled)
        {
            if (this.mouseActionHandler != null)
            {
                // With several handlers, each runs in order and must assign bHandled; the value
                // left by the last one is what the COM caller receives.
                this.mouseActionHandler(Action, uMsg, x, y, out bHandled);
            }
            else
            {
                // An out parameter needs a value on every path, so with no handler the caller gets
                // 0.
                bHandled = 0;
            }
        }

        /// <summary>
        /// Same compare-and-swap add and remove as MouseActionDelegate, applied to selfDrawHandler.
        /// </summary>
        public  event _IGWControlEvents_SelfDrawEventHandler SelfDrawDelegate
        {
            add
            {
                _IGWControlEvents_SelfDrawEventHandler handler = this.selfDrawHandler;
                _IGWControlEvents_SelfDrawEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_SelfDrawEventHandler handler3 = (_IGWControlEvents_SelfDrawEventHandler) Delegate.Combine((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_SelfDrawEventHandler>(ref this.selfDrawHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
            remove
            {
                _IGWControlEvents_SelfDrawEventHandler handler = this.selfDrawHandler;
                _IGWControlEvents_SelfDrawEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_SelfDrawEventHandler handler3 = (_IGWControlEvents_SelfDrawEventHandler) Delegate.Remove((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_SelfDrawEventHandler>(ref this.selfDrawHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
        }

        /// <summary>
        /// Same plain Set_, Is_ and Clear_ trio as for MouseAction, acting on selfDrawHandler.
        /// </summary>
        public void Set_SelfDrawDelegate(_IGWControlEvents_SelfDrawEventHandler deleg)
        {
            this.selfDrawHandler = deleg;
        }

        public bool Is_SelfDrawDelegate(_IGWControlEvents_SelfDrawEventHandler deleg)
        {
            return (this.selfDrawHandler == deleg);
        }

        public void Clear_SelfDrawDelegate()
        {
            this.selfDrawHandler = null;
        }

        /// <summary>
        /// Has no out parameter, so with no handler the callback simply returns.
        /// </summary>
        void _IGWControlEvents.SelfDraw(int hDC, int left, int top, int right, int bottom)
        {
            if (this.selfDrawHandler != null)
            {
                this.selfDrawHandler(hDC, left, top, right, bottom);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern, applied to selectHandler.
        /// </summary>
        public  event _IGWControlEvents_SelectEventHandler SelectDelegate
        {
            add
            {
                _IGWControlEvents_SelectEventHandler handler = this.selectHandler;
                _IGWControlEvents_SelectEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_SelectEventHandler handler3 = (_IGWControlEvents_SelectEventHandler) Delegate.Combine((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_SelectEventHandler>(ref this.selectHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
            remove
            {
                _IGWControlEvents_SelectEventHandler handler = this.selectHandler;
                _IGWControlEvents_SelectEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_SelectEventHandler handler3 = (_IGWControlEvents_SelectEventHandler) Delegate.Remove((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_SelectEventHandler>(ref this.selectHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
        }

        /// <summary>
        /// Plain assignment that replaces any Select handlers added through the event.
        /// </summary>
        public void Set_SelectDelegate(_IGWControlEvents_SelectEventHandler deleg)
        {
            this.selectHandler = deleg;
        }

        public bool Is_SelectDelegate(_IGWControlEvents_SelectEventHandler deleg)
        {
            return (this.selectHandler == deleg);
        }

        public void Clear_SelectDelegate()
        {
            this.selectHandler = null;
        }

        /// <summary>
        /// The four doubles reach the handler unchanged, in the order South, West, North, East.
        /// </summary>
        void _IGWControlEvents.Select(double South, double West, double North, double East)
        {
            if (this.selectHandler != null)
            {
                this.selectHandler(South, West, North, East);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern, applied to keyboardActionHandler.
        /// </summary>
        public  event _IGWControlEvents_KeyboardActionEventHandler KeyboardActionDelegate
        {
            add
            {
                _IGWControlEvents_KeyboardActionEventHandler handler = this.keyboardActionHandler;
                _IGWControlEvents_KeyboardActionEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_KeyboardActionEventHandler handler3 = (_IGWControlEvents_KeyboardActionEventHandler) Delegate.Combine((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_KeyboardActionEventHandler>(ref this.keyboardActionHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
            remove
            {
                _IGWControlEvents_KeyboardActionEventHandler handler = this.keyboardActionHandler;
                _IGWControlEvents_KeyboardActionEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_KeyboardActionEventHandler handler3 = (_IGWControlEvents_KeyboardActionEventHandler) Delegate.Remove((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_KeyboardActionEventHandler>(ref this.keyboardActionHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
        }

        /// <summary>
        /// Plain assignment that replaces any KeyboardAction handlers added through the event.
        /// </summary>
        public void Set_KeyboardActionDelegate(_IGWControlEvents_KeyboardActionEventHandler deleg)
        {
            this.keyboardActionHandler = deleg;
        }

        public bool Is_KeyboardActionDelegate(_IGWControlEvents_KeyboardActionEventHandler deleg)
        {
            return (this.keyboardActionHandler == deleg);
        }

        public void Clear_KeyboardActionDelegate()
        {
            this.keyboardActionHandler = null;
        }

        void _IGWControlEvents.KeyboardAction(GWX_KeyboardAction Action, int uMsg, int KeyCode, out int bHandled)
        {
            if (this.keyboardActionHandler != null)
            {
                // As with MouseAction, the last handler in the list sets the bHandled value that
                // is returned.
                this.keyboardActionHandler(Action, uMsg, KeyCode, out bHandled);
            }
            else
            {
                // Default result when no KeyboardAction handler is attached.
                bHandled = 0;
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern, applied to routeProgressHandler.
        /// </summary>
        public  event _IGWControlEvents_RouteProgressEventHandler RouteProgressDelegate
        {
            add
            {
                _IGWControlEvents_RouteProgressEventHandler handler = this.routeProgressHandler;
                _IGWControlEvents_RouteProgressEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_RouteProgressEventHandler handler3 = (_IGWControlEvents_RouteProgressEventHandler) Delegate.Combine((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_RouteProgressEventHandler>(ref this.routeProgressHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
            remove
            {
                _IGWControlEvents_RouteProgressEventHandler handler = this.routeProgressHandler;
                _IGWControlEvents_RouteProgressEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_RouteProgressEventHandler handler3 = (_IGWControlEvents_RouteProgressEventHandler) Delegate.Remove((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_RouteProgressEventHandler>(ref this.routeProgressHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
        }

        /// <summary>
        /// Plain assignment that replaces any RouteProgress handlers added through the event.
        /// </summary>
        public void Set_RouteProgressDelegate(_IGWControlEvents_RouteProgressEventHandler deleg)
        {
            this.routeProgressHandler = deleg;
        }

        public bool Is_RouteProgressDelegate(_IGWControlEvents_RouteProgressEventHandler deleg)
        {
            return (this.routeProgressHandler == deleg);
        }

        public void Clear_RouteProgressDelegate()
        {
            this.routeProgressHandler = null;
        }

        void _IGWControlEvents.RouteProgress(int PercentDone, out int CanContinue)
        {
            if (this.routeProgressHandler != null)
            {
                // Each handler receives PercentDone and must assign CanContinue; the last
                // handler's value is passed back to the COM caller.
                this.routeProgressHandler(PercentDone, out CanContinue);
            }
            else
            {
                // Default result for RouteProgress when nothing is attached.
                CanContinue = 0;
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern, applied to drawCoordGridHandler.
        /// </summary>
        public  event _IGWControlEvents_DrawCoordGridEventHandler DrawCoordGridDelegate
        {
            add
            {
                _IGWControlEvents_DrawCoordGridEventHandler handler = this.drawCoordGridHandler;
                _IGWControlEvents_DrawCoordGridEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_DrawCoordGridEventHandler handler3 = (_IGWControlEvents_DrawCoordGridEventHandler) Delegate.Combine((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_DrawCoordGridEventHandler>(ref this.drawCoordGridHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
            remove
            {
                _IGWControlEvents_DrawCoordGridEventHandler handler = this.drawCoordGridHandler;
                _IGWControlEvents_DrawCoordGridEventHandler objA = null;
                do
                {
                    objA = handler;
                    _IGWControlEvents_DrawCoordGridEventHandler handler3 = (_IGWControlEvents_DrawCoordGridEventHandler) Delegate.Remove((Delegate) objA, (Delegate) value);
                    handler = Interlocked.CompareExchange<_IGWControlEvents_DrawCoordGridEventHandler>(ref this.drawCoordGridHandler, handler3, objA);
                }
                while ((object) handler != (object) objA);
            }
        }

        /// <summary>
        /// Like the other Set_ methods, a plain assignment that replaces any handlers added through
        /// the event.
        /// </summary>
        public void Set_DrawCoordGridDelegate(_IGWControlEvents_DrawCoordGridEventHandler deleg)
        {
            this.drawCoordGridHandler = deleg;
        }

        public bool Is_DrawCoordGridDelegate(_IGWControlEvents_DrawCoordGridEventHandler deleg)
        {
            return (this.drawCoordGridHandler == deleg);
        }

        public void Clear_DrawCoordGridDelegate()
        {
            this.drawCoordGridHandler = null;
        }

        /// <summary>
        /// All four parameters are passed by reference, so a handler can change them and the COM
        /// caller sees the new values.
        /// </summary>
        void _IGWControlEvents.DrawCoordGrid(ref int DeltaLat, ref int DeltaLon, ref int LineColor, ref int ZOrder)
        {
            if (this.drawCoordGridHandler != null)
            {
                // With several handlers, each sees the values left by the one before it; with
                // none, the four values go back exactly as received.
                this.drawCoordGridHandler(ref DeltaLat, ref DeltaLon, ref LineColor, ref ZOrder);
            }
        }
    }
}
