/*
 * Bridges .NET event subscriptions to a COM connection point. The object passed to the constructor
 * is used as a connection point container. The first handler added to any of the six events finds
 * the connection point for one fixed interface ID, then creates and advises a
 * _IGWControlEvents_SinkHelper. Each add or remove is forwarded to the matching delegate on that
 * sink, while ConnectionCount and AddedHandlers track the handlers added here. When the count
 * drops to zero, or on Dispose or finalization, the sink is unadvised and both connection
 * references are cleared, so a later add connects afresh.
 */
namespace ZalbeNex.GIS.Ingit.GWX5
{
    using System;
    using System.Runtime.InteropServices.ComTypes;

    internal class _IGWControlEvents_EventProvider : IDisposable, _IGWControlEvents_Event
    {
        /// <summary>
        /// Cleared by Dispose and the finalizer; Connect reads it only when no connection point is
        /// held yet.
        /// </summary>
        private IConnectionPointContainer ConnectionPointContainer;
        /// <summary>
        /// Null until the first add; Disconnect clears it, and each remove accessor tests it to
        /// tell whether a connection exists.
        /// </summary>
        private _IGWControlEvents_SinkHelper EventSinkHelper;
        private IConnectionPoint ConnectionPoint;
        /// <summary>
        /// Number of handlers added through this provider and not yet removed, summed over all six
        /// events; each new Connect resets it to 0.
        /// </summary>
        private int ConnectionCount;
        /// <summary>
        /// Every delegate added, kept so a remove can be matched to an earlier add; List.Remove
        /// drops one equal entry per call, so a handler added twice needs two removes.
        /// </summary>
        private System.Collections.Generic.List<Delegate> AddedHandlers = new System.Collections.Generic.List<Delegate>();

        private _IGWControlEvents_EventProvider(object CPContainer)
        {
            // The cast throws InvalidCastException if the argument does not implement
            // IConnectionPointContainer.
            this.ConnectionPointContainer = (IConnectionPointContainer) CPContainer;
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization; it
        /// unadvises the sink the same way.
        /// </summary>
        ~_IGWControlEvents_EventProvider()
        {
            this.Disconnect();
            this.ConnectionPointContainer = null;
        }

        void IDisposable.Dispose()
        {
            this.Disconnect();
            this.ConnectionPointContainer = null;
            // Disconnect has already run, so finalization is skipped for this instance.
            GC.SuppressFinalize(this);
        }

        private void Connect()
        {
            // Connecting happens once per connection; while ConnectionPoint is set, further adds
            // reuse the existing sink.
            if (this.ConnectionPoint == null)
            {
                // A new connection starts with no tracked handlers, so counts from an earlier
                // connection do not carry over.
                this.ConnectionCount = 0;
                this.AddedHandlers.Clear();
                // Interface ID of the outgoing event interface the sink is advised on;
                // FindConnectionPoint looks it up on the container.
                Guid iid = new Guid("{FA7A5EB1-D402-11D2-A719-00C00CB08F5B}");
                this.ConnectionPointContainer.FindConnectionPoint(ref iid, out this.ConnectionPoint);
                this.EventSinkHelper = new _IGWControlEvents_SinkHelper();
                object obj2 = this.EventSinkHelper;
                // Advise writes the connection cookie straight into the sink's public Cookie
                // field, and Disconnect needs that cookie to Unadvise.
                this.ConnectionPoint.Advise(obj2, out this.EventSinkHelper.Cookie);
            }
        }

        private void Disconnect()
        {
            // Locking on this matches the event accessors; Monitor is reentrant, so the call from
            // CheckDisconnect, made while an accessor already holds the lock, does not block.
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.EventSinkHelper != null)
                {
                    // Guarded by EventSinkHelper, so a provider that never connected or has
                    // already disconnected skips Unadvise.
                    this.ConnectionPoint.Unadvise(this.EventSinkHelper.Cookie);
                }
                // Clearing both lets the next Connect find a new connection point and advise a new
                // sink.
                this.ConnectionPoint = null;
                this.EventSinkHelper = null;
            }
            catch (Exception)
            {
            }
            System.Threading.Monitor.Exit(this);
        }

