#pragma warning disable 1591

namespace CityGuideControlLib
{
    
    
    internal sealed partial class _DCityGuideControlEvents_EventProvider : _DCityGuideControlEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and never cleared here; Init queries it every time the
        /// connection has to be set up again, so it must stay usable for the provider's whole
        /// lifetime.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one entry per successful add call across all nine event kinds, so its Count is the
        /// total number of live subscriptions, not a per-event count. It is null before the first
        /// add and again after the last remove, which is why each remove method tests it before
        /// scanning.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not connected; the add methods treat that as the signal to call Init, and the
        /// remove methods set it back to null after releasing it on the last removal.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Must run under the instance lock and only while m_ConnectionPoint is null, as the add
        /// methods ensure; it replaces both the connection point and the helper list, so calling it
        /// with live subscriptions would lose the helpers and cookies that the remove methods need
        /// for Unadvise.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP;
            // The 16 bytes form the identifier of the outgoing interface whose connection point is
            // wanted; the Guid(byte[]) constructor requires exactly 16 bytes and throws otherwise.
            System.Guid g1 = new System.Guid(new byte[] {
                        19,
                        138,
                        90,
                        78,
                        78,
                        224,
                        101,
                        73,
                        139,
                        88,
                        96,
                        154,
                        96,
                        157,
                        167,
                        75});
            // If the container has no connection point for that identifier, the failure surfaces
            // as an exception before either field is assigned, so the calling add method leaves
            // through its finally block without subscribing and both fields stay null.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g1, out pCP);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            // The list is created only here, so after a full teardown by a remove method the next
            // add starts from an empty list rather than a null one.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each call makes a separate subscription, even for a handler already added: adding the
        /// same delegate twice yields two helpers, two Advise registrations and two cookies, and
        /// takes two remove calls to undo.
        /// </summary>
        public void add_Click(_DCityGuideControlEvents_ClickEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            // Monitor.Enter with a ref flag sets lockTaken to true only once the lock is actually
            // held, so the finally block releases the lock only when it was acquired.
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // The connection point is looked up lazily, on the first subscription and again on
                // the first one after the last subscription was removed.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                // Advise gives the connection point a reference to the helper as the event sink
                // and returns a cookie for that registration; if it throws, the helper never
                // reaches the list, so nothing is left to clean up.
                this.m_ConnectionPoint.Advise(helper, out i);
                // The cookie is the only handle Unadvise accepts, so it is stored with the helper
                // for the matching remove call.
                helper.m_dwCookie = i;
                helper.m_ClickDelegate = h;
                // Appending only after Advise has succeeded keeps every list entry backed by a
                // live registration.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removing a handler that was never added, or calling this before any add, does nothing:
        /// either the list is null or the scan finds no match.
        /// </summary>
        public void remove_Click(_DCityGuideControlEvents_ClickEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    // Count is read before anything is removed, so it includes the helper about to
                    // go; the loop leaves with break right after RemoveAt, so this stale bound is
                    // never used to index into the shorter list.
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null check skips helpers that carry no Click handler, such as those
                        // created by other add methods; Delegate.Equals matches on target and
                        // method, so a new delegate built from the same method and instance also
                        // matches.
                        if ((helper.m_ClickDelegate != null) && helper.m_ClickDelegate.Equals(h))
                        {
                            // Only the first match is removed; if the same handler was added
                            // twice, the earlier helper goes and the later one stays registered.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Because count covers every event kind, teardown happens only when
                            // this was the last subscription of any kind. Example: after adding a
                            // Click and a KeyDown handler, removing Click sees count 2 and keeps
                            // the connection; removing KeyDown then sees count 1, unadvises,
                            // releases and resets.
                            if (count == 1)
                            {
                                // ReleaseComObject decrements the runtime wrapper's reference
                                // count on the connection point; the field is cleared right after,
                                // so no later call reaches the released wrapper.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // With the list null, later remove calls stop at the null check
                                // until an add recreates the list through Init.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Follows the same path as add_Click, but stores the handler in the helper's DblClick
        /// field; the helper joins the shared list, so DblClick subscriptions also count toward the
        /// teardown check in every remove method.
        /// </summary>
        public void add_DblClick(_DCityGuideControlEvents_DblClickEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_DblClickDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Scans the whole shared list but tests only the DblClick field, stopping at the first
        /// equal handler.
        /// </summary>
        public void remove_DblClick(_DCityGuideControlEvents_DblClickEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_DblClickDelegate != null) && helper.m_DblClickDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the number of subscriptions of all kinds before this
                            // removal, so a value of 1 means this DblClick helper was the only one
                            // left.
                            if (count == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Holding the instance lock across Init, Advise and the append means a concurrent remove
        /// can never see a helper in the list whose cookie is not yet set.
        /// </summary>
        public void add_MouseDown(_DCityGuideControlEvents_MouseDownEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                // Reaching this line means m_ConnectionPoint is non-null, because a failing Init
                // throws before it.
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_MouseDownDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Undoes one add_MouseDown registration; helpers added for other events are passed over
        /// even when they share the list.
        /// </summary>
        public void remove_MouseDown(_DCityGuideControlEvents_MouseDownEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_MouseDownDelegate != null) && helper.m_MouseDownDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise gets the cookie stored by the matching add, so exactly that
                            // registration is dropped, even when several helpers hold the same
                            // handler.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// A new helper is created for each call rather than reused, so every subscription has its
        /// own sink object and cookie.
        /// </summary>
        public void add_MouseUp(_DCityGuideControlEvents_MouseUpEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_MouseUpDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Returns without effect when the list is null, which is the state both before the first
        /// add and after the last remove.
        /// </summary>
        public void remove_MouseUp(_DCityGuideControlEvents_MouseUpEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_MouseUpDelegate != null) && helper.m_MouseUpDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release and reset happen under the lock, so an add that arrives
                                // meanwhile waits, then finds m_ConnectionPoint null and
                                // reconnects through Init.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a MouseMove handler through the same lazy-connect, Advise, store-cookie,
        /// append sequence as the other add methods.
        /// </summary>
        public void add_MouseMove(_DCityGuideControlEvents_MouseMoveEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_MouseMoveDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only a helper whose MouseMove field equals h is removed; the loop stops at the first
        /// such helper.
        /// </summary>
        public void remove_MouseMove(_DCityGuideControlEvents_MouseMoveEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_MouseMoveDelegate != null) && helper.m_MouseMoveDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a SelfDraw handler; the cookie is set on the helper before the helper is
        /// stored, so the list never holds an entry without one.
        /// </summary>
        public void add_SelfDraw(_DCityGuideControlEvents_SelfDrawEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_SelfDrawDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one SelfDraw subscription; if none matches, the list and connection point stay
        /// as they were.
        /// </summary>
        public void remove_SelfDraw(_DCityGuideControlEvents_SelfDrawEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_SelfDrawDelegate != null) && helper.m_SelfDrawDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a KeyDown handler; if Init or Advise throws, the lock is still released by
        /// the finally block and the list is unchanged.
        /// </summary>
        public void add_KeyDown(_DCityGuideControlEvents_KeyDownEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_KeyDownDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one KeyDown subscription; the connection is released only if this helper was the
        /// last entry of any kind.
        /// </summary>
        public void remove_KeyDown(_DCityGuideControlEvents_KeyDownEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_KeyDownDelegate != null) && helper.m_KeyDownDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a KeyPress handler through the shared list and connection point used by every
        /// event kind.
        /// </summary>
        public void add_KeyPress(_DCityGuideControlEvents_KeyPressEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_KeyPressDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose KeyPress field equals h and unregisters its cookie.
        /// </summary>
        public void remove_KeyPress(_DCityGuideControlEvents_KeyPressEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_KeyPressDelegate != null) && helper.m_KeyPressDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a KeyUp handler; every subscription, whatever its event kind, is advised on
        /// the single connection point found by Init.
        /// </summary>
        public void add_KeyUp(_DCityGuideControlEvents_KeyUpEventHandler h)
        {
            _DCityGuideControlEvents_SinkHelper helper;
            int i;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                
                helper = new _DCityGuideControlEvents_SinkHelper();
                i = 0;
                this.m_ConnectionPoint.Advise(helper, out i);
                helper.m_dwCookie = i;
                helper.m_KeyUpDelegate = h;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one KeyUp subscription, tearing down the connection if it was the last of any
        /// kind.
        /// </summary>
        public void remove_KeyUp(_DCityGuideControlEvents_KeyUpEventHandler h)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (this.m_aEventSinkHelpers != null)
                {
                    int count;
                    count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DCityGuideControlEvents_SinkHelper helper;
                        helper = ((_DCityGuideControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((helper.m_KeyUpDelegate != null) && helper.m_KeyUpDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Leaving right after the removal keeps the loop from reading past the
                            // list, which is now one shorter than count.
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The container is cast once, here: an object that does not support
        /// IConnectionPointContainer makes construction fail, and no connection point is looked up
        /// until the first add call.
        /// </summary>
        public _DCityGuideControlEvents_EventProvider(object container_object)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container_object));
        }
        
        /// <summary>
        /// Runs the class's Finalize logic directly, then tells the garbage collector not to run
        /// the finalizer for this instance, so that logic does not run a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
