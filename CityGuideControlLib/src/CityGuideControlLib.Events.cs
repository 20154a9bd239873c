/*
 * Bridges the control's COM event interface to .NET events. _DCityGuideControlEvents_Event lists
 * the nine events, and the provider implements each one explicitly, routing the adding and
 * removing of a handler to its add_ and remove_ methods. Each _DCityGuideControlEvents_SinkHelper
 * is a sink object whose methods forward to its public delegate fields; it also keeps the cookie
 * its connection was made under. Finalize holds a lock on the provider while it hands every
 * helper's cookie back to the connection point and then releases that point.
 */
#pragma warning disable 1591

namespace CityGuideControlLib
{

    /// <summary>
    /// The control's events as .NET sees them: adding a handler advises a sink on the control's connection point
    /// through _DCityGuideControlEvents_EventProvider.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_DCityGuideControlEvents), typeof(_DCityGuideControlEvents_EventProvider))]
    public interface _DCityGuideControlEvents_Event {

        /// <summary>
        /// Each event's delegate type has the signature of the interface method of the same name,
        /// and the sink helper forwards that method's call to it.
        /// </summary>
        event _DCityGuideControlEvents_ClickEventHandler Click;

        event _DCityGuideControlEvents_DblClickEventHandler DblClick;

        event _DCityGuideControlEvents_MouseDownEventHandler MouseDown;

        event _DCityGuideControlEvents_MouseUpEventHandler MouseUp;

        event _DCityGuideControlEvents_MouseMoveEventHandler MouseMove;

        event _DCityGuideControlEvents_SelfDrawEventHandler SelfDraw;

        event _DCityGuideControlEvents_KeyDownEventHandler KeyDown;

        event _DCityGuideControlEvents_KeyPressEventHandler KeyPress;

        event _DCityGuideControlEvents_KeyUpEventHandler KeyUp;
    }

    /// <summary>
    /// The sink that the event provider advises for one handler: the control calls its method of the event, which
    /// hands the call on to the one delegate it holds (the others stay null).
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DCityGuideControlEvents_SinkHelper : _DCityGuideControlEvents {

        /// <summary>
        /// There is one field per event, public so it can be set from outside the class. When a
        /// field is null, the matching method below does nothing when the control calls it.
        /// </summary>
        public _DCityGuideControlEvents_ClickEventHandler m_ClickDelegate;

        public _DCityGuideControlEvents_DblClickEventHandler m_DblClickDelegate;

        public _DCityGuideControlEvents_MouseDownEventHandler m_MouseDownDelegate;

        public _DCityGuideControlEvents_MouseUpEventHandler m_MouseUpDelegate;

        public _DCityGuideControlEvents_MouseMoveEventHandler m_MouseMoveDelegate;

        public _DCityGuideControlEvents_SelfDrawEventHandler m_SelfDrawDelegate;

        public _DCityGuideControlEvents_KeyDownEventHandler m_KeyDownDelegate;

        public _DCityGuideControlEvents_KeyPressEventHandler m_KeyPressDelegate;

        public _DCityGuideControlEvents_KeyUpEventHandler m_KeyUpDelegate;

        /// <summary> The connection's cookie, which Unadvise takes. </summary>
        public int m_dwCookie;

        public void Click() {
            // The helper implements the whole event interface, so the control can call any of its
            // nine methods; only the methods whose field is set pass the call on.
            if ((this.m_ClickDelegate != null)) {
                this.m_ClickDelegate();
            }
        }

        public void DblClick() {
            if ((this.m_DblClickDelegate != null)) {
                this.m_DblClickDelegate();
            }
        }

        public void MouseDown(short Button, short Shift, int X, int Y) {
            // The mouse values go to the delegate in the order the control gives them, with no
            // conversion.
            if ((this.m_MouseDownDelegate != null)) {
                this.m_MouseDownDelegate(Button, Shift, X, Y);
            }
        }

        public void MouseUp(short Button, short Shift, int X, int Y) {
            if ((this.m_MouseUpDelegate != null)) {
                this.m_MouseUpDelegate(Button, Shift, X, Y);
            }
        }

        public void MouseMove(short Button, short Shift, int X, int Y) {
            if ((this.m_MouseMoveDelegate != null)) {
                this.m_MouseMoveDelegate(Button, Shift, X, Y);
            }
        }

        public void SelfDraw(int hDc, int Left, int Top, int Right, int Bottom) {
            if ((this.m_SelfDrawDelegate != null)) {
                this.m_SelfDrawDelegate(hDc, Left, Top, Right, Bottom);
            }
        }

        public void KeyDown(ref short KeyCode, short Shift) {
            if ((this.m_KeyDownDelegate != null)) {
                // KeyCode is passed on by ref, so a value a handler writes goes back to the
                // control as the call's result.
                this.m_KeyDownDelegate(ref KeyCode, Shift);
            }
        }

        public void KeyPress(ref short KeyAscii) {
            if ((this.m_KeyPressDelegate != null)) {
                this.m_KeyPressDelegate(ref KeyAscii);
            }
        }

        public void KeyUp(ref short KeyCode, short Shift) {
            if ((this.m_KeyUpDelegate != null)) {
                this.m_KeyUpDelegate(ref KeyCode, Shift);
            }
        }
    }

