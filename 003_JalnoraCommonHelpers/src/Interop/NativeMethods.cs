using System;
using System.Runtime.InteropServices;

namespace Jalnora.Common.Helpers.Interop
{
    public class NativeMethods
    {
        /// <summary>
        /// The private constructor means this class only holds static externs. SendMessage blocks
        /// until the target window has processed the message.
        /// </summary>
        private NativeMethods()
        { }

        // Sends the specified message to a window or windows.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int uMsg, int wParam, int lParam);

        // Retrieves the handle of the control that has the keyboard focus, if the
        // control is in the same thread.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetFocus();
    }
}
