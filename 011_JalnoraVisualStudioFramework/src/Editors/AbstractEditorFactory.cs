/*
 * Lets the development environment open documents in a WinForms control of type T. Once SetSite
 * has been called, CreateEditorInstance builds one EditorWindowPane per document and returns it as
 * both the view and the document data. The pane creates the control, gives it a back reference
 * through SetParent, and passes load, reload, dirty checks and saves to it. The pane keeps the
 * file name, which is updated on load, rename and untitled paths.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Jalnora.VisualStudio.Framework.Editors
{
	/// <summary>
	/// Editor factory whose documents are edited by a control of type T, hosted in an
	/// EditorWindowPane; the factory's class GUID is the editor's.
	/// </summary>
	public abstract class AbstractEditorFactory<T> : IVsEditorFactory where T : Control, IEditorInitializable, new()
	{
		private Package package;
		/// <summary>
		/// Null until SetSite runs, so GetService needs SetSite to have been called first.
		/// </summary>
		private ServiceProvider serviceProvider;

		protected AbstractEditorFactory(Package package)
		{
			this.package = package;
		}

		public int SetSite(IOleServiceProvider psp)
		{
			serviceProvider = new ServiceProvider(psp);
			return VSConstants.S_OK;
		}

		public object GetService(Type serviceType)
		{
			return serviceProvider.GetService(serviceType);
		}

		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			// Only the primary logical view is supported; any other gives E_NOTIMPL with no
			// physical view.
			return VSConstants.LOGVIEWID_Primary == rguidLogicalView ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting,
			out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pbstrEditorCaption = null;
			// The command UI GUID is the GUID of the concrete factory type, the same value given
			// to the pane as its editor type.
			pguidCmdUI = GetType().GUID;
			pgrfCDW = 0;
			// At least one of the open-file or silent flags must be set.
			if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
				return VSConstants.E_INVALIDARG;
			// The pane holds its own document data, so it cannot edit one opened by another editor.
			if (punkDocDataExisting != IntPtr.Zero)
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			EditorWindowPane<T> pane = new EditorWindowPane<T>(package, GetType().GUID);
			// The same pane is returned as both view and data.
			ppunkDocView = Marshal.GetIUnknownForObject(pane);
			ppunkDocData = Marshal.GetIUnknownForObject(pane);
			// An empty caption adds nothing to the window title.
			pbstrEditorCaption = "";
			return VSConstants.S_OK;
		}
	}

	/// <summary>
	/// The document window of an editor control: it is both the view and the document data,
	/// loading and saving through the control.
	/// </summary>
	public class EditorWindowPane<T> : WindowPane, IVsEditor, IVsPersistDocData where T : Control, IEditorInitializable, new()
	{
		private T editor;
		private Guid editorType;
		private string fileName;

		public EditorWindowPane(Package package, Guid editorType) : base(package)
		{
			this.editorType = editorType;
			editor = new T();
			// The control gets a reference to its pane, through which it can call
			// OnSelectionChange.
			editor.SetParent(this);
		}

		public T Editor
		{
			get { return editor; }
		}

		public override IWin32Window Window
		{
			get { return editor; }
		}

		/// <summary>
		/// Publishes the selection to the selection-tracking service for the Properties window; it
		/// does nothing when that service is unavailable.
		/// </summary>
		public void OnSelectionChange(ICollection selectableObjects, ICollection selectedObjects)
		{
			ITrackSelection track = GetService(typeof(STrackSelection)) as ITrackSelection;
			if (track == null)
				return;
			SelectionContainer container = new SelectionContainer();
			container.SelectableObjects = selectableObjects;
			container.SelectedObjects = selectedObjects;
			track.OnSelectChange(container);
		}

		int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
		{
			pClassID = editorType;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
		{
			pfDirty = editor.IsDirty ? 1 : 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
		{
			// Stored so that a later save writes to this path.
			fileName = pszDocDataPath;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.LoadDocData(string pszMkDocument)
		{
			fileName = pszMkDocument;
			editor.Initialize(fileName);
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			// Writes to the current file name whatever dwSave requests, reports that same name
			// back and never cancels.
			editor.Save(fileName);
			pbstrMkDocumentNew = fileName;
			pfSaveCanceled = 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.Close()
		{
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			fileName = pszMkDocumentNew;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
		{
			// Always reloadable; a reload re-initializes the control from the stored file name.
			pfReloadable = 1;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.ReloadDocData(uint grfFlags)
		{
			editor.Initialize(fileName);
			return VSConstants.S_OK;
		}
	}
}
