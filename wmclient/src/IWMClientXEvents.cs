/*
 * Declares the control's event contract three ways. IWMClientXEvents is the IDispatch source
 * interface whose methods the control calls. IWMClientXEvents_Event re-exposes each method as a
 * .NET event, bound to the provider through its ComEventInterface attribute. Each event has a
 * delegate type with the same parameter list. A call from the control reaches a sink, and the sink
 * invokes the delegate for that method, so a handler's signature must match the interface method's
 * parameters exactly. Where a parameter is passed by ref, a handler can change the value that the
 * invoker reads back after the call.
 */
namespace wmclient
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The control's source interface: the control calls these methods on each advised sink
    /// (IWMClientXEvents_SinkHelper), which hands each call on to the delegate it holds.
    /// </summary>
    [ComImport]
    [Guid("8E291C23-23E3-40A6-8F11-A47153198420")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IWMClientXEvents
    {
        /// <summary>
        /// Nothing in this type carries dispatch identifiers, so these members are matched by their
        /// declared names and signatures; renaming or retyping one breaks the match with the sink
        /// and with its delegate below.
        /// </summary>
        void OnActivate();
        void OnMouseDown(TxMouseButton button, int shift, int x, int y);
        void OnMouseMove(int shift, int x, int y);
        void OnMouseUp(TxMouseButton button, int shift, int x, int y);
        void OnClick();
        void OnDblClick();
        /// <summary>
        /// keyCode is by ref, so a handler can replace it. In a multicast delegate every handler
        /// gets the same variable: if the first sets 0 and the second reads it, the second sees 0,
        /// and the last write is the value read back.
        /// </summary>
        void OnKeyDown(ref int keyCode, int shift);
        void OnKeyUp(ref int keyCode, int shift);
        /// <summary>
        /// keyAscii is a 16-bit short, unlike the int keyCode of the key down and up events.
        /// </summary>
        void OnKeyPress(ref short keyAscii);
        void OnCustomToolDown(TxMouseButton button, int shift, int x, int y);
        void OnCustomToolMove(int shift, int x, int y);
        void OnCustomToolUp(TxMouseButton button, int shift, int x, int y);
        void BeforeInvalidate();
        void OnInvalidate();
        void OnViewChange();
        void OnSelectionChange();
        void OnStartEdit();
        void OnStopEdit();
        void OnUserDraw(uint deviceContext);
        /// <summary>
        /// handled starts with whatever value the caller passes in; a handler sets it to report
        /// that it dealt with the call.
        /// </summary>
        void OnInfTool(int x, int y, ref bool handled);
        void OnCalcLength(double segmentLength, double totalLength);
        /// <summary>
        /// This is the only mouse-style event here that carries both a button and a by-ref flag.
        /// </summary>
        void OnSelectTool(TxMouseButton button, int shift, int x, int y, ref bool handled);
        /// <summary>
        /// In the Ex variants button is a plain int, not TxMouseButton, and mapX and mapY add the
        /// pointer position as doubles next to the pixel x and y.
        /// </summary>
        void OnCustomToolDownEx(int button, int shift, int x, int y, double mapX, double mapY);
        void OnCustomToolMoveEx(int shift, int x, int y, double mapX, double mapY);
        void OnCustomToolUpEx(int button, int shift, int x, int y, double mapX, double mapY);
        /// <summary>
        /// Setting cancel to true is the handler's way to answer before a hint is shown; the effect
        /// on the control is outside this code.
        /// </summary>
        void BeforeHint(int x, int y, ref bool cancel);
        /// <summary>
        /// Both hint and cancel are by ref, so a handler may rewrite the hint text, cancel it, or
        /// do both in one call.
        /// </summary>
        void AfterHint(int x, int y, ref string hint, ref bool cancel);
        void OnClearHint();
        /// <summary>
        /// errorCode and message come in by value; only handled goes back.
        /// </summary>
        void OnNetError(int errorCode, string message, ref bool handled);
        void OnClientTimeOut(ref bool handled);
    }

    /// <summary>
    /// The events as .NET sees them: adding a handler to one of them advises a sink on the control's connection
    /// point through IWMClientXEvents_EventProvider.
    /// </summary>
    [ComVisible(false)]
    [ComEventInterface(typeof(IWMClientXEvents), typeof(IWMClientXEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IWMClientXEvents_Event
    {
        /// <summary>
        /// These events are declared against the delegate types below; adding or removing a handler
        /// goes through IWMClientXEvents_EventProvider, not through a backing field.
        /// </summary>
        event IWMClientXEvents_OnActivateEventHandler OnActivate;
        event IWMClientXEvents_OnMouseDownEventHandler OnMouseDown;
        event IWMClientXEvents_OnMouseMoveEventHandler OnMouseMove;
        event IWMClientXEvents_OnMouseUpEventHandler OnMouseUp;
        event IWMClientXEvents_OnClickEventHandler OnClick;
        event IWMClientXEvents_OnDblClickEventHandler OnDblClick;
        event IWMClientXEvents_OnKeyDownEventHandler OnKeyDown;
        event IWMClientXEvents_OnKeyUpEventHandler OnKeyUp;
        event IWMClientXEvents_OnKeyPressEventHandler OnKeyPress;
        event IWMClientXEvents_OnCustomToolDownEventHandler OnCustomToolDown;
        event IWMClientXEvents_OnCustomToolMoveEventHandler OnCustomToolMove;
        event IWMClientXEvents_OnCustomToolUpEventHandler OnCustomToolUp;
        event IWMClientXEvents_BeforeInvalidateEventHandler BeforeInvalidate;
        event IWMClientXEvents_OnInvalidateEventHandler OnInvalidate;
        event IWMClientXEvents_OnViewChangeEventHandler OnViewChange;
        event IWMClientXEvents_OnSelectionChangeEventHandler OnSelectionChange;
        event IWMClientXEvents_OnStartEditEventHandler OnStartEdit;
        event IWMClientXEvents_OnStopEditEventHandler OnStopEdit;
        event IWMClientXEvents_OnUserDrawEventHandler OnUserDraw;
        event IWMClientXEvents_OnInfToolEventHandler OnInfTool;
        event IWMClientXEvents_OnCalcLengthEventHandler OnCalcLength;
        event IWMClientXEvents_OnSelectToolEventHandler OnSelectTool;
        event IWMClientXEvents_OnCustomToolDownExEventHandler OnCustomToolDownEx;
        event IWMClientXEvents_OnCustomToolMoveExEventHandler OnCustomToolMoveEx;
        event IWMClientXEvents_OnCustomToolUpExEventHandler OnCustomToolUpEx;
        event IWMClientXEvents_BeforeHintEventHandler BeforeHint;
        event IWMClientXEvents_AfterHintEventHandler AfterHint;
        event IWMClientXEvents_OnClearHintEventHandler OnClearHint;
        event IWMClientXEvents_OnNetErrorEventHandler OnNetError;
        event IWMClientXEvents_OnClientTimeOutEventHandler OnClientTimeOut;
    }

    // One delegate for each method of IWMClientXEvents, with its parameters.
    public delegate void IWMClientXEvents_OnActivateEventHandler();
    public delegate void IWMClientXEvents_OnMouseDownEventHandler(TxMouseButton button, int shift, int x, int y);
    public delegate void IWMClientXEvents_OnMouseMoveEventHandler(int shift, int x, int y);
    public delegate void IWMClientXEvents_OnMouseUpEventHandler(TxMouseButton button, int shift, int x, int y);
    public delegate void IWMClientXEvents_OnClickEventHandler();
    public delegate void IWMClientXEvents_OnDblClickEventHandler();
    public delegate void IWMClientXEvents_OnKeyDownEventHandler(ref int keyCode, int shift);
    public delegate void IWMClientXEvents_OnKeyUpEventHandler(ref int keyCode, int shift);
    public delegate void IWMClientXEvents_OnKeyPressEventHandler(ref short keyAscii);
    public delegate void IWMClientXEvents_OnCustomToolDownEventHandler(TxMouseButton button, int shift, int x, int y);
    public delegate void IWMClientXEvents_OnCustomToolMoveEventHandler(int shift, int x, int y);
    public delegate void IWMClientXEvents_OnCustomToolUpEventHandler(TxMouseButton button, int shift, int x, int y);
    public delegate void IWMClientXEvents_BeforeInvalidateEventHandler();
    public delegate void IWMClientXEvents_OnInvalidateEventHandler();
    public delegate void IWMClientXEvents_OnViewChangeEventHandler();
    public delegate void IWMClientXEvents_OnSelectionChangeEventHandler();
    public delegate void IWMClientXEvents_OnStartEditEventHandler();
    public delegate void IWMClientXEvents_OnStopEditEventHandler();
    /// <summary>
    /// deviceContext arrives as an unsigned 32-bit value; this code does nothing more with it than
    /// pass it on.
    /// </summary>
    public delegate void IWMClientXEvents_OnUserDrawEventHandler(uint deviceContext);
    public delegate void IWMClientXEvents_OnInfToolEventHandler(int x, int y, ref bool handled);
    public delegate void IWMClientXEvents_OnCalcLengthEventHandler(double segmentLength, double totalLength);
    public delegate void IWMClientXEvents_OnSelectToolEventHandler(TxMouseButton button, int shift, int x, int y, ref bool handled);
    public delegate void IWMClientXEvents_OnCustomToolDownExEventHandler(int button, int shift, int x, int y, double mapX, double mapY);
    public delegate void IWMClientXEvents_OnCustomToolMoveExEventHandler(int shift, int x, int y, double mapX, double mapY);
    public delegate void IWMClientXEvents_OnCustomToolUpExEventHandler(int button, int shift, int x, int y, double mapX, double mapY);
    public delegate void IWMClientXEvents_BeforeHintEventHandler(int x, int y, ref bool cancel);
    /// <summary>
    /// AfterHint is the only delegate with a by-ref string; a handler that sets hint to null hands
    /// null back to the invoker.
    /// </summary>
    public delegate void IWMClientXEvents_AfterHintEventHandler(int x, int y, ref string hint, ref bool cancel);
    public delegate void IWMClientXEvents_OnClearHintEventHandler();
    public delegate void IWMClientXEvents_OnNetErrorEventHandler(int errorCode, string message, ref bool handled);
    /// <summary>
    /// Like the other by-ref delegates, a handler added here must declare its parameter as ref bool
    /// to match.
    /// </summary>
    public delegate void IWMClientXEvents_OnClientTimeOutEventHandler(ref bool handled);
}
