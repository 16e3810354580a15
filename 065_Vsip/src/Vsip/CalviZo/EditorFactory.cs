/*
 * Creates the .dktp editor for the shell. It checks the creation flags and refuses to share
 * existing document data, then builds one EditorPane and hands it out as both the document view
 * and the document data.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Vsip.CalviZo
{
	/// <summary>
	/// Makes the editor of add-in definitions (.dktp): an EditorPane, both view and data.
	/// </summary>
	[Guid("78f0992b-b593-4394-bd45-acbf80180c16")]
	public class EditorFactory : IVsEditorFactory
	{
		private CalviZo package;

		public EditorFactory(CalviZo package)
		{
			this.package = package;
		}

		public int SetSite(IOleServiceProvider psp)
		{
			return VSConstants.S_OK;
		}

		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			// Only the primary logical view is supported, with no physical view name. Any other
			// view gets E_NOTIMPL.
			return VSConstants.LOGVIEWID_Primary == rguidLogicalView ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting,
			out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			// All out parameters are assigned first because C# requires this on every return path,
			// including the early error returns below.
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pbstrEditorCaption = null;
			pguidCmdUI = GuidList.guidEditorFactory;
			pgrfCDW = 0;
			// The request must carry at least one of the open-file or silent flags, or it is
			// rejected as an invalid argument.
			if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
				return VSConstants.E_INVALIDARG;
			// Document data already open in another editor cannot be reused, because the pane
			// loads its own data.
			if (punkDocDataExisting != IntPtr.Zero)
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			EditorPane pane = new EditorPane(package);
			// The same pane object backs both pointers, so the view and the data always describe
			// one definition.
			ppunkDocView = Marshal.GetIUnknownForObject(pane);
			ppunkDocData = Marshal.GetIUnknownForObject(pane);
			pbstrEditorCaption = "";
			return VSConstants.S_OK;
		}
	}
}