        private void CheckDisconnect()
        {
            // Runs only after the remove of a handler added through this provider. For example,
            // two adds followed by two removes of the same handler gives 0 and disconnects.
            this.ConnectionCount--;
            if (this.ConnectionCount <= 0)
            {
                this.Disconnect();
            }
        }

        event _IGWControlEvents_MouseActionEventHandler _IGWControlEvents_Event.MouseAction
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Connect comes first because the next line dereferences EventSinkHelper,
                    // which is null before the first add.
                    this.Connect();
                    this.EventSinkHelper.MouseActionDelegate += value;
                    // Count and list are updated only after the delegate is attached; if Connect
                    // or the attach throws, the catch skips both updates.
                    this.ConnectionCount++;
                    this.AddedHandlers.Add(value);
                }
                catch (Exception)
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                // Checked before taking the lock; with no sink the remove does nothing, which
                // covers removes after a disconnect or before any add.
                if (this.EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        this.EventSinkHelper.MouseActionDelegate -= value;
                        // Remove returns false for a handler this provider never added, so such
                        // removes leave ConnectionCount unchanged; otherwise the count drops and
                        // may trigger a disconnect.
                        if (this.AddedHandlers.Remove(value)) this.CheckDisconnect();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same accessor pattern as MouseAction, routed to the sink's SelfDrawDelegate; all six
        /// events share one ConnectionCount and one connection.
        /// </summary>
        event _IGWControlEvents_SelfDrawEventHandler _IGWControlEvents_Event.SelfDraw
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    this.EventSinkHelper.SelfDrawDelegate += value;
                    this.ConnectionCount++;
                    this.AddedHandlers.Add(value);
                }
                catch (Exception)
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (this.EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        this.EventSinkHelper.SelfDrawDelegate -= value;
                        // Because the count is shared, removing the last SelfDraw handler
                        // disconnects only if no handler of any other event remains.
                        if (this.AddedHandlers.Remove(value)) this.CheckDisconnect();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Select follows the same add and remove pattern, forwarding to SelectDelegate.
        /// </summary>
        event _IGWControlEvents_SelectEventHandler _IGWControlEvents_Event.Select
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    this.EventSinkHelper.SelectDelegate += value;
                    this.ConnectionCount++;
                    this.AddedHandlers.Add(value);
                }
                catch (Exception)
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (this.EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        this.EventSinkHelper.SelectDelegate -= value;
                        if (this.AddedHandlers.Remove(value)) this.CheckDisconnect();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// KeyboardAction follows the same pattern, forwarding to KeyboardActionDelegate.
        /// </summary>
        event _IGWControlEvents_KeyboardActionEventHandler _IGWControlEvents_Event.KeyboardAction
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    this.EventSinkHelper.KeyboardActionDelegate += value;
                    this.ConnectionCount++;
                    this.AddedHandlers.Add(value);
                }
                catch (Exception)
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (this.EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        this.EventSinkHelper.KeyboardActionDelegate -= value;
                        if (this.AddedHandlers.Remove(value)) this.CheckDisconnect();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// RouteProgress follows the same pattern, forwarding to RouteProgressDelegate.
        /// </summary>
        event _IGWControlEvents_RouteProgressEventHandler _IGWControlEvents_Event.RouteProgress
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    this.EventSinkHelper.RouteProgressDelegate += value;
                    this.ConnectionCount++;
                    this.AddedHandlers.Add(value);
                }
                catch (Exception)
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (this.EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        this.EventSinkHelper.RouteProgressDelegate -= value;
                        if (this.AddedHandlers.Remove(value)) this.CheckDisconnect();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// DrawCoordGrid follows the same pattern, forwarding to DrawCoordGridDelegate.
        /// </summary>
        event _IGWControlEvents_DrawCoordGridEventHandler _IGWControlEvents_Event.DrawCoordGrid
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    this.EventSinkHelper.DrawCoordGridDelegate += value;
                    this.ConnectionCount++;
                    this.AddedHandlers.Add(value);
                }
                catch (Exception)
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if (this.EventSinkHelper != null)
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        this.EventSinkHelper.DrawCoordGridDelegate -= value;
                        // As in every remove here, the delegate leaves the sink before the list
                        // check, so a handler not found in AddedHandlers is still detached from
                        // the sink.
                        if (this.AddedHandlers.Remove(value)) this.CheckDisconnect();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
