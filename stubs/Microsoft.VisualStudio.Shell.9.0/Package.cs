// Stand-in for the Visual Studio managed package framework (Microsoft.VisualStudio.Shell.9.0): the
// Package base class that the shell sites, with its services, editor factories and tool windows;
// only the members this project calls.
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using IServiceProvider = System.IServiceProvider;

namespace Microsoft.VisualStudio.Shell
{
	public abstract class Package : IVsPackage, IServiceProvider, IOleServiceProvider, IServiceContainer, IDisposable
	{
		private ServiceProvider provider;
		private Hashtable services = new Hashtable();
		private Hashtable toolWindows = new Hashtable();
		private ArrayList editorFactories = new ArrayList();

		/// <summary>
		/// Called once the shell has sited the package.
		/// </summary>
		protected virtual void Initialize()
		{
		}

		int IVsPackage.SetSite(IOleServiceProvider sp)
		{
			provider = sp == null ? null : new ServiceProvider(sp);
			if (sp != null)
				Initialize();
			return VSConstants.S_OK;
		}

		/// <summary>
		/// The package's own services first, then the shell's.
		/// </summary>
		protected object GetService(Type serviceType)
		{
			if (serviceType == typeof(IServiceContainer) || serviceType == typeof(IServiceProvider))
				return this;
			object service = services[serviceType];
			ServiceCreatorCallback creator = service as ServiceCreatorCallback;
			if (creator != null)
			{
				service = creator(this, serviceType);
				services[serviceType] = service;
			}
			if (service != null)
				return service;
			return provider == null ? null : provider.GetService(serviceType);
		}

		object IServiceProvider.GetService(Type serviceType)
		{
			return GetService(serviceType);
		}

		/// <summary>
		/// This stub ignores riid and hands back the service's IUnknown. MPF's Package instead
		/// queries the service object for the interface that riid names.
		/// </summary>
		int IOleServiceProvider.QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
		{
			ppvObject = IntPtr.Zero;
			foreach (Type type in new ArrayList(services.Keys))
			{
				if (type.GUID == guidService)
				{
					ppvObject = Marshal.GetIUnknownForObject(GetService(type));
					return VSConstants.S_OK;
				}
			}
			return VSConstants.E_NOINTERFACE;
		}

		void IServiceContainer.AddService(Type serviceType, object serviceInstance)
		{
			((IServiceContainer)this).AddService(serviceType, serviceInstance, false);
		}

		/// <summary>
		/// A promoted service is proffered to the shell, so that everyone can ask the shell for it.
		/// </summary>
		void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote)
		{
			services[serviceType] = serviceInstance;
			if (promote)
			{
				IProfferService proffer = GetService(typeof(SProfferService)) as IProfferService;
				if (proffer != null)
				{
					Guid guid = serviceType.GUID;
					uint cookie;
					proffer.ProfferService(ref guid, this, out cookie);
				}
			}
		}

		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback)
		{
			((IServiceContainer)this).AddService(serviceType, callback, false);
		}

		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			((IServiceContainer)this).AddService(serviceType, (object)callback, promote);
		}

		void IServiceContainer.RemoveService(Type serviceType)
		{
			services.Remove(serviceType);
		}

		/// <summary>
		/// The promote flag is ignored here. MPF's Package also revokes a service it had proffered
		/// to the shell when promote is true.
		/// </summary>
		void IServiceContainer.RemoveService(Type serviceType, bool promote)
		{
			services.Remove(serviceType);
		}

		/// <summary>
		/// Registers the factory with the shell under its class GUID.
		/// </summary>
		public void RegisterEditorFactory(IVsEditorFactory factory)
		{
			IVsRegisterEditors registry = GetService(typeof(SVsRegisterEditors)) as IVsRegisterEditors;
			if (registry == null)
				throw new InvalidOperationException("The shell has no editor registry");
			Guid guid = factory.GetType().GUID;
			uint cookie;
			ErrorHandler.ThrowOnFailure(registry.RegisterEditor(ref guid, factory, out cookie));
			editorFactories.Add(factory);
		}

		/// <summary>
		/// The tool window of that type and instance id; with create, it is made through the shell's
		/// CreateToolWindow when it does not exist yet.
		/// </summary>
		public ToolWindowPane FindToolWindow(Type toolWindowType, int id, bool create)
		{
			string key = toolWindowType.FullName + "#" + id;
			ToolWindowPane pane = (ToolWindowPane)toolWindows[key];
			if (pane != null || !create)
				return pane;
			pane = (ToolWindowPane)Activator.CreateInstance(toolWindowType);
			pane.Package = this;
			IVsUIShell shell = (IVsUIShell)GetService(typeof(SVsUIShell));
			Guid empty = Guid.Empty;
			Guid persistence = toolWindowType.GUID;
			int[] position = new int[1];
			IVsWindowFrame frame;
			ErrorHandler.ThrowOnFailure(shell.CreateToolWindow(0, (uint)id, pane, ref empty, ref persistence, ref empty, null, pane.Caption, position, out frame));
			pane.Frame = frame;
			toolWindows[key] = pane;
			return pane;
		}

		int IVsPackage.Close()
		{
			Dispose();
			return VSConstants.S_OK;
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
				foreach (ToolWindowPane pane in toolWindows.Values)
					pane.Dispose();
				toolWindows.Clear();
				foreach (IVsEditorFactory factory in editorFactories)
					factory.Close();
				editorFactories.Clear();
			}
		}

		int IVsPackage.GetAutomationObject(string pszPropName, out object ppDisp)
		{
			ppDisp = null;
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// This stub never creates a tool window when the shell asks. MPF's Package creates the
		/// tool window registered for that persistence slot.
		/// </summary>
		int IVsPackage.CreateTool(ref Guid rguidPersistenceSlot)
		{
			return VSConstants.E_NOTIMPL;
		}

		int IVsPackage.ResetDefaults(uint grfFlags)
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// No option pages are offered here. MPF's Package supplies the property page of a
		/// registered options dialog page.
		/// </summary>
		int IVsPackage.GetPropertyPage(ref Guid rguidPage, VSPROPSHEETPAGE[] ppage)
		{
			return VSConstants.E_NOTIMPL;
		}

		int IVsPackage.QueryClose(out int pfCanClose)
		{
			pfCanClose = 1;
			return VSConstants.S_OK;
		}
	}
}
