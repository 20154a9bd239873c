/*
 * Turns each call the component makes on its event interface into a raise on the
 * AxCityGuideControl it was built for, with that wrapper as sender and the call's arguments in a
 * new event object. The key methods read the key value back out of that object once the raise
 * returns, so whatever handlers leave there reaches the component through the ref parameter.
 */
namespace AxCityGuideControlLib {
    
    
    /// <summary>
    /// The sink that AxCityGuideControl connects to the component's events: each call of _DCityGuideControlEvents
    /// becomes the matching event of the wrapper, with the wrapper as sender. The key events copy back the code a
    /// handler leaves in their argument.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxCityGuideControlEventMulticaster : CityGuideControlLib._DCityGuideControlEvents {
        
        /// <summary>
        /// The wrapper that every event is raised on and passed as sender; the constructor sets it
        /// once.
        /// </summary>
        private AxCityGuideControl parent;
        
        public AxCityGuideControlEventMulticaster(AxCityGuideControl parent) {
            this.parent = parent;
        }
        
        public virtual void Click() {
            // Click and DblClick carry no data, so each call gets a fresh EventArgs.
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnClickEvent(this.parent, e);
        }
        
        public virtual void DblClick() {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnDblClick(this.parent, e);
        }
        
        public virtual void MouseDown(short button, short shift, int x, int y) {
            // The four mouse values go into a new event object in the order they arrive, one
            // object per call.
            _DCityGuideControlEvents_MouseDownEvent e = new _DCityGuideControlEvents_MouseDownEvent(button, shift, x, y);
            this.parent.RaiseOnMouseDownEvent(this.parent, e);
        }
        
        public virtual void MouseUp(short button, short shift, int x, int y) {
            _DCityGuideControlEvents_MouseUpEvent e = new _DCityGuideControlEvents_MouseUpEvent(button, shift, x, y);
            this.parent.RaiseOnMouseUpEvent(this.parent, e);
        }
        
        public virtual void MouseMove(short button, short shift, int x, int y) {
            _DCityGuideControlEvents_MouseMoveEvent e = new _DCityGuideControlEvents_MouseMoveEvent(button, shift, x, y);
            this.parent.RaiseOnMouseMoveEvent(this.parent, e);
        }
        
        /// <summary>
        /// The device context handle arrives as an int and is handed on unchanged, together with
        /// the four edges.
        /// </summary>
        public virtual void SelfDraw(int hDc, int left, int top, int right, int bottom) {
            _DCityGuideControlEvents_SelfDrawEvent e = new _DCityGuideControlEvents_SelfDrawEvent(hDc, left, top, right, bottom);
            this.parent.RaiseOnSelfDraw(this.parent, e);
        }
        
        public virtual void KeyDown(ref short keyCode, short shift) {
            // The copy back must come after the raise. If a handler sets e.keyCode to 0, the
            // component gets 0 in keyCode; if no handler changes it, the component gets its own
            // value back.
            _DCityGuideControlEvents_KeyDownEvent e = new _DCityGuideControlEvents_KeyDownEvent(keyCode, shift);
            this.parent.RaiseOnKeyDownEvent(this.parent, e);
            keyCode = e.keyCode;
        }
        
        public virtual void KeyPress(ref short keyAscii) {
            _DCityGuideControlEvents_KeyPressEvent e = new _DCityGuideControlEvents_KeyPressEvent(keyAscii);
            this.parent.RaiseOnKeyPressEvent(this.parent, e);
            keyAscii = e.keyAscii;
        }
        
        public virtual void KeyUp(ref short keyCode, short shift) {
            _DCityGuideControlEvents_KeyUpEvent e = new _DCityGuideControlEvents_KeyUpEvent(keyCode, shift);
            this.parent.RaiseOnKeyUpEvent(this.parent, e);
            keyCode = e.keyCode;
        }
    }
}