    /// <summary>
    /// The rest of the event provider: the events of _DCityGuideControlEvents_Event, each handed to its add_ and
    /// remove_ method, and the release of the connection point that Dispose asks for.
    /// </summary>
    internal sealed partial class _DCityGuideControlEvents_EventProvider {

        /// <summary>
        /// This is an explicit implementation, so callers reach these events only through the
        /// _DCityGuideControlEvents_Event interface; the accessors hold no state of their own.
        /// </summary>
        event _DCityGuideControlEvents_ClickEventHandler _DCityGuideControlEvents_Event.Click {
            add { this.add_Click(value); }
            remove { this.remove_Click(value); }
        }

        event _DCityGuideControlEvents_DblClickEventHandler _DCityGuideControlEvents_Event.DblClick {
            add { this.add_DblClick(value); }
            remove { this.remove_DblClick(value); }
        }

        event _DCityGuideControlEvents_MouseDownEventHandler _DCityGuideControlEvents_Event.MouseDown {
            add { this.add_MouseDown(value); }
            remove { this.remove_MouseDown(value); }
        }

        event _DCityGuideControlEvents_MouseUpEventHandler _DCityGuideControlEvents_Event.MouseUp {
            add { this.add_MouseUp(value); }
            remove { this.remove_MouseUp(value); }
        }

        event _DCityGuideControlEvents_MouseMoveEventHandler _DCityGuideControlEvents_Event.MouseMove {
            add { this.add_MouseMove(value); }
            remove { this.remove_MouseMove(value); }
        }

        event _DCityGuideControlEvents_SelfDrawEventHandler _DCityGuideControlEvents_Event.SelfDraw {
            add { this.add_SelfDraw(value); }
            remove { this.remove_SelfDraw(value); }
        }

        event _DCityGuideControlEvents_KeyDownEventHandler _DCityGuideControlEvents_Event.KeyDown {
            add { this.add_KeyDown(value); }
            remove { this.remove_KeyDown(value); }
        }

        event _DCityGuideControlEvents_KeyPressEventHandler _DCityGuideControlEvents_Event.KeyPress {
            add { this.add_KeyPress(value); }
            remove { this.remove_KeyPress(value); }
        }

        event _DCityGuideControlEvents_KeyUpEventHandler _DCityGuideControlEvents_Event.KeyUp {
            add { this.add_KeyUp(value); }
            remove { this.remove_KeyUp(value); }
        }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point; a later add connects anew.
        /// </summary>
        private void Finalize() {
            // Monitor.Enter sets lockTaken only once the lock is held, so the finally block exits
            // the monitor only when this call entered it.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // When the connection point is already null the body is skipped, so a second call
                // does nothing.
                if (this.m_ConnectionPoint != null) {
                    foreach (_DCityGuideControlEvents_SinkHelper helper in this.m_aEventSinkHelpers) {
                        // Each helper was advised under its own cookie, so every helper is
                        // unadvised separately before the connection point itself is let go.
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // ReleaseComObject drops this wrapper's reference on the COM connection point.
                    // Both fields are cleared after it, so the null check above skips the work
                    // next time.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
#pragma warning restore 1591
