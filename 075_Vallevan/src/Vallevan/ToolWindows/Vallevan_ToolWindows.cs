namespace Vallevan.ToolWindows
{
	using System;
	using System.Collections;
	using System.ComponentModel.Design;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	using Microsoft.Win32;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using Microsoft.VisualStudio.OLE.Interop;
	using Vallevan.AddIns.Definition;
	using Objects;
	using Services;

	/// <summary>
	/// This is the class that implements the package exposed by this assembly.
	///
	/// The minimum requirement for a class to be considered a valid package for Visual Studio
	/// is to implement the IVsPackage interface and register itself with the shell.
	/// This package uses the helper classes defined inside the Managed Package Framework (MPF)
	/// to do it: it derives from the Package class that provides the implementation of the 
	/// IVsPackage interface and uses the registration attributes defined in the framework to
	/// register itself and its components with the shell.
	/// </summary>
	///<remarks>
	///For more information on using package attributes, consult the MPF.chm file that is installed by
	///the Managed Package Framework MSI and is included in the help link for creating a new managed package.
	///</remarks>
	[Guid("89b28e75-35db-493b-b806-29432c702e19")]
	[Microsoft.VisualStudio.Shell.ProvideLoadKey("standard", "1.0", "vallevan_toolwindows", "JalnoRa", 1)]
	[Microsoft.VisualStudio.Shell.ProvideMenuResource(1000, 1)]
	[ProvideService(typeof(IExportWindowService))]
	//This is used to register the information needed to show the package in the Help/About dialog of Visual Studio.        
	[Microsoft.VisualStudio.Shell.InstalledProductRegistration(true, "#100", "#102", "1.0", IconResourceID = 400),
	Microsoft.VisualStudio.Shell.DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
	[Microsoft.VisualStudio.Shell.ProvideToolWindow(typeof(AddinToolWindowPane))]
	[Microsoft.VisualStudio.Shell.ProvideService(typeof(Services.IAddinPropertyWindowService))]
	[ProvideToolWindow(typeof(Vallevan.ToolWindows.ExportToolWindow))]
	public class Vallevan_ToolWindows : Microsoft.VisualStudio.Shell.Package, IOleCommandTarget
	{
		#region Private Fields

		private const int bitmapResourceID = 300; // This is the bitmap we use for the various toolbars and menus in the IDE.

		#endregion

		///<summary>
		///The package instance, set when the package is initialized.
		///</summary>
		public static Vallevan_ToolWindows MyPackage;

		#region Constructors/Destructors
		public Vallevan_ToolWindows()
		{
		}

		#endregion

		#region Protected Methods
		private System.Collections.Hashtable m_ToolWindows = new System.Collections.Hashtable();

		#endregion
		#region IDKLToolWindowFactory Members

		#region IOleCommandTarget Members

		public int QueryStatus(ref Guid guidCmdGroup, uint cmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// A null array throws instead of returning an HRESULT; an empty array would fail on
			// prgCmds[0].
			if (prgCmds == null)
				throw new ArgumentNullException("QueryStatus");

			OLECMDF cmdf = 0x0;
			int hr = 0;

			if (guidCmdGroup == GuidList.guidVallevan_ToolWindowsCmdSet)
			{
				uint cmdID = prgCmds[0].cmdID;
				// Command 257 is the "add-in properties" command; it is reported as supported but
				// invisible, so the shell routes it here without showing a menu item.
				if (cmdID == (uint)257)
				{
					cmdf = OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_INVISIBLE;
				}
				else
				{
					hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}

			}
			else
			{
				hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
			}
			// Only the first command in prgCmds is answered, and its flags are written even for an
			// unknown group (as zero).
			prgCmds[0].cmdf = (uint)cmdf;
			return hr;
		}

		public void GetCurrentSelection(out IVsHierarchy hier, out ISelectionContainer container)
		{
			hier = null;
			container = null;
			IServiceContainer serviceContainer = (IServiceContainer)this.GetService(typeof(IServiceContainer));

			object solMgsrSelection = serviceContainer.GetService(typeof(IVsMonitorSelection));
			IVsMonitorSelection solMgrSelection = solMgsrSelection as IVsMonitorSelection;

			IntPtr hierPointerAfter;
			uint uItemidSelected;
			IVsMultiItemSelect multiItemSelect;
			IntPtr containerPtr;

			// GetCurrentSelection hands back AddRef'd interface pointers; they are released below
			// once wrapped, so the returned hierarchy and container live on as runtime callable
			// wrappers.
			int nHResult = solMgrSelection.GetCurrentSelection(out hierPointerAfter, out uItemidSelected, out multiItemSelect, out containerPtr);

			// A zero hierarchy pointer means nothing is selected; both outputs then stay null and
			// the caller falls back to the parameterless ShowToolWindow.
			if ((nHResult == VSConstants.S_OK) && (hierPointerAfter.ToInt32() != 0))
			{
				hier = Marshal.GetObjectForIUnknown(hierPointerAfter) as IVsHierarchy;
				// The container pointer is wrapped and released without its own zero check, so a
				// selection with a hierarchy but no container reaches Marshal with a zero pointer
				// and can throw to the caller.
				container = Marshal.GetObjectForIUnknown(containerPtr) as ISelectionContainer;
				Marshal.Release(hierPointerAfter);
				Marshal.Release(containerPtr);
			}
		}

		public int Exec(ref Guid guidCmdGroup, uint cmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			int nRetVal = VSConstants.S_OK;
			if (guidCmdGroup == GuidList.guidVallevan_ToolWindowsCmdSet)
			{
				switch (cmdID)
				{
					case 257:
						{
							IServiceContainer serviceContainer = (IServiceContainer)this.GetService(typeof(IServiceContainer));
							object w = serviceContainer.GetService(typeof(IAddinPropertyWindowService));
							IAddinPropertyWindowService propWindow = w as IAddinPropertyWindowService;
							// The command needs the concrete AddinPropertyWindowService, because
							// ShowToolWindow(hier, container) is not part of
							// IAddinPropertyWindowService; if another implementation were
							// registered, wind would be null.
							AddinPropertyWindowService wind = propWindow as AddinPropertyWindowService;
							try{
								IVsHierarchy hier;
								ISelectionContainer container;
								GetCurrentSelection(out hier, out container);
								if (hier != null)
									wind.ShowToolWindow(hier, container);
								else
									wind.ShowToolWindow();
							}
							catch
							{
								wind.ShowToolWindow();
							}
						}
						break;
					default:
						nRetVal = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
						break;
				}
			}
			else
			{
				nRetVal = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
			}


			return nRetVal;
		}

		#endregion

		#region IDKLToolWindowFactory Members

		public int CreateTool(ref Guid persistenceSlot)
		{
			Guid guidCmdGuid = GuidList.guidVallevan_ToolWindowsCmdSet;
			// Reuses the command handler so creating the tool behaves exactly like running command
			// 257; zero pointers are passed because Exec never reads pvaIn or pvaOut.
			Exec(ref guidCmdGuid, (uint)257, 0, new System.IntPtr(0), new System.IntPtr(0));

			return VSConstants.S_OK;
		}

		#endregion

		#endregion

		#region IServiceProvider Members
		private EnvDTE.DTE envDTE = null;
		public EnvDTE.DTE DTE
		{
			get
			{
				// Cached after the first lookup; a null result is not cached, so the lookup is
				// retried on the next access.
				if (envDTE == null)
				{
					envDTE = (EnvDTE.DTE)base.GetService(typeof(EnvDTE.DTE));
				}
				return envDTE;
			}
		}

		public object GetUIService(Type typ)
		{
			return base.GetService(typ);
		}

		private Guid outputPaneGuid = new Guid("06122DC5-1806-4492-9CBA-7E3FED681EDB");

		/**
		 * Shows the errors in the Output window
		 * in the "ValleVan Template Project Editor"
		 * tab
		 * 
		 * */
		public void ShowError(string message)
		{
			//Make sure that the requested pane (window) is visible
			DTE.ExecuteCommand("View.Output", String.Empty);

			//The default window pane in the output window has to be activted to
			//ensure the that the output string is displayed. otherwise it might be
			//displayed as well if a user perfomrms some action. 
			IVsOutputWindowPane outputWindowPane = this.DefaultOutputWindowPane;
			outputWindowPane.Activate();

			//Output error message
			outputWindowPane.OutputString(message + "\n");
		}

		private IVsOutputWindowPane outputWindowPane;
		public IVsOutputWindowPane DefaultOutputWindowPane
		{
			get
			{
				// The pane is created once under outputPaneGuid and kept; CreatePane's last two
				// arguments make it initially visible and cleared when the solution closes.
				if (outputWindowPane == null)
				{
					IVsOutputWindow outputWindow = (IVsOutputWindow)base.GetService(typeof(SVsOutputWindow));
					outputWindow.CreatePane(ref outputPaneGuid, "ValleVan Template Project Editor", 1, 1);
					outputWindow.GetPane(ref outputPaneGuid, out outputWindowPane);
				}
				return outputWindowPane;
			}
		}
		#endregion

		#region IDKLToolWindowFactory Members

		private Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetToolWindow(IDKLService service)
		{
			// Frames are keyed by the service's runtime type, so each service type maps to at most
			// one frame.
			return m_ToolWindows[service.GetType()] as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
		}

		///<summary>
		///Creates the tool window.
		///</summary>
		///<param name="service">Service that the tool window represents.</param>
		///<returns>Tool window.</returns>
		protected int CreateTool(IDKLService service, out ToolWindowPane toolWin)
		{
			toolWin = null;

			// Get the instance number 0 of this tool window. There can be only 
			// one instance of this tool window.
			toolWin = this.FindToolWindow(typeof(AddinToolWindowPane), 0, true);
			if ((null == toolWin) || (null == toolWin.Frame))
			{
				throw new COMException("Can not create Window");
			}

			IVsWindowFrame windowFrame = (IVsWindowFrame)toolWin.Frame;

			ErrorHandler.ThrowOnFailure(windowFrame.Show());

			return VSConstants.S_OK;
		}

		public void ShowToolWindow(IDKLService service, out ToolWindowPane toolWin)
		{
			toolWin = null;

			// Get the instance number 0 of this tool window. There can be only 
			// one instance of this tool window.
			toolWin = this.FindToolWindow(typeof(AddinToolWindowPane), 0, true);
			if ((null == toolWin) || (null == toolWin.Frame))
			{
				throw new COMException("Can not create Window");
			}

			IVsWindowFrame windowFrame = (IVsWindowFrame)toolWin.Frame;

			ErrorHandler.ThrowOnFailure(windowFrame.Show());
		}

		#endregion

		protected override void Initialize()
		{
			base.Initialize();
			IServiceContainer serviceContainer = (IServiceContainer)this.GetService(typeof(IServiceContainer));
			AddinPropertyWindowService addinPropertyWindow =
					new AddinPropertyWindowService(this);

			// Registered with promotion set to true so the service is visible through the shell's
			// global service provider, not only through this package.
			serviceContainer.AddService(
			typeof(Services.IAddinPropertyWindowService),
				 addinPropertyWindow, true);
			// MyPackage is assigned only after the property window service is registered, so code
			// reaching it through MyPackage finds that service already available; the export
			// service is registered just after.
			MyPackage = this;

			serviceContainer.AddService(
				typeof(IExportWindowService),
				new ExportWindowService(this),
				true);
		}

		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Closes any frames still held in m_ToolWindows before the base package is
				// disposed; the flag value is passed to CloseFrame as it stands.
				foreach (IVsWindowFrame frame in m_ToolWindows.Values)
				{
					if (frame != null)
						frame.CloseFrame(66048u);
				}
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
