// Stand-in for Visual Studio (devenv.exe): the shell that sites packages and serves them (service
// provider, UI shell with its tool and document window frames, editor registry, local registry,
// selection, Properties window, output window, file changes, solution), over the automation root
// Dte; only the members this project calls do work, the others throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VisualStudio.StandIn
{
	public class StandInShell : Dte, IServiceProvider, IProfferService, IVsRegisterEditors, ILocalRegistry, IVsUIShell, IVsUIShellOpenDocument,
		IVsMonitorSelection, ITrackSelection, IVsOutputWindow, IVsFileChangeEx, IVsSolution
	{
		private const int E_NOINTERFACE = unchecked((int)0x80004002);
		private const int E_FAIL = unchecked((int)0x80004005);
		private const uint CEF_OPENFILE = 2;
		private const uint VSITEMID_NIL = 0xFFFFFFFF;
		private const uint SEID_WindowFrame = 1;

		private Dictionary<Guid, object> services = new Dictionary<Guid, object>();
		private Dictionary<Guid, IServiceProvider> proffered = new Dictionary<Guid, IServiceProvider>();
		private Dictionary<Guid, IVsEditorFactory> editors = new Dictionary<Guid, IVsEditorFactory>();
		private Dictionary<string, Guid> extensions = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
		private Dictionary<uint, IVsSelectionEvents> selectionSinks = new Dictionary<uint, IVsSelectionEvents>();
		private Dictionary<Guid, OutputPane> panes = new Dictionary<Guid, OutputPane>();
		private Dictionary<uint, IVsFileChangeEvents> fileSinks = new Dictionary<uint, IVsFileChangeEvents>();
		private Dictionary<string, ProjectHierarchy> hierarchies = new Dictionary<string, ProjectHierarchy>();
		private List<WindowFrame> frames = new List<WindowFrame>();
		private TextManager textManager;
		private uint cookies;
		private IVsHierarchy selectedHierarchy;
		private uint selectedItem = VSITEMID_NIL;
		private ISelectionContainer selectedContainer;
		private ISelectionContainer propertiesContainer;
		private WindowFrame activeFrame;

		public StandInShell(string solutionFile) : base(solutionFile)
		{
			InstallRoot = Path.GetDirectoryName(typeof(StandInShell).Assembly.Location);
			textManager = new TextManager(this);
			foreach (Type service in new Type[] { typeof(SVsUIShell), typeof(SVsUIShellOpenDocument), typeof(SVsRegisterEditors), typeof(SLocalRegistry),
				typeof(SVsShellMonitorSelection), typeof(IVsMonitorSelection), typeof(STrackSelection), typeof(SVsOutputWindow), typeof(SVsFileChangeEx),
				typeof(SProfferService), typeof(SVsSolution), typeof(EnvDTE.DTE), typeof(EnvDTE._DTE), typeof(EnvDTE.DTE).Assembly.GetType("EnvDTE.SDTE") })
			{
				if (service != null)
					services[service.GUID] = this;
			}
			services[typeof(SVsTextManager).GUID] = textManager;
		}

		public TextManager TextManager
		{
			get { return textManager; }
		}

		/// <summary>
		/// The folder the shell is installed in; at first that of this assembly.
		/// </summary>
		public string InstallRoot { get; set; }

		/// <summary>
		/// The frames opened so far, documents and tool windows.
		/// </summary>
		public IList<WindowFrame> Frames
		{
			get { return frames; }
		}

		/// <summary>
		/// What the Properties window shows: the selected objects of the last selection pushed.
		/// </summary>
		public object[] PropertiesWindowObjects
		{
			get
			{
				if (propertiesContainer == null)
					return new object[0];
				uint count;
				propertiesContainer.CountObjects(2, out count);
				object[] objects = new object[count];
				propertiesContainer.GetObjects(2, count, objects);
				return objects;
			}
		}

		/// <summary>
		/// Sites the package, and registers the file extensions its editor factories declare and
		/// the code snippets of its languages.
		/// </summary>
		public void LoadPackage(IVsPackage package)
		{
			foreach (object attribute in package.GetType().GetCustomAttributes(true))
			{
				if (attribute.GetType().Name == "ProvideEditorExtensionAttribute")
				{
					Type factory = (Type)attribute.GetType().GetProperty("FactoryType").GetValue(attribute, null);
					string extension = (string)attribute.GetType().GetProperty("Extension").GetValue(attribute, null);
					extensions[extension] = factory.GUID;
				}
				if (attribute is Microsoft.VisualStudio.Shell.ProvideLanguageCodeExpansionAttribute)
					textManager.Expansions.Register((Microsoft.VisualStudio.Shell.ProvideLanguageCodeExpansionAttribute)attribute);
			}
			Marshal.ThrowExceptionForHR(package.SetSite(this));
		}

		/// <summary>
		/// Selects an item of a hierarchy, as the solution explorer does, and tells the listeners.
		/// </summary>
		public void Select(IVsHierarchy hierarchy, uint itemId, ISelectionContainer container)
		{
			IVsHierarchy oldHierarchy = selectedHierarchy;
			uint oldItem = selectedItem;
			ISelectionContainer oldContainer = selectedContainer;
			selectedHierarchy = hierarchy;
			selectedItem = itemId;
			selectedContainer = container;
			foreach (IVsSelectionEvents sink in new List<IVsSelectionEvents>(selectionSinks.Values))
				sink.OnSelectionChanged(oldHierarchy, oldItem, null, oldContainer, hierarchy, itemId, null, container);
		}

		internal void OnFrameShown(WindowFrame frame)
		{
			WindowFrame old = activeFrame;
			activeFrame = frame;
			// A code window shown is the automation model's active window; its selection is the caret.
			if (frame.DocView is CodeWindow)
				activeWindow = new StandInWindow(this, EnvDTE.Constants.vsDocumentKindText, frame.Caption, null) { selection = new StandInTextSelection(((CodeWindow)frame.DocView).View) };
			foreach (IVsSelectionEvents sink in new List<IVsSelectionEvents>(selectionSinks.Values))
				sink.OnElementValueChanged(SEID_WindowFrame, old, frame);
		}

		/// <summary>
		/// Opens a document with the editor of that GUID.
		/// </summary>
		public WindowFrame OpenDocument(string moniker, Guid editor, IVsHierarchy hierarchy, uint itemId)
		{
			IVsEditorFactory factory;
			if (!editors.TryGetValue(editor, out factory))
				throw new ArgumentException("No editor " + editor);
			IntPtr view, data;
			string caption;
			Guid commandUI;
			int flags;
			Marshal.ThrowExceptionForHR(factory.CreateEditorInstance(CEF_OPENFILE, moniker, null, hierarchy, itemId, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags));
			object docView = Marshal.GetObjectForIUnknown(view);
			object docData = Marshal.GetObjectForIUnknown(data);
			Marshal.Release(view);
			Marshal.Release(data);
			IVsPersistDocData persist = docData as IVsPersistDocData;
			if (persist != null && File.Exists(moniker))
				Marshal.ThrowExceptionForHR(persist.LoadDocData(moniker));
			IVsWindowPane pane = docView as IVsWindowPane;
			if (pane != null)
				pane.SetSite(this);
			WindowFrame frame = new WindowFrame(this, docView, Path.GetFileName(moniker) + (caption ?? ""));
			frame.DocData = docData;
			frame.Moniker = moniker;
			frame.EditorType = editor;
			frames.Add(frame);
			return frame;
		}

		/// <summary>
		/// Opens a file in a plain text editor.
		/// </summary>
		private WindowFrame OpenText(string moniker)
		{
			TextBuffer buffer = new TextBuffer();
			((IVsPersistDocData)buffer).LoadDocData(moniker);
			CodeWindow window = new CodeWindow();
			((IVsCodeWindow)window).SetBuffer(buffer);
			((IVsWindowPane)window).SetSite(this);
			WindowFrame frame = new WindowFrame(this, window, Path.GetFileName(moniker));
			frame.DocData = buffer;
			frame.Moniker = moniker;
			frame.EditorType = Microsoft.VisualStudio.VSConstants.GUID_TextEditorFactory;
			frames.Add(frame);
			return frame;
		}

		public WindowFrame FindDocument(string moniker)
		{
			foreach (WindowFrame frame in frames)
			{
				if (frame.Moniker != null && string.Compare(Path.GetFullPath(frame.Moniker), Path.GetFullPath(moniker), true) == 0)
					return frame;
			}
			return null;
		}

		/// <summary>
		/// Saves a document, as File.Save does.
		/// </summary>
		public void Save(WindowFrame frame)
		{
			string newName;
			int canceled;
			Marshal.ThrowExceptionForHR(((IVsPersistDocData)frame.DocData).SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out newName, out canceled));
		}

		int IServiceProvider.QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
		{
			object service;
			if (services.TryGetValue(guidService, out service))
			{
				// The object registered for the GUID comes back as its IUnknown pointer, whatever
				// interface riid names and with S_OK. Visual Studio's shell hands back the
				// interface riid asks for, or an error when the service lacks it.
				ppvObject = Marshal.GetIUnknownForObject(service);
				return 0;
			}
			IServiceProvider provider;
			if (proffered.TryGetValue(guidService, out provider))
				return provider.QueryService(ref guidService, ref riid, out ppvObject);
			ppvObject = IntPtr.Zero;
			return E_NOINTERFACE;
		}

		int IProfferService.ProfferService(ref Guid rguidService, IServiceProvider psp, out uint pdwCookie)
		{
			proffered[rguidService] = psp;
			pdwCookie = ++cookies;
			return 0;
		}

		int IProfferService.RevokeService(uint dwCookie) { throw new NotImplementedException(); }

		int IVsRegisterEditors.RegisterEditor(ref Guid rguidEditor, IVsEditorFactory pVsPF, out uint pdwCookie)
		{
			editors[rguidEditor] = pVsPF;
			pVsPF.SetSite(this);
			pdwCookie = ++cookies;
			return 0;
		}

		int IVsRegisterEditors.UnregisterEditor(uint dwCookie) { throw new NotImplementedException(); }

		/// <summary>
		/// Makes the core editor's text buffers and code windows.
		/// </summary>
		int ILocalRegistry.CreateInstance(Guid clsid, object punkOuter, ref Guid riid, uint dwFlags, out IntPtr ppvObj)
		{
			object instance = null;
			// Only the core editor's text buffer and code window classes can be made here, and
			// riid and punkOuter are ignored, so the result is always an IUnknown pointer. Visual
			// Studio's local registry creates any registered class and returns the interface asked
			// for.
			if (clsid == typeof(VsTextBufferClass).GUID)
				instance = new TextBuffer();
			else if (clsid == typeof(VsCodeWindowClass).GUID)
				instance = new CodeWindow();
			ppvObj = instance == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(instance);
			return instance == null ? E_NOINTERFACE : 0;
		}

		/// <summary>
		/// A tool window: the pane is sited and shown in its own frame.
		/// </summary>
		int IVsUIShell.CreateToolWindow(uint grfCTW, uint dwToolWindowId, object punkTool, ref Guid rclsidTool, ref Guid rguidPersistenceSlot, ref Guid rguidAutoActivate, IServiceProvider psp, string pszCaption, int[] pfDefaultPosition, out IVsWindowFrame ppWindowFrame)
		{
			// The pane must arrive in punkTool, so a null punkTool throws here. Visual Studio can
			// instead create the pane from rclsidTool. The flags, tool window id and persistence
			// slot are ignored, so each call makes a new frame.
			IVsWindowPane pane = (IVsWindowPane)punkTool;
			pane.SetSite(this);
			WindowFrame frame = new WindowFrame(this, pane, pszCaption);
			frames.Add(frame);
			ppWindowFrame = frame;
			return 0;
		}

		/// <summary>
		/// Opens a document with the editor its extension is registered for, or as plain text.
		/// </summary>
		int IVsUIShellOpenDocument.OpenDocumentViaProject(string pszMkDocument, ref Guid rguidLogicalView, out IServiceProvider ppSP, out IVsUIHierarchy ppHier, out uint pitemid, out IVsWindowFrame ppWindowFrame)
		{
			ppSP = this;
			// No project is searched for the file, so the hierarchy always comes back null and the
			// item id VSITEMID_NIL, and the logical view is ignored. Visual Studio returns the
			// project and item that own the document.
			ppHier = null;
			pitemid = VSITEMID_NIL;
			Guid editor;
			WindowFrame frame = FindDocument(pszMkDocument);
			if (frame == null)
				frame = extensions.TryGetValue(Path.GetExtension(pszMkDocument), out editor) ? OpenDocument(pszMkDocument, editor, null, VSITEMID_NIL) : OpenText(pszMkDocument);
			else if (frame.DocData is TextBuffer)
				((IVsPersistDocData)frame.DocData).ReloadDocData(0);
			ppWindowFrame = frame;
			return 0;
		}

		int IVsUIShellOpenDocument.OpenSpecificEditor(uint grfOpenSpecific, string pszMkDocument, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, string pszOwnerCaption, IVsUIHierarchy pHier, uint itemid, IntPtr punkDocDataExisting, IServiceProvider pSPHierContext, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }

		int IVsMonitorSelection.AdviseSelectionEvents(IVsSelectionEvents pSink, out uint pdwCookie)
		{
			pdwCookie = ++cookies;
			selectionSinks[pdwCookie] = pSink;
			return 0;
		}

		int IVsMonitorSelection.UnadviseSelectionEvents(uint dwCookie)
		{
			selectionSinks.Remove(dwCookie);
			return 0;
		}

		int IVsMonitorSelection.GetCurrentSelection(out IntPtr ppHier, out uint pitemid, out IVsMultiItemSelect ppMIS, out IntPtr ppSC)
		{
			ppHier = selectedHierarchy == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(selectedHierarchy);
			ppSC = selectedContainer == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(selectedContainer);
			pitemid = selectedItem;
			ppMIS = null;
			return 0;
		}

		int IVsMonitorSelection.GetCurrentElementValue(uint elementid, out object pvarValue) { throw new NotImplementedException(); }

		int ITrackSelection.OnSelectChange(ISelectionContainer pSC)
		{
			propertiesContainer = pSC;
			return 0;
		}

		int IVsOutputWindow.CreatePane(ref Guid rguidPane, string pszPaneName, int fInitVisible, int fClearWithSolution)
		{
			// fInitVisible and fClearWithSolution are ignored. A second call with a GUID already
			// used keeps the first pane and its name.
			if (!panes.ContainsKey(rguidPane))
			{
				EnvDTE.OutputWindow output = (EnvDTE.OutputWindow)((EnvDTE.DTE)this).Windows.Item(EnvDTE.Constants.vsWindowKindOutput).Object;
				panes[rguidPane] = new OutputPane(output.OutputWindowPanes.Add(pszPaneName));
			}
			return 0;
		}

		int IVsOutputWindow.GetPane(ref Guid rguidPane, out IVsOutputWindowPane ppPane)
		{
			OutputPane pane;
			panes.TryGetValue(rguidPane, out pane);
			ppPane = pane;
			return pane == null ? E_FAIL : 0;
		}

		int IVsOutputWindow.DeletePane(ref Guid rguidPane) { throw new NotImplementedException(); }

		int IVsFileChangeEx.AdviseFileChange(string pszMkDocument, uint grfFilter, IVsFileChangeEvents pFCE, out uint pvsCookie)
		{
			// The file name and filter are not used and no watch is set up. The sink is only
			// stored, so its file change events are never raised, unlike in Visual Studio, which
			// calls it when the file changes on disk.
			pvsCookie = ++cookies;
			fileSinks[pvsCookie] = pFCE;
			return 0;
		}

		int IVsFileChangeEx.UnadviseFileChange(uint VSCOOKIE)
		{
			fileSinks.Remove(VSCOOKIE);
			return 0;
		}

		/// <summary>
		/// The hierarchy of a project of the solution.
		/// </summary>
		public ProjectHierarchy HierarchyOf(EnvDTE.Project project)
		{
			ProjectHierarchy hierarchy;
			if (!hierarchies.TryGetValue(project.UniqueName, out hierarchy))
				hierarchies[project.UniqueName] = hierarchy = new ProjectHierarchy(project);
			return hierarchy;
		}

		int IVsSolution.GetProjectOfUniqueName(string pszUniqueName, out IVsHierarchy ppHierarchy)
		{
			ppHierarchy = null;
			foreach (EnvDTE.Project project in ((EnvDTE.DTE)this).Solution.Projects)
			{
				if (project.UniqueName == pszUniqueName)
					ppHierarchy = HierarchyOf(project);
			}
			return ppHierarchy == null ? E_FAIL : 0;
		}
		int IVsUIShell.GetToolWindowEnum(out IEnumWindowFrames ppenum) { throw new NotImplementedException(); }
		int IVsUIShell.GetDocumentWindowEnum(out IEnumWindowFrames ppenum) { throw new NotImplementedException(); }
		int IVsUIShell.FindToolWindow(uint grfFTW, ref Guid rguidPersistenceSlot, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShell.CreateDocumentWindow(uint grfCDW, string pszMkDocument, IVsUIHierarchy pUIH, uint itemid, IntPtr punkDocView, IntPtr punkDocData, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidCmdUI, global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, string pszOwnerCaption, string pszEditorCaption, int[] pfDefaultPosition, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShell.SetErrorInfo(int hr, string pszDescription, uint dwReserved, string pszHelpKeyword, string pszSource) { throw new NotImplementedException(); }
		int IVsUIShell.ReportErrorInfo(int hr) { throw new NotImplementedException(); }
		int IVsUIShell.GetDialogOwnerHwnd(out IntPtr phwnd) { throw new NotImplementedException(); }
		int IVsUIShell.EnableModeless(int fEnable) { throw new NotImplementedException(); }
		int IVsUIShell.SaveDocDataToFile(VSSAVEFLAGS grfSave, object pPersistFile, string pszUntitledPath, out string pbstrDocumentNew, out int pfCanceled) { throw new NotImplementedException(); }
		int IVsUIShell.SetupToolbar(IntPtr hwnd, IVsToolWindowToolbar ptwt, out IVsToolWindowToolbarHost pptwth) { throw new NotImplementedException(); }
		int IVsUIShell.SetForegroundWindow() { throw new NotImplementedException(); }
		int IVsUIShell.TranslateAcceleratorAsACmd(global::Microsoft.VisualStudio.OLE.Interop.MSG[] pMsg) { throw new NotImplementedException(); }
		int IVsUIShell.UpdateCommandUI(int fImmediateUpdate) { throw new NotImplementedException(); }
		int IVsUIShell.UpdateDocDataIsDirtyFeedback(uint docCookie, int fDirty) { throw new NotImplementedException(); }
		int IVsUIShell.RefreshPropertyBrowser(int dispid) { throw new NotImplementedException(); }
		int IVsUIShell.SetWaitCursor() { throw new NotImplementedException(); }
		int IVsUIShell.PostExecCommand(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn) { throw new NotImplementedException(); }
		int IVsUIShell.ShowContextMenu(uint dwCompRole, ref Guid rclsidActive, int nMenuId, POINTS[] pos, global::Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget pCmdTrgtActive) { throw new NotImplementedException(); }
		int IVsUIShell.ShowMessageBox(uint dwCompRole, ref Guid rclsidComp, string pszTitle, string pszText, string pszHelpFile, uint dwHelpContextID, OLEMSGBUTTON msgbtn, OLEMSGDEFBUTTON msgdefbtn, OLEMSGICON msgicon, int fSysAlert, out int pnResult) { throw new NotImplementedException(); }
		int IVsUIShell.SetMRUComboText(ref Guid pguidCmdGroup, uint dwCmdID, string lpszText, int fAddToList) { throw new NotImplementedException(); }
		int IVsUIShell.SetToolbarVisibleInFullScreen(Guid[] pguidCmdGroup, uint dwToolbarId, int fVisibleInFullScreen) { throw new NotImplementedException(); }
		int IVsUIShell.FindToolWindowEx(uint grfFTW, ref Guid rguidPersistenceSlot, uint dwToolWinId, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShell.GetAppName(out string pbstrAppName) { throw new NotImplementedException(); }
		int IVsUIShell.GetVSSysColor(VSSYSCOLOR dwSysColIndex, out uint pdwRGBval) { throw new NotImplementedException(); }
		int IVsUIShell.SetMRUComboTextW(Guid[] pguidCmdGroup, uint dwCmdID, string pwszText, int fAddToList) { throw new NotImplementedException(); }
		int IVsUIShell.PostSetFocusMenuCommand(ref Guid pguidCmdGroup, uint nCmdID) { throw new NotImplementedException(); }
		int IVsUIShell.GetCurrentBFNavigationItem(out IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
		int IVsUIShell.AddNewBFNavigationItem(IVsWindowFrame pWindowFrame, string bstrData, object punk, int fReplaceCurrent) { throw new NotImplementedException(); }
		int IVsUIShell.OnModeChange(DBGMODE dbgmodeNew) { throw new NotImplementedException(); }
		int IVsUIShell.GetErrorInfo(out string pbstrErrText) { throw new NotImplementedException(); }
		int IVsUIShell.GetOpenFileNameViaDlg(VSOPENFILENAMEW[] pOpenFileName) { throw new NotImplementedException(); }
		int IVsUIShell.GetSaveFileNameViaDlg(VSSAVEFILENAMEW[] pSaveFileName) { throw new NotImplementedException(); }
		int IVsUIShell.GetDirectoryViaBrowseDlg(VSBROWSEINFOW[] pBrowse) { throw new NotImplementedException(); }
		int IVsUIShell.CenterDialogOnWindow(IntPtr hwndDialog, IntPtr hwndParent) { throw new NotImplementedException(); }
		int IVsUIShell.GetPreviousBFNavigationItem(out IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
		int IVsUIShell.GetNextBFNavigationItem(out IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
		int IVsUIShell.GetURLViaDlg(string pszDlgTitle, string pszStaticLabel, string pszHelpTopic, out string pbstrURL) { throw new NotImplementedException(); }
		int IVsUIShell.RemoveAdjacentBFNavigationItem(RemoveBFDirection rdDir) { throw new NotImplementedException(); }
		int IVsUIShell.RemoveCurrentNavigationDupes(RemoveBFDirection rdDir) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.IsDocumentOpen(IVsUIHierarchy pHierCaller, uint itemidCaller, string pszMkDocument, ref Guid rguidLogicalView, uint grfIDO, out IVsUIHierarchy ppHierOpen, uint[] pitemidOpen, out IVsWindowFrame ppWindowFrame, out int pfOpen) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.IsDocumentInAProject(string pszMkDocument, out IVsUIHierarchy ppUIH, out uint pitemid, out global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP, out int pDocInProj) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.OpenStandardEditor(uint grfOpenStandard, string pszMkDocument, ref Guid rguidLogicalView, string pszOwnerCaption, IVsUIHierarchy pHier, uint itemid, IntPtr punkDocDataExisting, global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.OpenStandardPreviewer(uint ospOpenDocPreviewer, string pszURL, VSPREVIEWRESOLUTION resolution, uint dwReserved) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.GetStandardEditorFactory(uint dwReserved, ref Guid pguidEditorType, string pszMkDocument, ref Guid rguidLogicalView, out string pbstrPhysicalView, out IVsEditorFactory ppEF) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.MapLogicalView(ref Guid rguidEditorType, ref Guid rguidLogicalView, out string pbstrPhysicalView) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.InitializeEditorInstance(uint grfIEI, IntPtr punkDocView, IntPtr punkDocData, string pszMkDocument, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, string pszOwnerCaption, string pszEditorCaption, IVsUIHierarchy pHier, uint itemid, IntPtr punkDocDataExisting, global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider pSPHierContext, ref Guid rguidCmdUI, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.IsSpecificDocumentViewOpen(IVsUIHierarchy pHierCaller, uint itemidCaller, string pszMkDocument, ref Guid rguidEditorType, string pszPhysicalView, uint grfIDO, out IVsUIHierarchy ppHierOpen, out uint pitemidOpen, out IVsWindowFrame ppWindowFrame, out int pfOpen) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.OpenDocumentViaProjectWithSpecific(string pszMkDocument, uint grfEditorFlags, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, out global::Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP, out IVsUIHierarchy ppHier, out uint pitemid, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.OpenCopyOfStandardEditor(IVsWindowFrame pWindowFrame, ref Guid rguidLogicalView, out IVsWindowFrame ppNewWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.GetFirstDefaultPreviewer(out string pbstrDefBrowserPath, out int pfIsInternalBrowser, out int pfIsSystemBrowser) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.SearchProjectsForRelativePath(uint grfRPS, string pszRelPath, string[] pbstrAbsPath) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.AddStandardPreviewer(string pszExePath, string pszDisplayName, int fUseDDE, string pszDDEService, string pszDDETopicOpenURL, string pszDDEItemOpenURL, string pszDDETopicActivate, string pszDDEItemActivate, uint aspAddPreviewerFlags) { throw new NotImplementedException(); }
		int IVsMonitorSelection.GetCmdUIContextCookie(ref Guid rguidCmdUI, out uint pdwCmdUICookie) { throw new NotImplementedException(); }
		int IVsMonitorSelection.IsCmdUIContextActive(uint dwCmdUICookie, out int pfActive) { throw new NotImplementedException(); }
		int IVsMonitorSelection.SetCmdUIContext(uint dwCmdUICookie, int fActive) { throw new NotImplementedException(); }
		int IVsFileChangeEx.SyncFile(string pszMkDocument) { throw new NotImplementedException(); }
		int IVsFileChangeEx.IgnoreFile(uint VSCOOKIE, string pszMkDocument, int fIgnore) { throw new NotImplementedException(); }
		int IVsFileChangeEx.AdviseDirChange(string pszDir, int fWatchSubDir, IVsFileChangeEvents pFCE, out uint pvsCookie) { throw new NotImplementedException(); }
		int IVsFileChangeEx.UnadviseDirChange(uint VSCOOKIE) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectEnum(uint grfEnumFlags, ref Guid rguidEnumOnlyThisType, out IEnumHierarchies ppenum) { throw new NotImplementedException(); }
		int IVsSolution.CreateProject(ref Guid rguidProjectType, string lpszMoniker, string lpszLocation, string lpszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppProject) { throw new NotImplementedException(); }
		int IVsSolution.GenerateUniqueProjectName(string lpszRoot, out string pbstrProjectName) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectOfGuid(ref Guid rguidProjectID, out IVsHierarchy ppHierarchy) { throw new NotImplementedException(); }
		int IVsSolution.GetGuidOfProject(IVsHierarchy pHierarchy, out Guid pguidProjectID) { throw new NotImplementedException(); }
		int IVsSolution.GetSolutionInfo(out string pbstrSolutionDirectory, out string pbstrSolutionFile, out string pbstrUserOptsFile) { throw new NotImplementedException(); }
		int IVsSolution.AdviseSolutionEvents(IVsSolutionEvents pSink, out uint pdwCookie) { throw new NotImplementedException(); }
		int IVsSolution.UnadviseSolutionEvents(uint dwCookie) { throw new NotImplementedException(); }
		int IVsSolution.SaveSolutionElement(uint grfSaveOpts, IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
		int IVsSolution.CloseSolutionElement(uint grfCloseOpts, IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectOfProjref(string pszProjref, out IVsHierarchy ppHierarchy, out string pbstrUpdatedProjref, VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
		int IVsSolution.GetProjrefOfProject(IVsHierarchy pHierarchy, out string pbstrProjref) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
		int IVsSolution.AddVirtualProject(IVsHierarchy pHierarchy, uint grfAddVPFlags) { throw new NotImplementedException(); }
		int IVsSolution.GetItemOfProjref(string pszProjref, out IVsHierarchy ppHierarchy, out uint pitemid, out string pbstrUpdatedProjref, VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
		int IVsSolution.GetProjrefOfItem(IVsHierarchy pHierarchy, uint itemid, out string pbstrProjref) { throw new NotImplementedException(); }
		int IVsSolution.GetItemInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
		int IVsSolution.GetUniqueNameOfProject(IVsHierarchy pHierarchy, out string pbstrUniqueName) { throw new NotImplementedException(); }
		int IVsSolution.GetProperty(int propid, out object pvar) { throw new NotImplementedException(); }
		int IVsSolution.SetProperty(int propid, object var) { throw new NotImplementedException(); }
		int IVsSolution.OpenSolutionFile(uint grfOpenOpts, string pszFilename) { throw new NotImplementedException(); }
		int IVsSolution.QueryEditSolutionFile(out uint pdwEditResult) { throw new NotImplementedException(); }
		int IVsSolution.CreateSolution(string lpszLocation, string lpszName, uint grfCreateFlags) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectFactory(uint dwReserved, Guid[] pguidProjectType, string pszMkProject, out IVsProjectFactory ppProjectFactory) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectTypeGuid(uint dwReserved, string pszMkProject, out Guid pguidProjectType) { throw new NotImplementedException(); }
		int IVsSolution.OpenSolutionViaDlg(string pszStartDirectory, int fDefaultToAllProjectsFilter) { throw new NotImplementedException(); }
		int IVsSolution.AddVirtualProjectEx(IVsHierarchy pHierarchy, uint grfAddVPFlags, ref Guid rguidProjectID) { throw new NotImplementedException(); }
		int IVsSolution.QueryRenameProject(IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved, out int pfRenameCanContinue) { throw new NotImplementedException(); }
		int IVsSolution.OnAfterRenameProject(IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved) { throw new NotImplementedException(); }
		int IVsSolution.RemoveVirtualProject(IVsHierarchy pHierarchy, uint grfRemoveVPFlags) { throw new NotImplementedException(); }
		int IVsSolution.CreateNewProjectViaDlg(string pszExpand, string pszSelect, uint dwReserved) { throw new NotImplementedException(); }
		int IVsSolution.GetVirtualProjectFlags(IVsHierarchy pHierarchy, out uint pgrfAddVPFlags) { throw new NotImplementedException(); }
		int IVsSolution.GenerateNextDefaultProjectName(string pszBaseName, string pszLocation, out string pbstrProjectName) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectFilesInSolution(uint grfGetOpts, uint cProjects, string[] rgbstrProjectNames, out uint pcProjectsFetched) { throw new NotImplementedException(); }
		int IVsSolution.CanCreateNewProjectAtLocation(int fCreateNewSolution, string pszFullProjectFilePath, out int pfCanCreate) { throw new NotImplementedException(); }
		int ILocalRegistry.GetTypeLibOfClsid(Guid clsid, out global::System.Runtime.InteropServices.ComTypes.ITypeLib pptLib) { throw new NotImplementedException(); }
		int ILocalRegistry.GetClassObjectOfClsid(ref Guid clsid, uint dwFlags, IntPtr lpReserved, ref Guid riid, out IntPtr ppvClassObject) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// A window of the shell: a form that shows the pane (a document view or a tool window).
	/// </summary>
	public class WindowFrame : IVsWindowFrame
	{
		private StandInShell shell;
		private object docView;
		private Form form;
		private Dictionary<int, object> properties = new Dictionary<int, object>();
		private Dictionary<int, Guid> guids = new Dictionary<int, Guid>();

		internal WindowFrame(StandInShell shell, object docView, string caption)
		{
			this.shell = shell;
			this.docView = docView;
			Caption = caption;
		}

		public object DocView { get { return docView; } }
		public object DocData { get; set; }
		public string Moniker { get; set; }
		public Guid EditorType { get; set; }
		public string Caption { get; set; }

		public Form Form
		{
			get { return form; }
		}

		/// <summary>
		/// Shows the frame: the first time, the pane makes its window in the frame's form.
		/// </summary>
		int IVsWindowFrame.Show()
		{
			if (form == null)
			{
				form = new Form();
				form.Text = Caption;
				form.Width = 800;
				form.Height = 560;
				IVsWindowPane pane = docView as IVsWindowPane;
				if (pane != null)
				{
					IntPtr hwnd;
					Marshal.ThrowExceptionForHR(pane.CreatePaneWindow(form.Handle, 0, 0, form.ClientSize.Width, form.ClientSize.Height, out hwnd));
				}
			}
			form.Show();
			form.BringToFront();
			form.Activate();
			shell.OnFrameShown(this);
			return 0;
		}

		int IVsWindowFrame.ShowNoActivate() { throw new NotImplementedException(); }

		int IVsWindowFrame.CloseFrame(uint grfSaveOptions)
		{
			// grfSaveOptions is ignored: nothing is saved and no prompt is shown, so changes in
			// the frame's document data are dropped. Visual Studio saves, prompts or discards
			// according to those options.
			IVsWindowPane pane = docView as IVsWindowPane;
			if (pane != null)
				pane.ClosePane();
			if (form != null)
				form.Close();
			shell.Frames.Remove(this);
			return 0;
		}

		int IVsWindowFrame.GetProperty(int propid, out object pvar)
		{
			switch ((__VSFPROPID)propid)
			{
				case __VSFPROPID.VSFPROPID_DocView:
					pvar = docView;
					break;
				case __VSFPROPID.VSFPROPID_DocData:
					pvar = DocData;
					break;
				case __VSFPROPID.VSFPROPID_pszMkDocument:
					pvar = Moniker;
					break;
				case __VSFPROPID.VSFPROPID_Caption:
					pvar = Caption;
					break;
				default:
					properties.TryGetValue(propid, out pvar);
					break;
			}
			return 0;
		}

		int IVsWindowFrame.SetProperty(int propid, object var)
		{
			if (propid == (int)__VSFPROPID.VSFPROPID_Caption)
			{
				Caption = (string)var;
				if (form != null)
					form.Text = Caption;
			}
			properties[propid] = var;
			return 0;
		}

		int IVsWindowFrame.GetGuidProperty(int propid, out Guid pguid)
		{
			if (propid == (int)__VSFPROPID.VSFPROPID_guidEditorType)
				pguid = EditorType;
			else
				guids.TryGetValue(propid, out pguid);
			return 0;
		}

		int IVsWindowFrame.SetGuidProperty(int propid, ref Guid rguid)
		{
			guids[propid] = rguid;
			return 0;
		}
		int IVsWindowFrame.Hide() { throw new NotImplementedException(); }
		int IVsWindowFrame.IsVisible() { throw new NotImplementedException(); }
		int IVsWindowFrame.SetFramePos(VSSETFRAMEPOS dwSFP, ref Guid rguidRelativeTo, int x, int y, int cx, int cy) { throw new NotImplementedException(); }
		int IVsWindowFrame.GetFramePos(VSSETFRAMEPOS[] pdwSFP, out Guid pguidRelativeTo, out int px, out int py, out int pcx, out int pcy) { throw new NotImplementedException(); }
		int IVsWindowFrame.QueryViewInterface(ref Guid riid, out IntPtr ppv) { throw new NotImplementedException(); }
		int IVsWindowFrame.IsOnScreen(out int pfOnScreen) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// An output window pane, written into the pane of that name of the automation output window.
	/// </summary>
	public class OutputPane : IVsOutputWindowPane
	{
		private EnvDTE.OutputWindowPane pane;

		internal OutputPane(EnvDTE.OutputWindowPane pane)
		{
			this.pane = pane;
		}

		int IVsOutputWindowPane.OutputString(string pszOutputString) { pane.OutputString(pszOutputString); return 0; }
		int IVsOutputWindowPane.OutputStringThreadSafe(string pszOutputString) { throw new NotImplementedException(); }
		int IVsOutputWindowPane.Activate() { pane.Activate(); return 0; }
		int IVsOutputWindowPane.Clear() { pane.Clear(); return 0; }
		int IVsOutputWindowPane.Hide() { throw new NotImplementedException(); }
		int IVsOutputWindowPane.FlushToTaskList() { throw new NotImplementedException(); }
		int IVsOutputWindowPane.OutputTaskItemString(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText) { throw new NotImplementedException(); }
		int IVsOutputWindowPane.OutputTaskItemStringEx(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText, string pszLookupKwd) { throw new NotImplementedException(); }
		int IVsOutputWindowPane.GetName(ref string pbstrPaneName) { throw new NotImplementedException(); }
		int IVsOutputWindowPane.SetName(string pszPaneName) { throw new NotImplementedException(); }
	}
}
