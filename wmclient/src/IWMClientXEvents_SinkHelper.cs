/*
 * Receives the events of the IWMClientXEvents interface and forwards each one to an optional
 * delegate held in a public field, so other code can subscribe by assigning or combining delegates
 * on those fields. Every interface method follows the same path: if its delegate field is
 * non-null, it invokes the delegate with the arguments exactly as received; otherwise the call
 * does nothing. The ClassInterface None attribute means COM interop exposes no class interface, so
 * COM callers reach the object only through the interfaces it implements. The TypeLibType FHidden
 * flag marks the type as hidden in a type library.
 */
namespace wmclient
{
	/// <summary>
	/// Basis class for event handling
	/// </summary>
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class IWMClientXEvents_SinkHelper : wmclient.IWMClientXEvents
	{
		/// <summary>
		/// There is one delegate field per interface method, and each method reads only its own
		/// field. Assigning null to a field switches that event back to a silent no-op. Combining
		/// several handlers into one field makes each of them run in order on every call.
		/// </summary>
		public wmclient.IWMClientXEvents_OnActivateEventHandler m_OnActivateDelegate;
		public wmclient.IWMClientXEvents_OnMouseDownEventHandler m_OnMouseDownDelegate;
		public wmclient.IWMClientXEvents_OnMouseMoveEventHandler m_OnMouseMoveDelegate;
		public wmclient.IWMClientXEvents_OnMouseUpEventHandler m_OnMouseUpDelegate;
		public wmclient.IWMClientXEvents_OnClickEventHandler m_OnClickDelegate;
		public wmclient.IWMClientXEvents_OnDblClickEventHandler m_OnDblClickDelegate;
		public wmclient.IWMClientXEvents_OnKeyDownEventHandler m_OnKeyDownDelegate;
		public wmclient.IWMClientXEvents_OnKeyUpEventHandler m_OnKeyUpDelegate;
		public wmclient.IWMClientXEvents_OnKeyPressEventHandler m_OnKeyPressDelegate;
		public wmclient.IWMClientXEvents_OnCustomToolDownEventHandler m_OnCustomToolDownDelegate;
		public wmclient.IWMClientXEvents_OnCustomToolMoveEventHandler m_OnCustomToolMoveDelegate;
		public wmclient.IWMClientXEvents_OnCustomToolUpEventHandler m_OnCustomToolUpDelegate;
		public wmclient.IWMClientXEvents_BeforeInvalidateEventHandler m_BeforeInvalidateDelegate;
		public wmclient.IWMClientXEvents_OnInvalidateEventHandler m_OnInvalidateDelegate;
		public wmclient.IWMClientXEvents_OnViewChangeEventHandler m_OnViewChangeDelegate;
		public wmclient.IWMClientXEvents_OnSelectionChangeEventHandler m_OnSelectionChangeDelegate;
		public wmclient.IWMClientXEvents_OnStartEditEventHandler m_OnStartEditDelegate;
		public wmclient.IWMClientXEvents_OnStopEditEventHandler m_OnStopEditDelegate;
		public wmclient.IWMClientXEvents_OnUserDrawEventHandler m_OnUserDrawDelegate;
		public wmclient.IWMClientXEvents_OnInfToolEventHandler m_OnInfToolDelegate;
		public wmclient.IWMClientXEvents_OnCalcLengthEventHandler m_OnCalcLengthDelegate;
		public wmclient.IWMClientXEvents_OnSelectToolEventHandler m_OnSelectToolDelegate;
		public wmclient.IWMClientXEvents_OnCustomToolDownExEventHandler m_OnCustomToolDownExDelegate;
		public wmclient.IWMClientXEvents_OnCustomToolMoveExEventHandler m_OnCustomToolMoveExDelegate;
		public wmclient.IWMClientXEvents_OnCustomToolUpExEventHandler m_OnCustomToolUpExDelegate;
		public wmclient.IWMClientXEvents_BeforeHintEventHandler m_BeforeHintDelegate;
		public wmclient.IWMClientXEvents_AfterHintEventHandler m_AfterHintDelegate;
		public wmclient.IWMClientXEvents_OnClearHintEventHandler m_OnClearHintDelegate;
		public wmclient.IWMClientXEvents_OnNetErrorEventHandler m_OnNetErrorDelegate;
		public wmclient.IWMClientXEvents_OnClientTimeOutEventHandler m_OnClientTimeOutDelegate;
		/// <summary>
		/// Within this class only the constructor writes this value, setting it to 0. It is public
		/// so the owning code can store its own number per sink.
		/// </summary>
		public int m_dwCookie;
	
		/// <summary>
		/// OnActivate
		/// </summary>
		public void OnActivate()
		{
			// A null field means no subscriber, so the event is dropped and the method returns
			// without effect.
			if (m_OnActivateDelegate != null)
			{
				m_OnActivateDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnMouseDown
		/// </summary>
		public void OnMouseDown(wmclient.TxMouseButton button, int shift, int x, int y)
		{
			if (m_OnMouseDownDelegate != null)
			{
				// The button, shift and coordinate values are handed on unchanged; no conversion
				// or range check happens here.
				m_OnMouseDownDelegate(button, shift, x, y);
				return;
			}
		}
		
		/// <summary>
		/// OnMouseMove
		/// </summary>
		public void OnMouseMove(int shift, int x, int y)
		{
			if (m_OnMouseMoveDelegate != null)
			{
				m_OnMouseMoveDelegate(shift, x, y);
				return;
			}
		}
		
		/// <summary>
		/// OnMouseUp
		/// </summary>
		public void OnMouseUp(wmclient.TxMouseButton button, int shift, int x, int y)
		{
			if (m_OnMouseUpDelegate != null)
			{
				m_OnMouseUpDelegate(button, shift, x, y);
				return;
			}
		}
		
		/// <summary>
		/// OnClick
		/// </summary>
		public void OnClick()
		{
			if (m_OnClickDelegate != null)
			{
				m_OnClickDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnDblClick
		/// </summary>
		public void OnDblClick()
		{
			if (m_OnDblClickDelegate != null)
			{
				m_OnDblClickDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnKeyDown
		/// </summary>
		public void OnKeyDown(ref int keyCode, int shift)
		{
			// Because keyCode is passed by ref, a handler can change it and the caller sees the
			// new value after this method returns. With no handler set, keyCode stays as the
			// caller gave it.
			if (m_OnKeyDownDelegate != null)
			{
				m_OnKeyDownDelegate(ref keyCode, shift);
				return;
			}
		}
		
		/// <summary>
		/// OnKeyUp
		/// </summary>
		public void OnKeyUp(ref int keyCode, int shift)
		{
			if (m_OnKeyUpDelegate != null)
			{
				m_OnKeyUpDelegate(ref keyCode, shift);
				return;
			}
		}
		
		/// <summary>
		/// OnKeyPress
		/// </summary>
		public void OnKeyPress(ref short keyAscii)
		{
			// The same by-reference pass-through applies to keyAscii. With several combined
			// handlers, each one sees the value left by the one before, so the caller gets the
			// last handler's result.
			if (m_OnKeyPressDelegate != null)
			{
				m_OnKeyPressDelegate(ref keyAscii);
				return;
			}
		}
		
		/// <summary>
		/// OnCustomToolDown
		/// </summary>
		public void OnCustomToolDown(wmclient.TxMouseButton button, int shift, int x, int y)
		{
			if (m_OnCustomToolDownDelegate != null)
			{
				m_OnCustomToolDownDelegate(button, shift, x, y);
				return;
			}
		}
		
		/// <summary>
		/// OnCustomToolMove
		/// </summary>
		public void OnCustomToolMove(int shift, int x, int y)
		{
			if (m_OnCustomToolMoveDelegate != null)
			{
				m_OnCustomToolMoveDelegate(shift, x, y);
				return;
			}
		}
		
		/// <summary>
		/// OnCustomToolUp
		/// </summary>
		public void OnCustomToolUp(wmclient.TxMouseButton button, int shift, int x, int y)
		{
			if (m_OnCustomToolUpDelegate != null)
			{
				m_OnCustomToolUpDelegate(button, shift, x, y);
				return;
			}
		}
		
		/// <summary>
		/// BeforeInvalidate
		/// </summary>
		public void BeforeInvalidate()
		{
			if (m_BeforeInvalidateDelegate != null)
			{
				m_BeforeInvalidateDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnInvalidate
		/// </summary>
		public void OnInvalidate()
		{
			if (m_OnInvalidateDelegate != null)
			{
				m_OnInvalidateDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnViewChange
		/// </summary>
		public void OnViewChange()
		{
			if (m_OnViewChangeDelegate != null)
			{
				m_OnViewChangeDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnSelectionChange
		/// </summary>
		public void OnSelectionChange()
		{
			if (m_OnSelectionChangeDelegate != null)
			{
				m_OnSelectionChangeDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnStartEdit
		/// </summary>
		public void OnStartEdit()
		{
			if (m_OnStartEditDelegate != null)
			{
				m_OnStartEditDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnStopEdit
		/// </summary>
		public void OnStopEdit()
		{
			if (m_OnStopEditDelegate != null)
			{
				m_OnStopEditDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnUserDraw
		/// </summary>
		public void OnUserDraw(uint deviceContext)
		{
			// The unsigned deviceContext value is passed through as received.
			if (m_OnUserDrawDelegate != null)
			{
				m_OnUserDrawDelegate(deviceContext);
				return;
			}
		}
		
		/// <summary>
		/// OnInfTool
		/// </summary>
		public void OnInfTool(int x, int y, ref bool handled)
		{
			// The handled flag goes to the handler by ref, so a handler that sets it to true
			// reports that back to the caller. If no handler is set, the flag keeps its incoming
			// value.
			if (m_OnInfToolDelegate != null)
			{
				m_OnInfToolDelegate(x, y, ref handled);
				return;
			}
		}

		/// <summary>
		/// OnCalcLength
		/// </summary>
		public void OnCalcLength(double segmentLength, double totalLength)
		{
			// Both length values are forwarded unchanged; nothing in this method computes or
			// checks them.
			if (m_OnCalcLengthDelegate != null)
			{
				m_OnCalcLengthDelegate(segmentLength, totalLength);
				return;
			}
		}
		
		/// <summary>
		/// OnSelectTool
		/// </summary>
		public void OnSelectTool(wmclient.TxMouseButton button, int shift, int x, int y, ref bool handled)
		{
			// This method combines mouse-style arguments with a by-ref handled flag, which a
			// handler may set and the caller then reads back.
			if (m_OnSelectToolDelegate != null)
			{
				m_OnSelectToolDelegate(button, shift, x, y, ref handled);
				return;
			}
		}
		
		/// <summary>
		/// OnCustomToolDownEx
		/// </summary>
		public void OnCustomToolDownEx(int button, int shift, int x, int y, double mapX, double mapY)
		{
			// The Ex variants take button as a plain int rather than TxMouseButton and add two
			// double values, mapX and mapY. All of them go to the handler as received.
			if (m_OnCustomToolDownExDelegate != null)
			{
				m_OnCustomToolDownExDelegate(button, shift, x, y, mapX, mapY);
				return;
			}
		}
		
		/// <summary>
		/// OnCustomToolMoveEx
		/// </summary>
		public void OnCustomToolMoveEx(int shift, int x, int y, double mapX, double mapY)
		{
			if (m_OnCustomToolMoveExDelegate != null)
			{
				m_OnCustomToolMoveExDelegate(shift, x, y, mapX, mapY);
				return;
			}
		}
		
		/// <summary>
		/// OnCustomToolUpEx
		/// </summary>
		public void OnCustomToolUpEx(int button, int shift, int x, int y, double mapX, double mapY)
		{
			if (m_OnCustomToolUpExDelegate != null)
			{
				m_OnCustomToolUpExDelegate(button, shift, x, y, mapX, mapY);
				return;
			}
		}
		
		/// <summary>
		/// BeforeHint
		/// </summary>
		public void BeforeHint(int x, int y, ref bool cancel)
		{
			// The cancel flag is by ref, so a handler can set it to true and the caller sees that
			// once this method returns.
			if (m_BeforeHintDelegate != null)
			{
				m_BeforeHintDelegate(x, y, ref cancel);
				return;
			}
		}
		
		/// <summary>
		/// AfterHint
		/// </summary>
		public void AfterHint(int x, int y, ref string hint, ref bool cancel)
		{
			// Both hint and cancel are by ref, so a handler may replace the hint string, set
			// cancel, or do both. The caller sees whatever the handler left, and with no handler
			// both stay unchanged.
			if (m_AfterHintDelegate != null)
			{
				m_AfterHintDelegate(x, y, ref hint, ref cancel);
				return;
			}
		}
		
		/// <summary>
		/// OnClearHint
		/// </summary>
		public void OnClearHint()
		{
			if (m_OnClearHintDelegate != null)
			{
				m_OnClearHintDelegate();
				return;
			}
		}
		
		/// <summary>
		/// OnNetError
		/// </summary>
		public void OnNetError(int errorCode, string message, ref bool handled)
		{
			// The error code and message are passed by value, so only handled can carry a result
			// back to the caller.
			if (m_OnNetErrorDelegate != null)
			{
				m_OnNetErrorDelegate(errorCode, message, ref handled);
				return;
			}
		}
		
		/// <summary>
		/// OnClientTimeOut
		/// </summary>
		public void OnClientTimeOut(ref bool handled)
		{
			// The handled flag is the only argument, passed by ref, so the handler's answer is all
			// the caller gets back.
			if (m_OnClientTimeOutDelegate != null)
			{
				m_OnClientTimeOutDelegate(ref handled);
				return;
			}
		}
		
		/// <summary>
		/// Being internal, the constructor limits creation to code in the same assembly. That code
		/// then fills in the delegate fields and the cookie.
		/// </summary>
		internal IWMClientXEvents_SinkHelper()
		{
			// These assignments equal the default values the runtime already gives fields. A new
			// sink therefore starts with a cookie of 0, no handlers, and every event acting as a
			// no-op until a field is assigned.
			m_dwCookie = 0;
			m_OnActivateDelegate = null;
			m_OnMouseDownDelegate = null;
			m_OnMouseMoveDelegate = null;
			m_OnMouseUpDelegate = null;
			m_OnClickDelegate = null;
			m_OnDblClickDelegate = null;
			m_OnKeyDownDelegate = null;
			m_OnKeyUpDelegate = null;
			m_OnKeyPressDelegate = null;
			m_OnCustomToolDownDelegate = null;
			m_OnCustomToolMoveDelegate = null;
			m_OnCustomToolUpDelegate = null;
			m_BeforeInvalidateDelegate = null;
			m_OnInvalidateDelegate = null;
			m_OnViewChangeDelegate = null;
			m_OnSelectionChangeDelegate = null;
			m_OnStartEditDelegate = null;
			m_OnStopEditDelegate = null;
			m_OnUserDrawDelegate = null;
			m_OnInfToolDelegate = null;
			m_OnCalcLengthDelegate = null;
			m_OnSelectToolDelegate = null;
			m_OnCustomToolDownExDelegate = null;
			m_OnCustomToolMoveExDelegate = null;
			m_OnCustomToolUpExDelegate = null;
			m_BeforeHintDelegate = null;
			m_AfterHintDelegate = null;
			m_OnClearHintDelegate = null;
			m_OnNetErrorDelegate = null;
			m_OnClientTimeOutDelegate = null;
		}
	}
}
