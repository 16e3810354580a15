// Stand-in for the Visual Studio managed package framework (Microsoft.VisualStudio.Shell.9.0): the
// shell's HRESULTs, item ids, command sets and ids; only the members this project uses. The framework
// served on NuGet (Microsoft.VisualStudio.Shell.15.0 / Shell.Framework) needs WPF, which Mono lacks.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio
{
	public sealed class VSConstants
	{
		public const int S_OK = 0;
		public const int S_FALSE = 1;
		public const int E_NOTIMPL = unchecked((int)0x80004001);
		public const int E_NOINTERFACE = unchecked((int)0x80004002);
		public const int E_FAIL = unchecked((int)0x80004005);
		public const int E_INVALIDARG = unchecked((int)0x80070057);
		public const int VS_E_INCOMPATIBLEDOCDATA = unchecked((int)0x80041FEA);

		public const uint VSITEMID_NIL = 0xFFFFFFFF;
		public const uint VSITEMID_ROOT = 0xFFFFFFFE;

		public const uint CEF_OPENFILE = 2;
		public const uint CEF_SILENT = 4;

		public static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-c000-000000000046");
		public static readonly Guid GUID_VSStandardCommandSet97 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
		public static readonly Guid VSStd2K = new Guid("1496a755-94de-11d0-8c3f-00c04fc2aae2");
		public static readonly Guid GUID_TextEditorFactory = new Guid("8b382828-6202-11d1-8870-0000f87579d2");
		public static readonly Guid LOGVIEWID_Primary = Guid.Empty;

		public enum VSStd97CmdID
		{
			Copy = 15, Cut = 16, Delete = 17, Paste = 26
		}

		public enum VSStd2KCmdID
		{
			TYPECHAR = 1, BACKSPACE = 2, RETURN = 3, TAB = 4, BACKTAB = 5, DELETE = 6, LEFT = 7, LEFT_EXT = 8,
			RIGHT = 9, RIGHT_EXT = 10, SCROLLDN = 36, COMPLETEWORD = 107, SHOWSNIPPETSLIST = 154, INSERTSNIPPET = 323
		}

		public enum VSSELELEMID
		{
			SEID_WindowFrame = 1, SEID_DocumentFrame = 2
		}
	}

	public sealed class ErrorHandler
	{
		public static bool Failed(int hr)
		{
			return hr < 0;
		}

		public static int ThrowOnFailure(int hr)
		{
			if (Failed(hr))
				Marshal.ThrowExceptionForHR(hr);
			return hr;
		}
	}
}

namespace Microsoft.VisualStudio
{
	/// <summary>
	/// Window handle helpers.
	/// </summary>
	public sealed class Win32Methods
	{
		/// <summary>
		/// Puts the child window into the parent window.
		/// </summary>
		public static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent)
		{
			System.Windows.Forms.Control child = System.Windows.Forms.Control.FromHandle(hWndChild);
			System.Windows.Forms.Control parent = System.Windows.Forms.Control.FromHandle(hWndNewParent);
			if (child == null)
				return IntPtr.Zero;
			System.Windows.Forms.Control previous = child.Parent;
			child.Parent = parent;
			return previous == null ? IntPtr.Zero : previous.Handle;
		}
	}
}
