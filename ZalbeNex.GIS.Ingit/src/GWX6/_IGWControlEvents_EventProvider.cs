/*
 * Connects .NET event subscriptions to a COM connection point. The first handler added to any of
 * the six events looks up the connection point and advises one shared sink, and that sink raises
 * the callbacks as .NET delegates. Each add increases ConnectionCount and records the delegate in
 * AddedHandlers. Each matching remove decreases the count, and when it reaches zero the sink is
 * unadvised, so the next add reconnects. Add, remove and Disconnect all run under a lock on the
 * provider instance, and Dispose or the finalizer drops the connection.
 */
namespace ZalbeNex.GIS.Ingit.GWX6
{
    /// <summary>
    /// event provider implementation class
    /// IGWControlEvents
    /// </summary>
    internal class _IGWControlEvents_EventProvider : System.IDisposable, _IGWControlEvents_Event
    {
        /// <summary>
        /// Held from construction until Dispose or finalization; Connect needs it every time it has
        /// to look up the connection point again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ConnectionPointContainer;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint ConnectionPoint;
        private _IGWControlEvents_SinkHelper EventSinkHelper;
        /// <summary>
        /// One count shared by all six events, so the connection stays open while any event still
        /// has a handler added through this provider.
        /// </summary>
        private int ConnectionCount;
        /// <summary>
        /// Lets a remove tell whether its delegate came through this provider; only those removals
        /// change ConnectionCount. A delegate added twice appears twice and needs two removes.
        /// </summary>
        private System.Collections.Generic.List<System.Delegate> AddedHandlers = new System.Collections.Generic.List<System.Delegate>();

        private _IGWControlEvents_EventProvider(object CPContainer)
        {
            // The cast throws if the object is not a connection point container, so a provider
            // never exists without one.
            ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)CPContainer;
        }
        ~_IGWControlEvents_EventProvider()
        {
            // Runs only when Dispose has not already suppressed finalization.
            Disconnect();
            ConnectionPointContainer = null;
        }
        void System.IDisposable.Dispose()
        {
            Disconnect();
            ConnectionPointContainer = null;
            // Stops the finalizer from running Disconnect a second time after an explicit Dispose.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called under the lock by every add accessor. It does nothing while ConnectionPoint is
        /// set, so only the first add after a disconnect creates a sink.
        /// </summary>
        private void Connect()
        {
            if (ConnectionPoint == null)
            {
                // Clears the count and the handler list so a fresh connection starts from zero
                // instead of carrying entries from the previous one.
                ConnectionCount = 0;
                AddedHandlers.Clear();
                System.Guid temptypeid = new System.Guid("FA7A5EB1-D402-11D2-A719-00C00CB08F5B");
                ConnectionPointContainer.FindConnectionPoint(ref temptypeid, out ConnectionPoint);
                EventSinkHelper = new _IGWControlEvents_SinkHelper();
                // Advise writes the cookie straight into the sink's field, and Disconnect later
                // hands that same cookie to Unadvise.
                ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
            }
        }

        private void Disconnect()
        {
            // Monitor locks are reentrant, so this can run from CheckDisconnect while a remove
            // accessor already holds the lock.
            System.Threading.Monitor.Enter(this);
            try
            {
                if (EventSinkHelper != null)
                {
                    // Unadvise is called only when a sink exists. Afterwards both fields are
                    // cleared, which is what makes the next Connect set up a new connection.
                    ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
                }
                ConnectionPoint = null;
                EventSinkHelper = null;
            }
            catch
            {
            }
            System.Threading.Monitor.Exit(this);
        }

        /// <summary>
        /// Runs after a remove only when that handler had been added through this provider.
        /// </summary>
        private void CheckDisconnect()
        {
            // Example: after three adds, two removes leave the count at 1, and the third remove
            // brings it to 0 and disconnects.
            ConnectionCount--;
            if (ConnectionCount <= 0) Disconnect();
        }

        event _IGWControlEvents_MouseActionEventHandler _IGWControlEvents_Event.MouseAction
        {
            add
            {
                // Connecting, subscribing on the sink, counting and recording happen together
                // under the lock. Any exception is caught and the add simply returns.
                System.Threading.Monitor.Enter(this);
                try
                {
                    Connect();
                    EventSinkHelper.MouseActionDelegate += value;
                    ConnectionCount++;
                    AddedHandlers.Add(value);
                }
                catch
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                // Checked before taking the lock, so when no sink exists (never connected or
                // already disconnected) a remove does nothing.
                if (EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        EventSinkHelper.MouseActionDelegate -= value;
                        // List.Remove matches by delegate equality, so a separately created
                        // delegate that equals the added one also counts as added here.
                        if (AddedHandlers.Remove(value)) CheckDisconnect();
                    }
                    catch
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        event _IGWControlEvents_SelfDrawEventHandler _IGWControlEvents_Event.SelfDraw
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Same sequence as MouseAction. The SelfDraw handler feeds the shared count,
                    // so it alone can keep the connection open.
                    Connect();
                    EventSinkHelper.SelfDrawDelegate += value;
                    ConnectionCount++;
                    AddedHandlers.Add(value);
                }
                catch
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        EventSinkHelper.SelfDrawDelegate -= value;
                        // The disconnect check runs only for delegates found in AddedHandlers;
                        // removing an unknown delegate leaves the count unchanged.
                        if (AddedHandlers.Remove(value)) CheckDisconnect();
                    }
                    catch
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        event _IGWControlEvents_SelectEventHandler _IGWControlEvents_Event.Select
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Adding a Select handler after a full disconnect goes through Connect again
                    // and gets a new sink.
                    Connect();
                    EventSinkHelper.SelectDelegate += value;
                    ConnectionCount++;
                    AddedHandlers.Add(value);
                }
                catch
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        EventSinkHelper.SelectDelegate -= value;
                        if (AddedHandlers.Remove(value)) CheckDisconnect();
                    }
                    catch
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        event _IGWControlEvents_KeyboardActionEventHandler _IGWControlEvents_Event.KeyboardAction
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // If Connect throws, the count and list stay as they were.
                    Connect();
                    EventSinkHelper.KeyboardActionDelegate += value;
                    ConnectionCount++;
                    AddedHandlers.Add(value);
                }
                catch
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        EventSinkHelper.KeyboardActionDelegate -= value;
                        if (AddedHandlers.Remove(value)) CheckDisconnect();
                    }
                    catch
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        event _IGWControlEvents_RouteProgressEventHandler _IGWControlEvents_Event.RouteProgress
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Subscribes to RouteProgress on the same sink that serves every other event.
                    Connect();
                    EventSinkHelper.RouteProgressDelegate += value;
                    ConnectionCount++;
                    AddedHandlers.Add(value);
                }
                catch
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        EventSinkHelper.RouteProgressDelegate -= value;
                        if (AddedHandlers.Remove(value)) CheckDisconnect();
                    }
                    catch
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        event _IGWControlEvents_DrawCoordGridEventHandler _IGWControlEvents_Event.DrawCoordGrid
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // DrawCoordGrid subscriptions share the one connection and the one count with
                    // the other five events.
                    Connect();
                    EventSinkHelper.DrawCoordGridDelegate += value;
                    ConnectionCount++;
                    AddedHandlers.Add(value);
                }
                catch
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        // Takes the handler off the sink first, then updates the shared count only
                        // if this provider recorded the delegate.
                        EventSinkHelper.DrawCoordGridDelegate -= value;
                        if (AddedHandlers.Remove(value)) CheckDisconnect();
                    }
                    catch
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
