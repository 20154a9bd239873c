/*
 * Joins the events of IWMClientXEvents_Event to this class's add_ and remove_ methods and tears
 * down the connection to the control. Every event is an explicit interface implementation, so
 * handlers can be added only through an IWMClientXEvents_Event reference. Each accessor passes the
 * delegate straight to the method of the same name, with no checks in between. The teardown works
 * on two fields shared with the rest of the class: m_ConnectionPoint and m_aEventSinkHelpers, a
 * collection of sinks that each hold an advise cookie. It runs under the monitor of this instance
 * and leaves both fields null, so a second call finds nothing to do.
 */
namespace wmclient
{
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// The rest of the event provider: the events of IWMClientXEvents_Event, each handed to its add_ and remove_
    /// method, and the release of the connection point that Dispose asks for.
    /// </summary>
    internal sealed partial class IWMClientXEvents_EventProvider
    {
        /// <summary>
        /// A null value is not filtered here; add_OnActivate receives whatever the caller passed.
        /// </summary>
        event IWMClientXEvents_OnActivateEventHandler IWMClientXEvents_Event.OnActivate
        {
            add { add_OnActivate(value); }
            remove { remove_OnActivate(value); }
        }

        /// <summary>
        /// Each remaining event follows the same pattern, with the add and remove accessors named
        /// after the event.
        /// </summary>
        event IWMClientXEvents_OnMouseDownEventHandler IWMClientXEvents_Event.OnMouseDown
        {
            add { add_OnMouseDown(value); }
            remove { remove_OnMouseDown(value); }
        }

        event IWMClientXEvents_OnMouseMoveEventHandler IWMClientXEvents_Event.OnMouseMove
        {
            add { add_OnMouseMove(value); }
            remove { remove_OnMouseMove(value); }
        }

        event IWMClientXEvents_OnMouseUpEventHandler IWMClientXEvents_Event.OnMouseUp
        {
            add { add_OnMouseUp(value); }
            remove { remove_OnMouseUp(value); }
        }

        event IWMClientXEvents_OnClickEventHandler IWMClientXEvents_Event.OnClick
        {
            add { add_OnClick(value); }
            remove { remove_OnClick(value); }
        }

        event IWMClientXEvents_OnDblClickEventHandler IWMClientXEvents_Event.OnDblClick
        {
            add { add_OnDblClick(value); }
            remove { remove_OnDblClick(value); }
        }

        event IWMClientXEvents_OnKeyDownEventHandler IWMClientXEvents_Event.OnKeyDown
        {
            add { add_OnKeyDown(value); }
            remove { remove_OnKeyDown(value); }
        }

        event IWMClientXEvents_OnKeyUpEventHandler IWMClientXEvents_Event.OnKeyUp
        {
            add { add_OnKeyUp(value); }
            remove { remove_OnKeyUp(value); }
        }

        event IWMClientXEvents_OnKeyPressEventHandler IWMClientXEvents_Event.OnKeyPress
        {
            add { add_OnKeyPress(value); }
            remove { remove_OnKeyPress(value); }
        }

        event IWMClientXEvents_OnCustomToolDownEventHandler IWMClientXEvents_Event.OnCustomToolDown
        {
            add { add_OnCustomToolDown(value); }
            remove { remove_OnCustomToolDown(value); }
        }

        event IWMClientXEvents_OnCustomToolMoveEventHandler IWMClientXEvents_Event.OnCustomToolMove
        {
            add { add_OnCustomToolMove(value); }
            remove { remove_OnCustomToolMove(value); }
        }

        event IWMClientXEvents_OnCustomToolUpEventHandler IWMClientXEvents_Event.OnCustomToolUp
        {
            add { add_OnCustomToolUp(value); }
            remove { remove_OnCustomToolUp(value); }
        }

        event IWMClientXEvents_BeforeInvalidateEventHandler IWMClientXEvents_Event.BeforeInvalidate
        {
            add { add_BeforeInvalidate(value); }
            remove { remove_BeforeInvalidate(value); }
        }

        event IWMClientXEvents_OnInvalidateEventHandler IWMClientXEvents_Event.OnInvalidate
        {
            add { add_OnInvalidate(value); }
            remove { remove_OnInvalidate(value); }
        }

        event IWMClientXEvents_OnViewChangeEventHandler IWMClientXEvents_Event.OnViewChange
        {
            add { add_OnViewChange(value); }
            remove { remove_OnViewChange(value); }
        }

