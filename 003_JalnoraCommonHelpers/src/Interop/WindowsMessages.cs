/*
 * Lists Windows message identifiers by numeric value, so a member cast to int can be passed
 * directly as a message code.
 */
using System;

namespace Jalnora.Common.Helpers.Interop
{
    public enum WindowsMessages
    {
        Char = 0x0102,
        KeyDown = 0x0100,
        /// <summary>
        /// Several members share a value: KeyDown and KeyFirst, MouseMove and MouseFirst,
        /// MButtonDblClk and MouseLast, WindowActivate and Activate. Comparisons treat each pair as
        /// equal, and ToString may return either name.
        /// </summary>
        KeyFirst = 0x0100,
        KeyLast = 0x0108,
        KeyUp = 0x0101,
        LButtonDblClk = 0x0203,
        LButtonDown = 0x0201,
        LButtonUp = 0x0202,
        MouseFirst = 0x0200,
        MouseLast = 0x0209,
        MouseMove = 0x0200,
        MouseWheel = 0x020A,
        MouseHWheel = 0x020E,
        RButtonDblClk = 0x0206,
        RButtonDown = 0x0204,
        RButtonUp = 0x0205,
        MButtonDblClk = 0x0209,
        MButtonDown = 0x0207,
        MButtonUp = 0x0208,
        SetCursor = 0x0020,
        SetFocus = 0x0007,
        SysChar = 0x0106,
        SysDeadChar = 0x0107,
        SysKeyDown = 0x0104,
        SysKeyUp = 0x0105,
        WindowPosChanged = 0x0047,
        NCHitTest = 0x0084,
        NCMouseMove = 0xA0,
        WindowPosChanging = 0x0046,
        WindowActivate = 0x0006,
        WindowActivateApp = 0x001C,
        Create = 0x0001,
        Activate = 0x0006,
        NCActivate = 0x0086,
        Destroy = 0x0002,
    }
}
