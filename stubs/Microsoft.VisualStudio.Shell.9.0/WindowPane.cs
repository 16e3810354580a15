// Stand-in for the Visual Studio managed package framework (Microsoft.VisualStudio.Shell.9.0): the
// window panes that the shell hosts in its frames (documents and tool windows), the service provider
// over the shell's OLE one, and the selection container; only the members this project calls.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using IServiceProvider = System.IServiceProvider;

namespace Microsoft.VisualStudio.Shell
{
	/// <summary>
	/// Asks the shell for a service by the GUID of its type.
	/// </summary>
	public class ServiceProvider : IServiceProvider, IDisposable
	{
		private IOleServiceProvider provider;

		public ServiceProvider(IOleServiceProvider sp)
		{
			provider = sp;
		}

		public object GetService(Type serviceType)
		{
			if (provider == null)
				return null;
			if (serviceType == typeof(IOleServiceProvider))
				return provider;
			Guid guid = serviceType.GUID;
			Guid iid = VSConstants.IID_IUnknown;
			IntPtr pointer;
			if (ErrorHandler.Failed(provider.QueryService(ref guid, ref iid, out pointer)) || pointer == IntPtr.Zero)
				return null;
			try
			{
				return Marshal.GetObjectForIUnknown(pointer);
			}
			finally
			{
				Marshal.Release(pointer);
			}
		}

		public void Dispose()
		{
			provider = null;
		}
	}

	public abstract class WindowPane : IVsWindowPane, IServiceProvider, IDisposable
	{
		private IServiceProvider parentProvider;
		private ServiceProvider site;

		protected WindowPane(IServiceProvider provider)
		{
			parentProvider = provider;
		}

		/// <summary>
		/// The control the pane shows.
		/// </summary>
		public virtual IWin32Window Window
		{
			get { return null; }
		}

		/// <summary>
		/// Called once the shell has sited the pane.
		/// </summary>
		protected virtual void Initialize()
		{
		}

		protected virtual object GetService(Type serviceType)
		{
			object service = site == null ? null : site.GetService(serviceType);
			if (service == null && parentProvider != null)
				service = parentProvider.GetService(serviceType);
			return service;
		}

		object IServiceProvider.GetService(Type serviceType)
		{
			return GetService(serviceType);
		}

		int IVsWindowPane.SetSite(IOleServiceProvider psp)
		{
			site = new ServiceProvider(psp);
			Initialize();
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Puts the pane's control into the frame's window.
		/// </summary>
		int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
		{
			Control control = Window as Control;
			hwnd = IntPtr.Zero;
			if (control == null)
				return VSConstants.E_FAIL;
			control.Parent = Control.FromHandle(hwndParent);
			control.SetBounds(x, y, cx, cy);
			control.Dock = DockStyle.Fill;
			hwnd = control.Handle;
			return VSConstants.S_OK;
		}

		int IVsWindowPane.GetDefaultSize(SIZE[] pSize)
		{
			return VSConstants.E_NOTIMPL;
		}

		int IVsWindowPane.ClosePane()
		{
			Dispose();
			return VSConstants.S_OK;
		}

		int IVsWindowPane.LoadViewState(IStream pStream)
		{
			return VSConstants.S_OK;
		}

		int IVsWindowPane.SaveViewState(IStream pStream)
		{
			return VSConstants.S_OK;
		}

		int IVsWindowPane.TranslateAccelerator(MSG[] lpmsg)
		{
			return VSConstants.S_FALSE;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Control control = Window as Control;
				if (control != null)
					control.Dispose();
			}
		}
	}

	public abstract class ToolWindowPane : WindowPane
	{
		private string caption;
		private object frame;

		protected ToolWindowPane(IServiceProvider provider) : base(provider)
		{
		}

		public string Caption
		{
			get { return caption; }
			set
			{
				caption = value;
				IVsWindowFrame windowFrame = frame as IVsWindowFrame;
				if (windowFrame != null)
					windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, value);
			}
		}

		public int BitmapResourceID { get; set; }

		public int BitmapIndex { get; set; }

		/// <summary>
		/// The shell's frame, an IVsWindowFrame, set when the package has created the window.
		/// </summary>
		public object Frame
		{
			get { return frame; }
			set { frame = value; }
		}

		public Package Package { get; set; }
	}

	/// <summary>
	/// The objects that can be selected, and those that are, as the Properties window asks for them.
	/// </summary>
	public class SelectionContainer : ISelectionContainer
	{
		private const uint GETOBJS_SELECTED = 2;
		private ICollection selectableObjects;
		private ICollection selectedObjects;

		public SelectionContainer() : this(false, false)
		{
		}

		public SelectionContainer(bool selectableReadOnly, bool selectedReadOnly)
		{
		}

		public ICollection SelectableObjects
		{
			get { return selectableObjects; }
			set { selectableObjects = value; }
		}

		public ICollection SelectedObjects
		{
			get { return selectedObjects; }
			set { selectedObjects = value; }
		}

		private ICollection ObjectsFor(uint flags)
		{
			return (flags & GETOBJS_SELECTED) != 0 ? selectedObjects : selectableObjects;
		}

		public int CountObjects(uint dwFlags, out uint pc)
		{
			ICollection objects = ObjectsFor(dwFlags);
			pc = objects == null ? 0u : (uint)objects.Count;
			return VSConstants.S_OK;
		}

		public int GetObjects(uint dwFlags, uint cObjects, object[] apUnkObjects)
		{
			ICollection objects = ObjectsFor(dwFlags);
			if (objects == null)
				return VSConstants.S_OK;
			int i = 0;
			foreach (object item in objects)
			{
				if (i >= cObjects)
					break;
				apUnkObjects[i++] = item;
			}
			return VSConstants.S_OK;
		}

		public int SelectObjects(uint cSelect, object[] apUnkSelect, uint dwFlags)
		{
			ArrayList selected = new ArrayList();
			for (int i = 0; i < cSelect; i++)
				selected.Add(apUnkSelect[i]);
			selectedObjects = selected;
			return VSConstants.S_OK;
		}
	}

	public sealed class VsMenus
	{
		public static readonly Guid guidStandardCommandSet97 = VSConstants.GUID_VSStandardCommandSet97;
		public static readonly Guid guidStandardCommandSet2K = VSConstants.VSStd2K;
	}
}
