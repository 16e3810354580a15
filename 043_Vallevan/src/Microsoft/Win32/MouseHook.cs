/*
 * Supporting types for a mouse hook: an event handler delegate, Win32 hook and hit-test code
 * numbers, and cancellable event arguments.
 */
using System.ComponentModel;
using System.Security;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Microsoft.Win32
{
    public delegate void MouseHookEventHandler(object sender, MouseHookEventArgs e); 

    /// <summary>
    /// Values are the Win32 hook ids used with SetWindowsHookEx; the _LL kinds are low-level hooks.
    /// </summary>
    public enum HookType
    {
          WH_JOURNALRECORD        = 0,
          WH_JOURNALPLAYBACK      = 1,
          WH_KEYBOARD             = 2,
          WH_GETMESSAGE           = 3,
          WH_CALLWNDPROC          = 4,
          WH_CBT                  = 5,
          WH_SYSMSGFILTER         = 6,
          WH_MOUSE                = 7,
          WH_HARDWARE             = 8,
          WH_DEBUG                = 9,
          WH_SHELL                = 10,
          WH_FOREGROUNDIDLE       = 11,
          WH_CALLWNDPROCRET       = 12,
          WH_KEYBOARD_LL          = 13,
          WH_MOUSE_LL             = 14
    };

    /// <summary>
    /// Win32 WM_NCHITTEST results. HTSIZEFIRST to HTSIZELAST spans the eight border codes 10
    /// through 17, and HTSIZE, HTREDUCE and HTZOOM are aliases.
    /// </summary>
    public enum HitTestCode
    {
        HTERROR   =-2,
        HTTRANSPARENT=-1,
        HTNOWHERE=0,
        HTCLIENT=1,
        HTCAPTION=2,
        HTSYSMENU=3,
        HTGROWBOX=4,
        HTSIZE=HTGROWBOX,
        HTMENU=5,
        HTHSCROLL=6,
        HTVSCROLL=7,
        HTMINBUTTON=8,
        HTMAXBUTTON=9,
        HTLEFT=10,
        HTRIGHT=11,
        HTTOP=12,
        HTTOPLEFT=13,
        HTTOPRIGHT=14,
        HTBOTTOM=15,
        HTBOTTOMLEFT=16,
        HTBOTTOMRIGHT=17,
        HTBORDER=18,
        HTREDUCE=HTMINBUTTON,
        HTZOOM=HTMAXBUTTON,
        HTSIZEFIRST=HTLEFT,
        HTSIZELAST=HTBOTTOMRIGHT,
        HTOBJECT=19,
        HTCLOSE=20,
        HTHELP=21
    };

    /// <summary>
    /// Carries only the inherited Cancel flag, which a handler can set to true.
    /// </summary>
    public class MouseHookEventArgs : CancelEventArgs
    {
        public MouseHookEventArgs()
        {
        }
    }

}
