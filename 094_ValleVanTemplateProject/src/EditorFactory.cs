/*
 * Supplies Visual Studio with editor instances that pair a core text buffer with a code window.
 * After creating an editor, it finishes setting it up once its window frame becomes active.
 * CreateEditorInstance builds the buffer and the code window through the local registry and
 * records the document moniker; the first recorded moniker subscribes the factory to shell
 * selection events. OnElementValueChanged watches window-frame changes. When a frame made by this
 * factory shows a recorded document, it attaches an EditorManager as a command filter on the
 * primary view, collapses regions and drops the moniker, unsubscribing once no moniker is left.
 * SetSite must run before CreateEditorInstance, because services are queried through the stored
 * provider.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;

using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IObjectWithSite = Microsoft.VisualStudio.OLE.Interop.IObjectWithSite;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using IOleCommandTarget = Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
using CLSCTX = Microsoft.VisualStudio.OLE.Interop.CLSCTX;
using VSConstants = Microsoft.VisualStudio.VSConstants;
using ValleVan.TemplateProject.Editors;

namespace ValleVan.TemplateProject
{
    [Guid("c2db3ec0-60a5-43e8-82f5-0846ebf1657a")]    
    public class EditorFactory : IVsEditorFactory, IVsSelectionEvents
    {
        #region fields
        private Microsoft.VisualStudio.Shell.Package myPackage;
        /// <summary>
        /// Service provider received in SetSite; CreateEditorInstance sites the new buffer with it,
        /// and GetVsService queries it, so it has to be set first.
        /// </summary>
        private IServiceProvider vsServiceProvider = null;
        /// <summary>
        /// Cookie returned by AdviseSelectionEvents and handed back to UnadviseSelectionEvents; it
        /// only refers to a live subscription while selectionDocuments is non-empty.
        /// </summary>
        private   uint cookie = 0;
        /// <summary>
        /// Monikers of documents created by this factory whose views are not wired yet; its count
        /// decides when the factory subscribes to and unsubscribes from selection events, and a
        /// moniker added twice is kept as two entries.
        /// </summary>
        List<string> selectionDocuments = new List<string>();
        #endregion
        #region Constructors
        /// <summary>
        /// EditorFactory constructor
        /// </summary>
        public EditorFactory(Microsoft.VisualStudio.Shell.Package PackageEditor)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("Entering {0} constructor", this.ToString()));
            this.myPackage = PackageEditor;
        }
        #endregion
        /// <summary>
        /// Used by Visual Studio to place a site object here
        /// </summary>
        /// <param name="psp"></param>
        /// <returns></returns>
        public int SetSite(IServiceProvider psp)
        {
            this.vsServiceProvider = psp;
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Maps the logical view name to the actual physical view name
        /// </summary>
        /// <param name="rguidLogicalView"></param>
        /// <param name="pbstrPhysicalView"></param>
        /// <returns></returns>
        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            // initialize out parameter
            pbstrPhysicalView = "Code";

            // Every logical view GUID maps to the single physical view "Code"; the input GUID is
            // not inspected.
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Called to close the factory
        /// </summary>
        /// <returns></returns>
        public int Close()
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Called by the shell to create the editor document and view instances
        /// </summary>
        /// <param name="grfCreateDoc"></param>
        /// <param name="pszMkDocument"></param>
        /// <param name="pszPhysicalView"></param>
        /// <param name="pvHier"></param>
        /// <param name="itemid"></param>
        /// <param name="punkDocDataExisting"></param>
        /// <param name="ppunkDocView"></param>
        /// <param name="ppunkDocData"></param>
        /// <param name="pbstrEditorCaption"></param>
        /// <param name="pguidCmdUI"></param>
        /// <param name="pgrfCDW"></param>
        /// <returns></returns>
        public int CreateEditorInstance(
                        uint grfCreateDoc,
                        string pszMkDocument,
                        string pszPhysicalView,
                        IVsHierarchy pvHier,
                        uint itemid,
                        System.IntPtr punkDocDataExisting,
                        out System.IntPtr ppunkDocView,
                        out System.IntPtr ppunkDocData,
                        out string pbstrEditorCaption,
                        out Guid pguidCmdUI,
                        out int pgrfCDW)
        {

            // The buffer and the code window are both created as in-process COM objects through
            // the shell's local registry; a failed HRESULT from either CreateInstance call throws
            // through ThrowOnFailure.
            ILocalRegistry localRegistry = (ILocalRegistry)TemplateProject.Package.GetUIService(typeof(SLocalRegistry));
            object obj;
            Microsoft.VisualStudio.OLE.Interop.IObjectWithSite objWithSite;
            Guid txtViewIID = typeof(IVsTextLines).GUID;
            IntPtr ivsTextLinesObj = IntPtr.Zero;
            ErrorHandler.ThrowOnFailure(localRegistry.CreateInstance(typeof(VsTextBufferClass).GUID, null, ref txtViewIID, (uint)CLSCTX.CLSCTX_INPROC_SERVER, out  ivsTextLinesObj));

            // The returned IUnknown is wrapped in a runtime callable wrapper, and the setup only
            // continues if that object exposes IVsTextLines.
            obj = Marshal.GetObjectForIUnknown(ivsTextLinesObj);
            IVsTextLines ivsTextLines = obj as IVsTextLines;
            if (ivsTextLines != null)
            {
                objWithSite = (obj) as IObjectWithSite;
                // The buffer receives the provider stored by SetSite before it is attached to the
                // code window.
                objWithSite.SetSite(this.vsServiceProvider);

                Guid objEditorIID = typeof(IVsCodeWindow).GUID;
                IntPtr objEditor = IntPtr.Zero;
                ErrorHandler.ThrowOnFailure(localRegistry.CreateInstance(typeof(VsCodeWindowClass).GUID, (string)null, ref objEditorIID, (uint)CLSCTX.CLSCTX_INPROC_SERVER, out  objEditor));

                object o = Marshal.GetObjectForIUnknown(objEditor) as IVsCodeWindow;
                IVsCodeWindow ivsCodeWindow = o as IVsCodeWindow;
                if (ivsCodeWindow != null)
                {
                    // The code window displays the new buffer; if the created object does not
                    // expose IVsCodeWindow, the buffer stays unattached.
                    ivsCodeWindow.SetBuffer(ivsTextLines);
                }
                ppunkDocView = new IntPtr();
                ppunkDocData = new IntPtr();
                // Commands for the view are routed under the package's command set GUID; no
                // creation flags are returned, and the caption ends as an empty string.
                pguidCmdUI = GuidList.guidTemplateProjectCmdSet;
                pgrfCDW = 0;
                pbstrEditorCaption = null;

                // The shell receives the code window as the document view and the buffer as the
                // document data, each as an IUnknown pointer.
                ppunkDocView = Marshal.GetIUnknownForObject(ivsCodeWindow);
                ppunkDocData = Marshal.GetIUnknownForObject(ivsTextLines);
                pbstrEditorCaption = "";

                // Recording the moniker here is what lets OnElementValueChanged recognise this
                // document's frame later; recording the first moniker also starts the
                // selection-event subscription.
                AdviseGlobalSelection(pszMkDocument);

                return VSConstants.S_OK;

            }
            // Reached only when the created buffer is not IVsTextLines, so the shell gets no
            // editor instance.
            throw new System.Exception();
        }

        public object GetVsService(Type serviceType)
        {
            // The service is requested by the type's GUID as IUnknown, so callers cast the result
            // to the interface they need; a failed HRESULT becomes a COMException naming the type.
            Guid guidService = serviceType.GUID;
            Guid serviceIid = VSConstants.IID_IUnknown;
            IntPtr @object;
            int hr = this.vsServiceProvider.QueryService(ref guidService, ref serviceIid, out @object);
            if (ErrorHandler.Failed(hr))
            {
                throw new System.Runtime.InteropServices.COMException(string
                    .Format("Failed to get Service: {0}", serviceType.Name), hr);
            }
            return Marshal.GetObjectForIUnknown(@object);
        }
        /// <summary>
        /// Start listening for selection events.
        /// </summary>
        private void AdviseGlobalSelection(string document)
        {
            // Subscribes only on the step from zero pending documents to one; creating A and then
            // B subscribes once, under one cookie.
            if (selectionDocuments.Count == 0)
            {
                IVsMonitorSelection monitorSelection =
                    GetVsService(typeof(IVsMonitorSelection)) as IVsMonitorSelection;
                monitorSelection.AdviseSelectionEvents(this, out cookie);
            }

            selectionDocuments.Add(document);
        }

        /// <summary>
        /// Stop listening for selection events.
        /// </summary>
        private void UnadviseGlobalSelection(string document)
        {
            // Remove drops one matching entry; the subscription ends only when the list becomes
            // empty, for example after both A and B have been wired.
            selectionDocuments.Remove(document);

            if (selectionDocuments.Count == 0)
            {
                IVsMonitorSelection monitorSelection =
                    GetVsService(typeof(IVsMonitorSelection)) as IVsMonitorSelection;
                monitorSelection.UnadviseSelectionEvents(cookie);

            }
        }
        /// <summary>
        /// Selection and command UI context changes are acknowledged with S_OK and otherwise
        /// ignored.
        /// </summary>
        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
        {
            return VSConstants.S_OK;
        }
        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }
        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            // Acts only when the active window frame changes and the new frame's editor type is
            // this factory's GUID; other elements and editors pass through.
            if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame)
            {
                IVsWindowFrame frame = varValueNew as IVsWindowFrame;
                if (frame != null)
                {
                    Guid editorId;

                    // Get the editor factory guid
                    frame.GetGuidProperty((int)__VSFPROPID.VSFPROPID_guidEditorType, out editorId);
                    if (editorId == GuidList.guidEditorFactory)
                    {

                        // Finish initializing the IDE editor interfaces
                        Guid localViewGuid = VSConstants.GUID_TextEditorFactory;

                        // Makes the frame use the standard text editor's key bindings for this
                        // view.
                        frame.SetGuidProperty((int)__VSFPROPID.VSFPROPID_InheritKeyBindings, ref localViewGuid);
                        object docView;
                        object ds;
                        // Get Document moniker
                        frame.GetProperty((int)__VSFPROPID.VSFPROPID_pszMkDocument, out ds);
                        // Get Document View
                        frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out docView);
                        
                        // Get Document Data
                        object pvar;
                        // The document data is expected to be the buffer made in
                        // CreateEditorInstance; for any other object the cast gives null.
                        frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out pvar);
                        IVsTextBuffer buffer = pvar as IVsTextBuffer;
                        // Only documents still listed in selectionDocuments are set up, so a frame
                        // that becomes active again later is not wired a second time.
                        if (docView != null && ds != null && selectionDocuments.Contains(ds.ToString()))
                        {
                            
                            IVsCodeWindow p = docView as IVsCodeWindow;
                            if (p != null)
                            {
                                IVsTextView ppView;
                                p.GetPrimaryView(out ppView);


                                IOleCommandTarget ct;
                                // The manager gets the moniker, code window, frame, buffer and
                                // primary view. The result of CollapseTemplateCode feeds
                                // CollapseOutputCode, so these two calls must stay in this order.
                                EditorManager o = new EditorManager(ds.ToString(), p, frame, buffer as IVsTextLines, ppView);
                                o.OnSelectionChange();
                                ArrayList rs = o.CollapseTemplateCode(buffer as IVsTextLines, 1);
                                o.CollapseOutputCode(buffer as IVsTextLines, 1, rs);
                                // AddCommandFilter puts the manager at the front of the view's
                                // command chain and returns the previous head, which the manager
                                // needs in order to forward commands it does not handle.
                                ppView.AddCommandFilter(o, out ct);
                                o.NextCommandTarget = ct;

                                // Dropping the moniker stops later activations from adding another
                                // filter, and it unsubscribes the factory once no other document
                                // is waiting.
                                UnadviseGlobalSelection(ds.ToString());
                            }
                        }
                    }
                }
            }
            return VSConstants.S_OK;
        }
    }
}
