/*
 * Connects .NET delegates to the events a COM object publishes through a connection point, one
 * subscription per delegate. The constructor stores the object as a connection point container,
 * and the first add_ call runs Init, which looks up one connection point by interface GUID and
 * creates the list of sink helpers that all event kinds share. Each add_ method advises a new sink
 * helper that carries one delegate and keeps the returned cookie. Each remove_ method finds the
 * first helper holding an equal delegate, unadvises it and drops it. When the last helper of any
 * kind goes, the connection point is released and both fields reset, so a later add_ starts again
 * through Init.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Threading;

namespace wmclient
{
	internal sealed partial class IWMClientXEvents_EventProvider : IWMClientXEvents_Event, IDisposable
	{
		/// <summary>
		/// Stays set for the provider's whole life, because the add_ and remove_ methods never
		/// clear it. Init asks it for the connection point again after each teardown, so
		/// reconnecting needs no new provider.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Shared by every event kind, with one entry per successful add_; each entry is a sink
		/// helper holding one delegate and its cookie. It is null before the first add_ and again
		/// after the last remove_, which is why each remove_ tests it first. Its Count drives
		/// teardown, so a helper for any event keeps the connection alive for all of them.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means no live connection. Init sets it, and the last remove_ nulls it together with
		/// the list. The add_ methods test this field, not the list, to decide whether Init must
		/// run.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Runs only while the caller holds the lock and m_ConnectionPoint is null. It replaces the
		/// list with a new empty one, and it assigns nothing if the lookup throws.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			// Identifier of the outgoing interface whose connection point is requested. The COM
			// object must expose a connection point for exactly this interface, or the lookup
			// fails.
			Guid guid = new Guid(new byte[]
			{
				35,
				28,
				41,
				142,
				227,
				35,
				166,
				64,
				143,
				17,
				164,
				113,
				83,
				25,
				132,
				32
			});

			// The interop signature of FindConnectionPoint requires ref. A failing HRESULT, such
			// as no matching connection point, comes back as an exception. In that case neither
			// assignment below runs, and m_ConnectionPoint stays null so that a later add_
			// retries.
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			// The list is created only after the lookup succeeds, so a live connection point
			// always has a list in which to record helpers.
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Every call makes a new subscription, even for a delegate already added. Adding h twice
		/// creates two helpers with two cookies, and h keeps firing until remove_OnActivate has
		/// been called twice. A helper stays in the list until a matching remove.
		/// </summary>
		public void add_OnActivate(IWMClientXEvents_OnActivateEventHandler value)
		{
			// The monitor on the provider instance serializes every add_ and remove_. Other
			// threads therefore see the lazy Init, the Advise and the list update happen together.
			Monitor.Enter(this);

			try
			{
				// This is the first subscription, or the first one after the last helper was
				// removed, so the code reconnects through Init.
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				// Giving each delegate its own helper lets each subscription be unadvised
				// separately by its own cookie.
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				// Advise registers the helper as a sink with the COM object and returns the cookie
				// that Unadvise needs later. If Advise throws, the helper is never added to the
				// list, and the finally block still releases the lock.
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				// Only the OnActivate field is filled in, so only remove_OnActivate can match this
				// helper later.
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnActivateDelegate = value;
				// Recording the helper keeps it reachable from managed code and lets the remove_
				// scan find it.
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Scans the shared list from index 0 and removes only the first helper whose OnActivate
		/// delegate equals value. Delegate equality compares target and method, so a new delegate
		/// instance built from the same method and target also matches. A value that was never
		/// added falls through the loop and changes nothing.
		/// </summary>
		public void remove_OnActivate(IWMClientXEvents_OnActivateEventHandler value)
		{
			// The checked context only covers num++, which stays below count and so cannot
			// overflow.
			checked
			{
				Monitor.Enter(this);
				try
				{
					// The list is null before any add_ and after teardown, so removing in either
					// state silently does nothing.
					if (m_aEventSinkHelpers != null)
					{
						// count is read once, before the list shrinks. It counts the helpers of
						// every event kind, not only OnActivate ones.
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								// Helpers created by other add_ methods leave this field null, so
								// this test skips them before Equals is tried.
								if (iWMClientXEvents_SinkHelper.m_OnActivateDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnActivateDelegate.Equals(value) != false)
									{
										// Example: with the list [A: OnClick h1, B: OnActivate h2,
										// C: OnActivate h2], remove_OnActivate(h2) reads count 3.
										// A is skipped at num 0, and B matches at num 1 and is
										// removed. That leaves [A, C], and C stays subscribed.
										m_aEventSinkHelpers.RemoveAt(num);
										// The local variable still refers to the removed helper,
										// so its cookie is still available. Unadvise tells the COM
										// object to stop calling this sink.
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										// count is the size before removal, so count <= 1 means
										// the list is now empty. Example: with one helper, count
										// is 1, so after it goes the connection point's COM
										// reference is released and both fields become null. The
										// next add_ of any event then calls Init again through the
										// stored container.
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										// The loop must stop after the first match. RemoveAt has
										// shifted later entries down and count is now out of date,
										// so continuing could skip an entry or index past the end,
										// and the fields may already be null.
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Stores the handler in the helper's OnMouseDown field. The helper is advised first, and
		/// only then are its cookie and delegate filled in.
		/// </summary>
		public void add_OnMouseDown(IWMClientXEvents_OnMouseDownEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnMouseDownDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// This scan can only remove helpers whose OnMouseDown field is set. A handler registered
		/// for another event is not found here, because those helpers hold null in this field.
		/// </summary>
		public void remove_OnMouseDown(IWMClientXEvents_OnMouseDownEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnMouseDownDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnMouseDownDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										// Removing the last mouse-down helper tears down the
										// connection only if no helper of any other event remains,
										// because count covers the whole list.
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Each call creates a new helper and makes a new COM advise, so every mouse-move handler
		/// is a separate sink with its own cookie.
		/// </summary>
		public void add_OnMouseMove(IWMClientXEvents_OnMouseMoveEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnMouseMoveDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: after add_OnMouseMove(h) is called twice, the list holds two helpers with
		/// cookies c1 and c2. One remove_OnMouseMove(h) unadvises only c1, and h keeps firing
		/// through c2 until a second remove.
		/// </summary>
		public void remove_OnMouseMove(IWMClientXEvents_OnMouseMoveEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnMouseMoveDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnMouseMoveDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// If Init throws because the connection point cannot be found, no helper is created, and
		/// the exception leaves this method after the lock is released.
		/// </summary>
		public void add_OnMouseUp(IWMClientXEvents_OnMouseUpEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnMouseUpDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Returns without error when nothing matches, so callers cannot tell whether a mouse-up
		/// handler was actually removed.
		/// </summary>
		public void remove_OnMouseUp(IWMClientXEvents_OnMouseUpEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnMouseUpDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnMouseUpDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The cookie from Advise is stored on the helper itself. That is how remove_OnClick later
		/// unadvises exactly this subscription and no other.
		/// </summary>
		public void add_OnClick(IWMClientXEvents_OnClickEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnClickDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: with the list [K: OnKeyDown h1, C: OnClick h2], remove_OnClick(h2) reads count
		/// 2. K is skipped, and C matches at num 1 and is removed and unadvised. Because 2 &gt; 1,
		/// the connection stays open for K.
		/// </summary>
		public void remove_OnClick(IWMClientXEvents_OnClickEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnClickDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnClickDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The lock is held across Advise, so a concurrent remove_ cannot release the connection
		/// point between the Init check and this call.
		/// </summary>
		public void add_OnDblClick(IWMClientXEvents_OnDblClickEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnDblClickDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Delegate equality decides the match, so a handler rebuilt from the same method and
		/// target removes an earlier double-click subscription.
		/// </summary>
		public void remove_OnDblClick(IWMClientXEvents_OnDblClickEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnDblClickDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnDblClickDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Init runs only when m_ConnectionPoint is null. When a connection already exists, the new
		/// helper joins the same connection point as every other subscription.
		/// </summary>
		public void add_OnKeyDown(IWMClientXEvents_OnKeyDownEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnKeyDownDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Each call removes only the earliest matching key-down helper, because the scan starts at
		/// index 0 and stops at the first hit.
		/// </summary>
		public void remove_OnKeyDown(IWMClientXEvents_OnKeyDownEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnKeyDownDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnKeyDownDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The helper is added to the list last, so it appears there only after Advise and both
		/// field assignments have succeeded.
		/// </summary>
		public void add_OnKeyUp(IWMClientXEvents_OnKeyUpEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnKeyUpDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// When the list is null, either before any subscription or after the last one was removed,
		/// this returns at once without touching the connection point.
		/// </summary>
		public void remove_OnKeyUp(IWMClientXEvents_OnKeyUpEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnKeyUpDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnKeyUpDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Each call costs one Advise on the COM object, and no helper is shared between key-press
		/// handlers.
		/// </summary>
		public void add_OnKeyPress(IWMClientXEvents_OnKeyPressEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnKeyPressDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unadvise runs while the lock is still held, so an add_ on another thread waits until
		/// this helper is disconnected and the list is consistent again.
		/// </summary>
		public void remove_OnKeyPress(IWMClientXEvents_OnKeyPressEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnKeyPressDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnKeyPressDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Stores the handler in the helper's OnCustomToolDown field. The Ex form has a separate
		/// field and its own add_ and remove_ methods, so the two are subscribed and removed
		/// independently.
		/// </summary>
		public void add_OnCustomToolDown(IWMClientXEvents_OnCustomToolDownEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnCustomToolDownDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// A handler added through add_OnCustomToolDownEx is not found here, because this scan
		/// reads only the field without the Ex suffix.
		/// </summary>
		public void remove_OnCustomToolDown(IWMClientXEvents_OnCustomToolDownEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnCustomToolDownDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnCustomToolDownDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Subscribing after a full teardown works like the first time: m_ConnectionPoint is null,
		/// so Init finds the connection point again and builds a new empty list.
		/// </summary>
		public void add_OnCustomToolMove(IWMClientXEvents_OnCustomToolMoveEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnCustomToolMoveDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: with a single OnCustomToolMove helper, count is 1 and the helper matches at num
		/// 0. It is unadvised, the connection point reference is released and the list is dropped,
		/// leaving the provider as it was before the first add_.
		/// </summary>
		public void remove_OnCustomToolMove(IWMClientXEvents_OnCustomToolMoveEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnCustomToolMoveDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnCustomToolMoveDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Advise receives the helper object itself as the sink, and its cookie is the only handle
		/// later used to disconnect it.
		/// </summary>
		public void add_OnCustomToolUp(IWMClientXEvents_OnCustomToolUpEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnCustomToolUpDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// A null value never matches, because the scan calls Equals on the stored delegate and a
		/// delegate never equals null.
		/// </summary>
		public void remove_OnCustomToolUp(IWMClientXEvents_OnCustomToolUpEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnCustomToolUpDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnCustomToolUpDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The Before event uses its own helper field, so subscribing a handler here never collides
		/// with an OnInvalidate subscription of the same handler.
		/// </summary>
		public void add_BeforeInvalidate(IWMClientXEvents_BeforeInvalidateEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_BeforeInvalidateDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// count and num index the shared list, which mixes helpers of every event. Entries that
		/// hold no before-invalidate delegate only advance num.
		/// </summary>
		public void remove_BeforeInvalidate(IWMClientXEvents_BeforeInvalidateEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_BeforeInvalidateDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_BeforeInvalidateDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Adding the same handler to both OnInvalidate and BeforeInvalidate creates two helpers,
		/// and each can be removed only by its own remove_ method.
		/// </summary>
		public void add_OnInvalidate(IWMClientXEvents_OnInvalidateEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnInvalidateDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Teardown can happen here even if invalidate handlers were a minority; what counts is
		/// that the removed helper was the list's only remaining entry.
		/// </summary>
		public void remove_OnInvalidate(IWMClientXEvents_OnInvalidateEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnInvalidateDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnInvalidateDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Through the list, the provider keeps a strong reference to each helper for as long as
		/// the subscription lasts, so the helper and its view-change handler stay alive.
		/// </summary>
		public void add_OnViewChange(IWMClientXEvents_OnViewChangeEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnViewChangeDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: with the list [V: OnViewChange h, S: OnSelectionChange h],
		/// remove_OnViewChange(h) matches only V, because S's view-change field is null. With count
		/// 2, the connection stays open.
		/// </summary>
		public void remove_OnViewChange(IWMClientXEvents_OnViewChangeEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnViewChangeDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnViewChangeDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// There is no de-duplication: the check at the top only tests for a live connection, not
		/// for an existing helper that holds this handler.
		/// </summary>
		public void add_OnSelectionChange(IWMClientXEvents_OnSelectionChangeEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnSelectionChangeDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Calling this twice for one subscription is harmless, because the second call finds no
		/// equal delegate, or a null list, and changes nothing.
		/// </summary>
		public void remove_OnSelectionChange(IWMClientXEvents_OnSelectionChangeEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnSelectionChangeDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnSelectionChangeDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Start-edit subscriptions share the connection point with every other event, and
		/// whichever subscription comes first, of any kind, triggers Init.
		/// </summary>
		public void add_OnStartEdit(IWMClientXEvents_OnStartEditEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnStartEditDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The search key is the stored delegate compared with Equals, not the cookie. Callers
		/// never see the cookie.
		/// </summary>
		public void remove_OnStartEdit(IWMClientXEvents_OnStartEditEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnStartEditDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnStartEditDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// If Advise fails here, earlier subscriptions are unaffected: their helpers stay in the
		/// list on the same connection point.
		/// </summary>
		public void add_OnStopEdit(IWMClientXEvents_OnStopEditEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnStopEditDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// RemoveAt runs at the index where the match was found, and every later entry moves down
		/// one place, which is why the loop ends right after.
		/// </summary>
		public void remove_OnStopEdit(IWMClientXEvents_OnStopEditEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnStopEditDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnStopEditDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Only the field assigned differs from the other add_ methods. Nothing in this method
		/// depends on the handler's signature.
		/// </summary>
		public void add_OnUserDraw(IWMClientXEvents_OnUserDrawEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnUserDrawDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: with the list [D1: OnUserDraw h, D2: OnUserDraw h], the first call reads count
		/// 2, removes D1 at num 0 and leaves D2. A second call then reads count 1 and removes D2
		/// along with the connection point.
		/// </summary>
		public void remove_OnUserDraw(IWMClientXEvents_OnUserDrawEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnUserDrawDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnUserDrawDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// A thread inside any other add_ or remove_ blocks this one, because every method locks on
		/// the provider object itself.
		/// </summary>
		public void add_OnInfTool(IWMClientXEvents_OnInfToolEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnInfToolDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unadvise receives the matching helper's stored cookie. The value passed in is used only
		/// to find that helper.
		/// </summary>
		public void remove_OnInfTool(IWMClientXEvents_OnInfToolEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnInfToolDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnInfToolDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// On success the list grows by exactly one entry, and its Count afterwards equals the
		/// number of advised sinks across all events.
		/// </summary>
		public void add_OnCalcLength(IWMClientXEvents_OnCalcLengthEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnCalcLengthDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Helpers are compared in insertion order, so of two calc-length subscriptions with equal
		/// handlers, the older one is disconnected first.
		/// </summary>
		public void remove_OnCalcLength(IWMClientXEvents_OnCalcLengthEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnCalcLengthDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnCalcLengthDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Init is skipped when another event has already opened the connection, so the GUID lookup
		/// happens once per connect cycle unless it fails.
		/// </summary>
		public void add_OnSelectTool(IWMClientXEvents_OnSelectToolEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnSelectToolDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// An empty but non-null list never reaches the loop body, because 0 &lt; count fails and
		/// the method returns.
		/// </summary>
		public void remove_OnSelectTool(IWMClientXEvents_OnSelectToolEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnSelectToolDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnSelectToolDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Subscribing through the Ex form and the plain form gives each its own helper and cookie,
		/// even when the two delegates are equal.
		/// </summary>
		public void add_OnCustomToolDownEx(IWMClientXEvents_OnCustomToolDownExEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnCustomToolDownExDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Reads only m_OnCustomToolDownExDelegate. Helpers created by the plain custom-tool-down
		/// add_ hold null there and are passed over.
		/// </summary>
		public void remove_OnCustomToolDownEx(IWMClientXEvents_OnCustomToolDownExEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnCustomToolDownExDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnCustomToolDownExDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The lock is taken before the null test on m_ConnectionPoint, so two first subscriptions
		/// racing on different threads cannot both run Init.
		/// </summary>
		public void add_OnCustomToolMoveEx(IWMClientXEvents_OnCustomToolMoveExEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnCustomToolMoveExDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: count is 3 and the match is at num 2. The loop visits 0 and 1, removes index 2
		/// and unadvises it, and keeps the connection because 3 &gt; 1.
		/// </summary>
		public void remove_OnCustomToolMoveEx(IWMClientXEvents_OnCustomToolMoveExEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnCustomToolMoveExDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnCustomToolMoveExDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The helper becomes visible to removal only at the final Add. Until then the remove_
		/// methods, which need the same lock, cannot see it.
		/// </summary>
		public void add_OnCustomToolUpEx(IWMClientXEvents_OnCustomToolUpExEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnCustomToolUpExDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The order of teardown matters: the helper is unadvised before the connection point
		/// reference is released, because Unadvise is called on that reference.
		/// </summary>
		public void remove_OnCustomToolUpEx(IWMClientXEvents_OnCustomToolUpExEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnCustomToolUpExDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnCustomToolUpExDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The before-hint, after-hint and clear-hint events each have their own add_ method and
		/// helper field, so subscribing to one does not subscribe to the others.
		/// </summary>
		public void add_BeforeHint(IWMClientXEvents_BeforeHintEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_BeforeHintDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// ReleaseComObject drops the runtime wrapper's reference to the connection point. Setting
		/// the field to null afterwards marks the provider as disconnected for the next add_.
		/// </summary>
		public void remove_BeforeHint(IWMClientXEvents_BeforeHintEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_BeforeHintDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_BeforeHintDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The cookie is kept on each helper, so two after-hint subscriptions of the same handler
		/// can be undone one at a time.
		/// </summary>
		public void add_AfterHint(IWMClientXEvents_AfterHintEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_AfterHintDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// count includes before-hint, after-hint and every other kind of helper alike, so an
		/// after-hint removal that reads count 2 never tears down.
		/// </summary>
		public void remove_AfterHint(IWMClientXEvents_AfterHintEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_AfterHintDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_AfterHintDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// This call, like every add_, needs the container passed to the constructor to expose the
		/// connection point that Init looks up; otherwise the first add_ throws.
		/// </summary>
		public void add_OnClearHint(IWMClientXEvents_OnClearHintEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnClearHintDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// When value matches nothing, neither Unadvise nor the release runs, and the list is left
		/// exactly as it was.
		/// </summary>
		public void remove_OnClearHint(IWMClientXEvents_OnClearHintEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnClearHintDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnClearHintDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Network-error handlers join the same shared list, and a single net-error subscription is
		/// enough to keep the connection point alive.
		/// </summary>
		public void add_OnNetError(IWMClientXEvents_OnNetErrorEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnNetErrorDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: with the list [N: OnNetError h, T: OnClientTimeOut g], removing h matches N at
		/// num 0 with count 2. T keeps the connection open, and the list becomes [T].
		/// </summary>
		public void remove_OnNetError(IWMClientXEvents_OnNetErrorEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnNetErrorDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnNetErrorDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Like the others, this method releases the lock through finally, even when Init or Advise
		/// throws.
		/// </summary>
		public void add_OnClientTimeOut(IWMClientXEvents_OnClientTimeOutEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = new IWMClientXEvents_SinkHelper();
				int dwCookie;
				m_ConnectionPoint.Advise(iWMClientXEvents_SinkHelper, out dwCookie);
				iWMClientXEvents_SinkHelper.m_dwCookie = dwCookie;
				iWMClientXEvents_SinkHelper.m_OnClientTimeOutDelegate = value;
				m_aEventSinkHelpers.Add(iWMClientXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: with the list [T: OnClientTimeOut g] alone, count is 1 and T matches at num 0.
		/// After Unadvise the connection point is released and both fields are null, and a later
		/// add_OnClientTimeOut reconnects through Init.
		/// </summary>
		public void remove_OnClientTimeOut(IWMClientXEvents_OnClientTimeOutEventHandler value)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								IWMClientXEvents_SinkHelper iWMClientXEvents_SinkHelper = (IWMClientXEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iWMClientXEvents_SinkHelper.m_OnClientTimeOutDelegate != null)
								{
									if (iWMClientXEvents_SinkHelper.m_OnClientTimeOutDelegate.Equals(value) != false)
									{
										m_aEventSinkHelpers.RemoveAt(num);
										m_ConnectionPoint.Unadvise(iWMClientXEvents_SinkHelper.m_dwCookie);
										if (count <= 1)
										{
											Marshal.ReleaseComObject(m_ConnectionPoint);
											m_ConnectionPoint = null;
											m_aEventSinkHelpers = null;
										}
										break;
									}
								}
								num++;
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Only stores the container; no COM call happens until the first add_. The cast throws
		/// InvalidCastException when the object passed does not implement
		/// IConnectionPointContainer, so the field always holds an object of that type.
		/// </summary>
		public IWMClientXEvents_EventProvider(object TypedObject)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)TypedObject;
		}

		/// <summary>
		/// Calls the class's Finalize method directly, then GC.SuppressFinalize tells the runtime
		/// not to run the finalizer for this object later.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
}
