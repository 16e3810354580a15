using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using Microsoft.Win32;
using Interop.Vallevan;
using Vallevan.Layouts;
using Jalnora.Common.Helpers;
using Jalnora.Common.Xml;
using Vallevan.AbstractRepresentation;
using System.Diagnostics;

namespace Vallevan.Editors.Layout
{
	/// <summary>
	/// Implementation of the IVsEditorFactory interface.  This interface is used by the editor factory to 
	/// create our editor instance.  VS will free the editor instance by calling close on the 
	/// IVsEditorFactory interface.  In Combination with Core Editor project system support
	/// the VSCore Editor package will handle all file extensions and GUID for physical 
	/// and logical views.
	/// 
	/// Set the following key in the ???.pkgdef file for this editor to take effect
	///		"NotifyDedicatedEditor"=dword:00000001
	///		
	/// This key indicates that this editor can be the dedicated editor for all associated
	/// extensions (Shell doesn't turn on the RDE and warn if they enter a new RDE for 
	/// this extension)
	/// </summary>
	[Guid("1233de5f-834c-442c-8880-63fcf31e18ac")]
	public class EditorFactory : IVsEditorFactory
	{
		private LayoutEditor myPackage;

		// This member stores a reference to the OLE service 
		// provider so code later on can use the OLE service
		// provider to get at Visual Studio resources.
		private ServiceProvider vsServiceProvider = null;

		/// <summary>
		/// Constructor for the EditorFactory
		/// </summary>
		public EditorFactory(LayoutEditor PackageEditor)
		{
			// Constructor trace; the package is kept for every editor pane this factory creates.
			System.Diagnostics.Trace.WriteLine(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString()));
			this.myPackage = PackageEditor;
		}

		#region IVsEditorFactory Members
		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
			// Wraps the OLE provider so GetService can resolve managed service types; GetService
			// before SetSite throws.
			this.vsServiceProvider = new ServiceProvider(psp);

			return VSConstants.S_OK;
		}

		public object GetService(System.Type serviceType)
		{
			return this.vsServiceProvider.GetService(serviceType);
		}

		/// <summary>
		/// Return a physical view for a logical view.  
		/// </summary>
		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			// Out parameters must be set before any return, including the E_NOTIMPL path.
			pbstrPhysicalView = null; // initialize out parameter

			// we support only a single physical view
			if (VSConstants.LOGVIEWID_Primary == rguidLogicalView)
				return VSConstants.S_OK;        // primary view uses NULL as pbstrPhysicalView
			else
				return VSConstants.E_NOTIMPL;   // you must return E_NOTIMPL for any unrecognized rguidLogicalView values
		}

		/// <summary>
		/// Called by environment to close any remaining references to the factory
		/// Required for VS2010!
		/// </summary>
		public int Close()
		{
			// Holds no resources, so there is nothing to release on close.
			return VSConstants.S_OK;
		}
		#endregion
		
		#region Medición de tiempos
		/// <summary>
		/// Empty timing hooks; calls around editor creation cost nothing.
		/// </summary>
		public static void WatchStart(string s)
		{

		}
		public static void WatchEnd()
		{

		}
		#endregion
		
		// This method is called by the Environment (inside IVsEditorFactory::CreateEditorInstance)to 
		// create the actual editor instance.  This function must first call the IVsUIShellOpenDocument::  
		// OpenStandardEditor or OpenSpecificEditor to give the editor the opportunity to set the Doc 
		// Data, Doc View or to override window caption, or command target.
		public int CreateEditorInstance(
							uint grfCreateDoc,
							string pszMkDocument,       // path to the file to be opened.
							string pszPhysicalView,     // name of physical view (always NULL for non-OpenWith opens)
							IVsHierarchy pvHier,        // pHierarchy of the file to be opened.
							uint itemid,                // itemid of the file to be opened.
							IntPtr punkDocDataExisting, // pUnknown to an EXISTING docdata instance -- if we're calling CreateDocumentWindow as a redirect from ourselves, this will not be NULL
							out IntPtr ppunkDocView,    // Receives a pUnknown (AddRef-ed) of the DocView
							out IntPtr ppunkDocData,    // Receives a pUnknown (AddRef-ed) of the DocData
							out string pbstrEditorCaption,// Receives the caption of the editor (derived from the file name)
							out Guid pguidCmdUI,        // Receives a command UI GUID (not used by most editors, required parameter)
							out int pgrfCDW)            // Receives flags that describe options settings
		{
			WatchStart("CreateEditorInstance");
			
			//Comenzando a cargar el editor...
			// Initialize to null
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pguidCmdUI = GuidList.guidEditorFactory;
			pgrfCDW = 0;
			pbstrEditorCaption = null;

			//Validate in parameters
			if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
				return VSConstants.E_INVALIDARG;

			// This editor doesn't support editing of existing DocData objects.
			// If we were doing this as a redirect from ourselves we'd pass an existing docdata object.
			if (punkDocDataExisting != IntPtr.Zero)
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;

			// Null when the hierarchy does not implement IXmlBCAccessor; the pane receives it
			// unchanged.
			IXmlBCAccessor xHierarchy = pvHier as IXmlBCAccessor;

			//Create the editor
			EditorPane editorPane = new EditorPane(this.myPackage, xHierarchy);
			// The same pane serves as both view and data, so both pointers refer to one object and
			// each carries its own reference for the shell.
			ppunkDocView = Marshal.GetIUnknownForObject(editorPane);
			ppunkDocData = Marshal.GetIUnknownForObject(editorPane);
			// Empty caption, so the shell keeps its default document caption.
			pbstrEditorCaption = "";

			WatchEnd();
			return VSConstants.S_OK;
		}
	}
}