        event IWMClientXEvents_OnSelectionChangeEventHandler IWMClientXEvents_Event.OnSelectionChange
        {
            add { add_OnSelectionChange(value); }
            remove { remove_OnSelectionChange(value); }
        }

        event IWMClientXEvents_OnStartEditEventHandler IWMClientXEvents_Event.OnStartEdit
        {
            add { add_OnStartEdit(value); }
            remove { remove_OnStartEdit(value); }
        }

        event IWMClientXEvents_OnStopEditEventHandler IWMClientXEvents_Event.OnStopEdit
        {
            add { add_OnStopEdit(value); }
            remove { remove_OnStopEdit(value); }
        }

        event IWMClientXEvents_OnUserDrawEventHandler IWMClientXEvents_Event.OnUserDraw
        {
            add { add_OnUserDraw(value); }
            remove { remove_OnUserDraw(value); }
        }

        event IWMClientXEvents_OnInfToolEventHandler IWMClientXEvents_Event.OnInfTool
        {
            add { add_OnInfTool(value); }
            remove { remove_OnInfTool(value); }
        }

        event IWMClientXEvents_OnCalcLengthEventHandler IWMClientXEvents_Event.OnCalcLength
        {
            add { add_OnCalcLength(value); }
            remove { remove_OnCalcLength(value); }
        }

        event IWMClientXEvents_OnSelectToolEventHandler IWMClientXEvents_Event.OnSelectTool
        {
            add { add_OnSelectTool(value); }
            remove { remove_OnSelectTool(value); }
        }

        event IWMClientXEvents_OnCustomToolDownExEventHandler IWMClientXEvents_Event.OnCustomToolDownEx
        {
            add { add_OnCustomToolDownEx(value); }
            remove { remove_OnCustomToolDownEx(value); }
        }

        event IWMClientXEvents_OnCustomToolMoveExEventHandler IWMClientXEvents_Event.OnCustomToolMoveEx
        {
            add { add_OnCustomToolMoveEx(value); }
            remove { remove_OnCustomToolMoveEx(value); }
        }

        event IWMClientXEvents_OnCustomToolUpExEventHandler IWMClientXEvents_Event.OnCustomToolUpEx
        {
            add { add_OnCustomToolUpEx(value); }
            remove { remove_OnCustomToolUpEx(value); }
        }

        event IWMClientXEvents_BeforeHintEventHandler IWMClientXEvents_Event.BeforeHint
        {
            add { add_BeforeHint(value); }
            remove { remove_BeforeHint(value); }
        }

        event IWMClientXEvents_AfterHintEventHandler IWMClientXEvents_Event.AfterHint
        {
            add { add_AfterHint(value); }
            remove { remove_AfterHint(value); }
        }

        event IWMClientXEvents_OnClearHintEventHandler IWMClientXEvents_Event.OnClearHint
        {
            add { add_OnClearHint(value); }
            remove { remove_OnClearHint(value); }
        }

        event IWMClientXEvents_OnNetErrorEventHandler IWMClientXEvents_Event.OnNetError
        {
            add { add_OnNetError(value); }
            remove { remove_OnNetError(value); }
        }

        /// <summary>
        /// This is the last of the thirty forwarding events, one for each method of
        /// IWMClientXEvents.
        /// </summary>
        event IWMClientXEvents_OnClientTimeOutEventHandler IWMClientXEvents_Event.OnClientTimeOut
        {
            add { add_OnClientTimeOut(value); }
            remove { remove_OnClientTimeOut(value); }
        }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point; a later add connects anew.
        /// </summary>
        private void Finalize()
        {
            // Locks on this instance, so teardown cannot interleave with other code that also
            // locks this object.
            Monitor.Enter(this);
            try
            {
                // A null connection point means nothing is connected, either because no handler
                // was ever added or because teardown already ran, so the body is skipped.
                if (m_ConnectionPoint != null)
                {
                    // foreach casts each element to IWMClientXEvents_SinkHelper; an element of any
                    // other type would throw InvalidCastException.
                    foreach (IWMClientXEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        // m_dwCookie identifies this sink's advise on the connection point. If
                        // Unadvise throws, the loop and the lines after it are skipped, both
                        // fields keep their values, and the exception leaves the method once the
                        // lock is released.
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Releases the runtime wrapper's reference to the connection point; the field
                    // is then cleared, so no call goes through the released wrapper.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    // The sink collection is dropped with the connection point, because every
                    // cookie in it belongs to that connection point.
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                // Runs on every path out of the try, including the exception from Unadvise, so the
                // lock is never left held.
                Monitor.Exit(this);
            }
        }
    }
}
