/*
 * A mutable value type that bundles a WindowsMessages identifier with its wParam and lParam,
 * matching the int parameters of NativeMethods.SendMessage.
 */
namespace Jalnora.Common.Helpers.Interop
{
    // tipo struct usato solo per semplificare il passaggio dei parametri
    public struct WindowsMessage
    {
        WindowsMessages message;
        int wParam;
        int lParam;

        public WindowsMessage(WindowsMessages msg, int wParam, int lParam)
        {
            message = msg;
            this.wParam = wParam;
            this.lParam = lParam;
        }

        /// <summary>
        /// Struct constructors must assign every field, so both parameters are set to zero
        /// explicitly. default(WindowsMessage) also has Message zero, a value no member names.
        /// </summary>
        public WindowsMessage(WindowsMessages msg)
        {
            message = msg;
            wParam = 0;
            lParam = 0;
        }

        public WindowsMessages Message
        {
            get { return message; }
            set { message = value; }
        }

        public int WParam
        {
            get { return wParam; }
            set { wParam = value; }
        }

        public int LParam
        {
            get { return lParam; }
            set { lParam = value; }
        }
    }
}
