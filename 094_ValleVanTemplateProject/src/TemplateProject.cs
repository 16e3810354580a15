using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Dklc = Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using EnvDTE;
using ValleVan.TemplateProject.ToolWindows;
using SelectionContainer = Microsoft.VisualStudio.Shell.SelectionContainer;

namespace ValleVan.TemplateProject
{
	[DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
	[InstalledProductRegistration(true,"#100","#102","1.0",IconResourceID=400)]
	[ProvideLoadKey("Standard","1.0","TemplateProject","JalnoRa",1)]
	// register custom editor for DKT files
	[ProvideEditorExtension(typeof(ValleVan.TemplateProject.EditorFactory), ".dkt", 32, ProjectGuid = "{A2FE74E1-B743-11d0-AE1A-00A0C90FFFC3}", NameResourceID = 100)]	
	//this attribute tells VS where to look for the menu resources and whether they are satellite dll-embedded or purely resource dll
	[ProvideMenuResource(1000, 1)]
	[ProvideToolWindow(typeof(FormulaWindow))]
	// this attribute tells vs which language service to create when a UI-editor is requested and also which expansion manager to be used.
	[ProvideLanguageCodeExpansionAttribute(typeof(ValleVan.TemplateProject.Editors.TemplateLanguageService), "DKT", 32, "dkt", @"%InstallRoot%\dkt\SnippetsIndex.xml", SearchPaths=@"%InstallRoot%\dkt\%LCID%\Snippets\;%MyDocs%\Code Snippets\dkt\My Dkt Snippets\", ForceCreateDirs=@"%MyDocs%\Code Snippets\dkt\My dkt Snippets\", ShowRoots=false)]

	// These are the GUIDS used by the package and IDE to connect this package to the IDE.
	[Guid("8731d559-6762-4e0D-adf0-a36D8d7e827e")]
	public class TemplateProject:Package, Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget
	{
		#region Internals
		/// <summary>
		/// Bitmap resource id
		/// </summary>
		private const int bitmapResourceID = 300;

		private EditorFactory editorFactory;

		private IVsWindowFrame windowFrame;
		private static Guid m_OutputPaneGuid = new Guid("{30987AAA-8930-407b-A096-E1D8B0B45769}");
		private static IVsOutputWindowPane m_OutputWindowPane = null;
		/// <summary>
		/// FormulaWindow sets this on each selection change. QueryStatus enables the show-window
		/// command only while it is true.
		/// </summary>
		public static bool FormulaVisible = false;

		/// <summary>
		/// Default DKT Output Window Pane
		/// </summary>
		public static IVsOutputWindowPane DefaultOutputWindowPane
		{
			get
			{
				// Created on first access and cached in a static, so every caller writes to the
				// same pane.
				if (m_OutputWindowPane == null)
				{
					IVsOutputWindow outputWindow = (IVsOutputWindow)Package.GetUIService(typeof(SVsOutputWindow));
					outputWindow.CreatePane(ref m_OutputPaneGuid, "ValleVan Template Output", 1, 1);
					outputWindow.GetPane(ref m_OutputPaneGuid, out m_OutputWindowPane);
				}
				return m_OutputWindowPane;
			}
		}
		#endregion

		#region Publics
		private SelectionContainer selectionContainer = new SelectionContainer(true, false);

		/// <summary>
		/// Static so that FormulaWindow can reach services. It is set in both the constructor and
		/// Initialize, and FormulaWindow's Load checks it for null.
		/// </summary>
		public static TemplateProject Package;

		public TemplateProject()
		{
			Trace.WriteLine(string.Format("Entering constructor for: {0}", this.ToString()));
			Package = this;
		}

		#endregion Publics

		#region Overriden Package Implementation

		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that reads the registry or actually instantiates items.
		/// </summary>
		protected override void Initialize()
		{		
			// Grab a reference to the template-project package
			Package = this;

			//Editor Factory Registration.
			this.editorFactory = new EditorFactory(this);
			this.RegisterEditorFactory(this.editorFactory);

			//THIS INIT MUST GO AFTER THE REGISTER EDITOR FACTORY CALL.
			base.Initialize();	
		}

		public void ShowToolWindow()
		{
			// The tool is created once; later calls only show the existing frame.
			if (m_Tool == null)
			{
				//create the tool
				Guid persistenceSlot = GuidList.guidToolWindowPersistance;
				this.CreateTool(ref persistenceSlot);

				if (m_Tool == null)
				{
					throw new Exception("Failed to create tool");
				}
			}

			windowFrame.Show();
		}

		public int CreateTool(ref Guid guidPersistenceSlot)
		{
			// Any other slot throws NotSupportedException. Each successful call replaces m_Tool
			// and windowFrame.
			if (guidPersistenceSlot == GuidList.guidToolWindowPersistance)
			{
				m_Tool = new FormulaWindow();
				int[] pos = new int[1];
				Guid guidNil = Guid.Empty;

				// Create the  ToolWindow
				IVsUIShell shell = (IVsUIShell)GetService(typeof(SVsUIShell));
				shell.CreateToolWindow(0x00080000u,
					0, // cw for window, cf for child frame (used in Merging)
					m_Tool,
					ref guidNil,
					ref guidPersistenceSlot, // In the VSCT file we registered it so, we use this GUID.
					ref guidNil,
					null,
					"Vallevan Formula Window",
					pos,
					out windowFrame);
				// The window gets its frame only after CreateToolWindow has returned it.
				m_Tool.Frame = windowFrame;
				// Set the bitmap for the tool (either on-mouse-hover or pinned to the sidebar).
				windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_BitmapResource, bitmapResourceID);

				// Set the bitmap index (the index in the bitmap list declared in the resource.rc file).

				windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_BitmapIndex, 3);

				//here we set the requested editor so that the border F1 is not ugly.
				Guid clsid = VSConstants.GUID_TextEditorFactory;
				windowFrame.SetGuidProperty(-4011, ref clsid);

			}
			else
			{
				throw new NotSupportedException();
			}
			return VSConstants.S_OK;
		}

		public void OnSelectionChange()
		{
			ITrackSelection sl= (ITrackSelection)GetService(typeof(ITrackSelection));
			// Pushes selectionContainer to the shell's selection tracking service.
			sl.OnSelectChange(this.selectionContainer);
		}

		public SelectionContainer SelectionContainer
		{
			get{return this.selectionContainer;}
		}

		#endregion Overriden Package Implementation


		public object GetVsService(Type serviceType)
		{
			Guid service = serviceType.GUID;
			Guid riid = VSConstants.IID_IUnknown;
			IntPtr ppvObject = IntPtr.Zero;
			int hr = this.PackageSite.QueryService(ref service, ref riid, out ppvObject);
			// hr < 0 is the same failure test as ErrorHandler.Failed.
			if (hr < 0)
				throw new System.Runtime.InteropServices.COMException(string.Format("Failed to get Service: {0}", serviceType.Name), hr);
			return Marshal.GetObjectForIUnknown(ppvObject);
		}

		public Microsoft.VisualStudio.OLE.Interop.IServiceProvider PackageSite
		{
			get { return (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)); }
		}

		public object GetUIService(Type typ)
		{
			return GetService(typ);
		}

		//--- IOleCommandTarget ---
		public int Exec(ref Guid guidCmdGroup, uint cmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			int hr = VSConstants.S_OK;

			// Only command 0x101 in this set is handled, and it shows the formula window. Other
			// IDs return NOTSUPPORTED, and other groups return UNKNOWNGROUP.
			if (guidCmdGroup == GuidList.guidTemplateProjectCmdSet)
			{
				switch (cmdID)
				{
					case 0x101:
						ShowToolWindow();
						
						break;
					default:
						hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
						break;
				}

			}
			else
				hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;

			return hr;
		}

	

		public int QueryStatus(ref Guid guidCmdGroup, uint cmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, IntPtr pCmdText)
		{
			if (prgCmds == null)
				throw new ArgumentNullException("QueryStatus");
			Microsoft.VisualStudio.OLE.Interop.OLECMDF cmdf = 0;
			int hr = VSConstants.S_OK;

			if (guidCmdGroup == GuidList.guidTemplateProjectCmdSet)
			{

				// Only prgCmds[0] is read and written, even when cmds is greater than 1.
				switch (prgCmds[0].cmdID)
				{

					case 0x101:
					
						if (FormulaVisible)
						{
							cmdf |= Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED | Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED;
						}
						break;
					default:
						hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
						break;
				}

			}
			else
				hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;

			// Written on every path; it stays 0, neither supported nor enabled, unless the formula
			// command is visible.
			prgCmds[0].cmdf = (uint)cmdf;
			return hr;
		}


		public FormulaWindow m_Tool;
	}
}
