/*
 * Runs a code-window editor for template files. It compiles the template in the background and on
 * demand, renders it to a temporary output file, and keeps a property grid, completion type tables
 * and collapsible outline regions in step with the buffer text. QueryStatus and Exec route shell
 * commands to compile, run, debug, subtemplate, snippet and outlining helpers. Line scans with
 * regular expressions fill the shared property, variable, import and assembly tables that
 * ResolveType and GetType read. A save command sets a flag that the next file-change notification
 * consumes to recompile and rebuild the outline, and GetTemplateCodeRegions must run before
 * CollapseOutputCode so the end of the directive header is known.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System.Text;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell.Interop;

using Jalnora.Helper;
using Jalnora.TemplateEngine;
using Jalnora.TemplateEngine.Debugger;

using ValleVan.TemplateProject;
using ValleVan.TemplateProject.ToolWindows;
using EnvDTE;
using Vallevan.Metadata;
using Microsoft.VisualStudio.Shell;
using VallevanExt;
using SelectionContainer = Microsoft.VisualStudio.Shell.SelectionContainer;


namespace ValleVan.TemplateProject.Editors
{
    /// <summary>
    /// Acts as the command target, file-change sink, hidden-text client and expansion client for
    /// one template document, so each open template gets its own instance and its own compiler.
    /// </summary>
    public class EditorManager : ValleVan.TemplateProject.ToolWindows.BaseManager,
                       IVsTextBufferDataEvents,
                       IVsFileChangeEvents,
                       IVsHiddenTextClient,
                       IVsExpansionClient
    {
        /// <summary>
        /// Code window the editor was created for; its service provider is also used for
        /// GetVsService lookups.
        /// </summary>
        private IVsCodeWindow m_Window;
        private IVsWindowFrame m_Frame;
        /// <summary>
        /// Taken from the code window in the constructor and used by GetVsService; it stays null if
        /// the window does not implement the OLE service provider.
        /// </summary>
        private Microsoft.VisualStudio.OLE.Interop.IServiceProvider m_vsServiceProvider;
        /// <summary>
        /// Full path of the template document, used for the compiler, the file-change watch, output
        /// file names and error lines.
        /// </summary>
        private string m_Moniker;

        /// <summary>
        /// Compiles, parses and instantiates the template; BatchCompile also locks on this object.
        /// </summary>
        private TemplateCompiler m_TemplateCompiler;
        /// <summary>
        /// Outlining session for the buffer, created lazily by InitSession and dropped by
        /// TerminateOutliner so the next collapse pass builds its regions in a fresh session.
        /// </summary>
        private IVsHiddenTextSession m_OutlinerSession = null;
       
        private ITrackSelection trackSelection = null;        
        /// <summary>
        /// Cookie from AdviseFileChange; zero means no file-change watch is registered.
        /// </summary>
        private uint m_changeEvents;
        private bool m_bIgnore = false;

        /// <summary>
        /// Cache of resolved type names filled by GetType(string); only successful lookups are
        /// stored, so a miss is searched again on the next call.
        /// </summary>
        private Hashtable m_Type = new Hashtable();
        /// <summary>
        /// Carries property values across recompiles: values are read from the object in the grid
        /// and applied to the fresh properties object of each new template instance.
        /// </summary>
        private PropertyStorage m_StoredProperties = new PropertyStorage();
        /// <summary>
        /// Properties object currently shown in the Properties window; OnSelectionChange publishes
        /// it, and UpdateProperties replaces it.
        /// </summary>
        private PropertyTable m_CurrentInGrid;
        /// <summary>
        /// Maps template property names from Property directives to their resolved types, which may
        /// be null; ResolveType and the "&lt;%=" completion list read it.
        /// </summary>
        private Hashtable m_Properties = new Hashtable();
        /// <summary>
        /// Maps local variable names found by GetVariables to their types, consulted by ResolveType
        /// after the property table.
        /// </summary>
        private Hashtable m_Variables = new Hashtable();
        /// <summary>
        /// Namespace prefixes that GetType tries for unqualified type names, in list order; Import
        /// directives append to it.
        /// </summary>
        private ArrayList m_Imports = new ArrayList();
        /// <summary>
        /// Shortcut and code pairs read from expansions.xml files, searched in load order by
        /// FindExpansion.
        /// </summary>
        private ArrayList m_Expansions = new ArrayList();
        /// <summary>
        /// Path of the last rendered output file; the launch-output command is enabled only while
        /// this file exists.
        /// </summary>
        private string m_LastOutput;
        /// <summary>
        /// Expansion interface of the buffer; it must be set before InsertSnippet runs, which every
        /// caller here does first.
        /// </summary>
        private IVsExpansion expansion;

        /// <summary>
        /// Index of the last line of the leading directive block, or -1 when none; set by
        /// GetTemplateCodeRegions and read by CollapseOutputCode as the start of the first output
        /// region.
        /// </summary>
        private int m_LastDirectiveLine = -1;
        /// <summary>
        /// Assemblies searched by GetType, keyed by full name or by the name given in an Assembly
        /// directive.
        /// </summary>
        private Hashtable m_Assemblies = new Hashtable();
        /// <summary>
        /// Toggle states for the two collapse commands; true maps to hidden-region state 0
        /// (collapsed) and false to state 1 (expanded), and QueryStatus shows them as latched.
        /// </summary>
        private bool m_bOutputCollapsed = false;
        private bool m_bTemplateCodeCollapsed = false;
        /// <summary>
        /// Set after the save command is forwarded so that only the next FilesChanged notification
        /// triggers RefreshTemplate.
        /// </summary>
        private bool m_bSaved = false;

        private Guid LANGUAGE_GUID = new Guid("CC2FEB45-BAE1-46B0-A5C1-A051DB7CE6A4"); //Use the same GUID of the language service
        /// <summary>
        /// Active snippet session; while it is non-null TAB, BACKTAB and RETURN drive its fields
        /// instead of normal editing, and EndExpansion clears it.
        /// </summary>
        IVsExpansionSession expansionSession = null;
        private Stack<NewHiddenRegion> templateRegions = new Stack<NewHiddenRegion>();

        /// <summary>
        /// Delegate shape for BatchCompile, so AsyncCompile can start the compile with BeginInvoke
        /// and MyCallBack can finish it with EndInvoke.
        /// </summary>
        public delegate void CompilationEnded();



        /// <summary>
        /// Throws when no code window is passed; otherwise records the window, frame and path,
        /// seeds the default imports, starts a background compile and loads expansions, then loads
        /// the business framework and the base assemblies for type lookup.
        /// </summary>
        public EditorManager(string docName, IVsCodeWindow window, IVsWindowFrame frame, IVsTextLines lines, IVsTextView view)
            : base(view, lines)
        {
            if (window != null)
            {                
                m_Frame = frame;                
                m_Moniker = docName;                
                m_Window = window;
                m_vsServiceProvider = m_Window as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
                m_Imports.Add("Vallevan.Metadata");
                m_Imports.Add("System.Xml");
                m_Imports.Add("System.Collections");
                m_Imports.Add("System.IO");
                m_Imports.Add("System.Text");
                m_Imports.Add("System");


                // Resolved through the window's service provider; GetVsService throws a
                // COMException if the service is not available, which ends construction.
                trackSelection = (ITrackSelection)GetVsService(typeof(STrackSelection));
                try
                {
                    // Any failure while creating the compiler, starting the compile or loading
                    // expansions is swallowed and construction continues with the framework and
                    // assembly setup.
                    m_TemplateCompiler = new TemplateCompiler(m_Moniker);                                      
                    AsyncCompile();
                    LoadExpansions();
                }
                catch
                {
                    //Unable to compile, do nothing
                }

                //Init the business framework data, so we'll have all the types from the model
                InitializeBuisnessFramework();

                // Registers the four base assemblies that GetType searches; directives found later
                // add more.
                LoadAssemblies();

                return;
            }

            throw new Exception("The code window is not a template editor");
        }

        /// <summary>
        /// Reads the document path from the frame; when it differs from the stored path, a new
        /// compiler is created for the new path and the old file watch is released before the path
        /// is replaced and watched again.
        /// </summary>
        private void LoadDocumentName()
        {
            object document;
            m_Frame.GetProperty((int)__VSFPROPID.VSFPROPID_pszMkDocument, out document);
            if (document.ToString() != m_Moniker)
            {
                m_TemplateCompiler = new TemplateCompiler(document.ToString());
                UndaviseFileChange();
            }
            m_Moniker = document.ToString();
            // AdviseFileChange registers only while no cookie is held, so calling it for an
            // unchanged path does nothing.
            AdviseFileChange();
        }


        /// <summary>
        /// Compiles the template in a separate thread
        /// </summary>
        public void AsyncCompile()
        {
            // BatchCompile runs on a thread-pool thread through the delegate's BeginInvoke;
            // MyCallBack then completes the call and publishes the property grid from that thread.
            AsyncCallback RemoteCallback = new AsyncCallback(MyCallBack);            
            CompilationEnded ce = new CompilationEnded(BatchCompile);            
            ce.BeginInvoke(RemoteCallback, null);
        }

        /// <summary>
        /// Run and Open Output File
        /// </summary>
        public void RunAndOpen()
        {
            // Run compiles and renders first, so the grid refresh and the opened file reflect the
            // new output; OpenFile ignores the empty path returned when no template instance could
            // be created.
            string moniker = Run(false);
            OnSelectionChange();
            OpenFile(moniker);
        }

        /// <summary>
        /// View the template generated code
        /// </summary>
        public void ViewTemplateGeneratedCode()
        {
            try
            {
                // Only writes when the compiler holds generated source; the file goes to the temp
                // folder as the template's file name plus ".gen" and the language extension, e.g.
                // Orders.dkt.gen.cs.
                if (m_TemplateCompiler.GeneratedSourceCode != null)
                {
                    //Save the file in a temp folder and open it
                    string moniker = System.IO.Path.GetTempPath() + new System.IO.FileInfo(m_Moniker).Name + ".gen" + m_TemplateCompiler.Language.DotExtension;
                    using (System.IO.StreamWriter sw = File.CreateText(moniker))
                    {
                        sw.Write(m_TemplateCompiler.GeneratedSourceCode);
                    }
                    OpenFile(moniker);
                }
                EndTemplate();

            }
            catch   //Unable to compile, do nothing 
            {
            }
            

        }


        /// <summary>
        /// Compiles with or without debug info, creates a template instance, applies the stored
        /// grid values to it and renders it to a temp file; returns that file's path, or "" when no
        /// instance was created, and unloads the template assemblies in every case.
        /// </summary>
        public string Run(bool bDebug)
        {
            UICompile(bDebug);
            Jalnora.TemplateEngine.Template template;
            string moniker = "";

            StartTemplate(out template);
            try
            {                
                if (template != null)
                {
                    // Reads the values currently in the grid into storage and copies them onto the
                    // new instance's properties object, so edits in the Properties window survive
                    // the recompile.
                    m_StoredProperties.GetProperties(GetPropertyObject());
                    template.GetTemplateInfo().PropertiesObject = m_StoredProperties.SetProperties(template.GetTemplateInfo().PropertiesObject);

                    //Create the output file
                    string extension = template.GetTemplateInfo().TargetLanguage;
                    // Names the output after the template file plus the target-language extension;
                    // e.g. Orders.dkt with TargetLanguage "C#" renders to the temp folder as
                    // Orders.dkt.cs.
                    m_LastOutput = System.IO.Path.GetTempPath() + new System.IO.FileInfo(m_Moniker).Name + GetExtension(extension);
                    moniker = m_LastOutput;
                    try
                    {
                        // Overwrites any earlier output in the system default ANSI encoding;
                        // render errors are shown in a message box and the path is still returned.
                        using (System.IO.StreamWriter sw = new StreamWriter(m_LastOutput, false, Encoding.Default))
                            template.Render(sw);
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show(e.Message);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                EndTemplate();
            }
            return moniker;
        }

        public ArrayList CollapseTemplateCode(IVsTextLines lines, uint iState)
        {
            // Creates the outlining session on first use; m_LastDirectiveLine is reset so the scan
            // below recomputes the end of the directive header.
            InitSession(lines);
            m_LastDirectiveLine = -1;
            ArrayList regions = GetTemplateCodeRegions(lines, iState);
            HideRegions(regions);
            return regions;
        }

        /// <summary>
        /// Builds collapsible "Output Code" regions for the text between template-code regions,
        /// starting after the directive header, and adds them to the outline; returns the list it
        /// added, empty for an empty buffer.
        /// </summary>
        public ArrayList CollapseOutputCode(IVsTextLines lines, uint iState, ArrayList regions)
        {
            int iLine;
            ArrayList nnrRegions = new ArrayList();
            lines.GetLineCount(out iLine);
            if (iLine == 0)
                return nnrRegions;

            InitSession(lines);
            if (regions == null)
            {
                // Without a region list, the template scan runs here, which also sets
                // m_LastDirectiveLine; otherwise the caller must have just run that scan for the
                // same text.
                regions = GetTemplateCodeRegions(lines, iState);
            }

            int iCurrentRegionStartLine = m_LastDirectiveLine + 1;
            int iCurrentRegionEndIndex = 0;

            for (int i = 0; i < regions.Count; i++)
            {
                NewHiddenRegion nnr = (NewHiddenRegion)regions[i];
                int iStartRegionLine = nnr.tsHiddenText.iStartLine;
                int iStartRegionIndex = nnr.tsHiddenText.iStartIndex;
                int iEndRegionLine = nnr.tsHiddenText.iEndLine;
                int iEndRegionIndex = nnr.tsHiddenText.iEndIndex;

                // A gap exists when the next template region does not start exactly at the cursor;
                // only then is an output region built to cover it.
                if (iStartRegionLine != iCurrentRegionStartLine || iStartRegionIndex != iCurrentRegionEndIndex)
                {
                    NewHiddenRegion hiddenRegion = new NewHiddenRegion();
                    hiddenRegion.iType = (int)HIDDEN_REGION_TYPE.hrtCollapsible;
                    hiddenRegion.tsHiddenText.iStartIndex = iCurrentRegionEndIndex;
                    hiddenRegion.tsHiddenText.iStartLine = iCurrentRegionStartLine;
                    hiddenRegion.pszBanner = "Output Code";

                    hiddenRegion.dwState = iState;

                    int iNewRegionEndLine = iStartRegionLine;
                    int iNewRegionEndIndex = iStartRegionIndex;

                    string strText;

                    lines.GetLineText(iStartRegionLine, 0, iStartRegionLine, iStartRegionIndex, out strText);

                    if (strText == null || strText.Trim().Length == 0)
                    {
                        if (iNewRegionEndLine > 0)
                        {
                            iNewRegionEndLine--;
                            int iLineLength;
                            lines.GetLengthOfLine(iNewRegionEndLine, out iLineLength);
                            iNewRegionEndIndex = iLineLength;
                        }
                    }


                    hiddenRegion.tsHiddenText.iEndIndex = iNewRegionEndIndex;
                    hiddenRegion.tsHiddenText.iEndLine = iNewRegionEndLine;
                    // The region is added only when it is non-empty, i.e. its start comes strictly
                    // before its end.
                    if ((iCurrentRegionStartLine < iNewRegionEndLine) || (iCurrentRegionStartLine == iNewRegionEndLine && iCurrentRegionEndIndex < iNewRegionEndIndex))
                    {
                        nnrRegions.Add(hiddenRegion);
                    }
                }
                int iLength;
                lines.GetLengthOfLine(iEndRegionLine, out iLength);
                string strLastTextClosing;
                // Looks at the rest of the line after the template region's end; the region's end
                // index already points past "%>", and one more character is skipped.
                lines.GetLineText(iEndRegionLine, iEndRegionIndex + 1, iEndRegionLine, iLength, out strLastTextClosing);
                if (strLastTextClosing == null || strLastTextClosing.Trim().Length == 0)
                {
                    // Nothing but whitespace after the block moves the cursor to the start of the
                    // next line; otherwise output resumes on the same line, e.g. "<% x %> text"
                    // with end index 7 continues at index 8.
                    iCurrentRegionStartLine = (iEndRegionLine + 1);
                    iCurrentRegionEndIndex = 0;
                }
                else
                {
                    iCurrentRegionStartLine = iEndRegionLine;
                    iCurrentRegionEndIndex = (iEndRegionIndex + 1);
                }
            }

            // Adds a final output region from the cursor to the end of the last line, unless the
            // cursor lies past the last line or sits on the last line at its last character.
            int iLines;
            lines.GetLineCount(out iLines);
            int iLineLengthLast;
            lines.GetLengthOfLine((iLines - 1), out iLineLengthLast);
            if ((iCurrentRegionStartLine < iLines) && !((((iLines - 1) == iCurrentRegionStartLine) && (iCurrentRegionEndIndex == (iLineLengthLast - 1)))))
            {

                if (iCurrentRegionEndIndex != iLineLengthLast || iCurrentRegionStartLine != iLines)
                {
                    NewHiddenRegion hiddenRegion3 = new NewHiddenRegion();
                    hiddenRegion3.iType = (int)HIDDEN_REGION_TYPE.hrtCollapsible;
                    hiddenRegion3.pszBanner = "Output Code";
                    hiddenRegion3.tsHiddenText.iStartIndex = iCurrentRegionEndIndex;
                    hiddenRegion3.tsHiddenText.iStartLine = iCurrentRegionStartLine;
                    hiddenRegion3.tsHiddenText.iEndLine = (iLines - 1);
                    hiddenRegion3.tsHiddenText.iEndIndex = (iLineLengthLast > 0) ? iLineLengthLast : iLineLengthLast;
                    hiddenRegion3.dwState = iState;
                    nnrRegions.Add(hiddenRegion3);
                }
            }
            // All output regions are added to the session in one call.
            HideRegions(nnrRegions);
            return nnrRegions;
        }

        /// <summary>
        /// Ensures the file watch exists, then shows the current properties object in the
        /// Properties window; while m_CurrentInGrid is null nothing is published.
        /// </summary>
        public void OnSelectionChange()
        {
            AdviseFileChange();
            // The container holds just the one properties object, which is both selectable and
            // selected.
            SelectionContainer selContainer = new SelectionContainer(true, false);
            ArrayList o = new ArrayList();
            PropertyTable pt = GetPropertyObject();
            if (pt != null)
            {
                o.Add(pt);
                selContainer.SelectableObjects = o;
                selContainer.SelectedObjects = o;
                trackSelection.OnSelectChange(selContainer);
                m_CurrentInGrid = pt;

            }
        }

        /// <summary>
        /// Encodes the string as UTF-8 without a byte-order mark; null input gives null.
        /// </summary>
        public static byte[] ToByteArray(string source)
        {
            if (source == null)
                return null;
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetBytes(source);
        }

        /// <summary>
        /// Wraps the UTF-8 bytes in a read-only stream whose buffer is publicly visible; null input
        /// gives null.
        /// </summary>
        public static MemoryStream ToMemoryStream(string source)
        {
            byte[] bytes = ToByteArray(source);
            if (bytes == null)
                return null;
            return new MemoryStream(bytes, 0, bytes.Length, false, true);
        }

        /// <summary>
        /// Parses the current template and opens the subtemplate whose name matches
        /// case-insensitively, returning true. With an empty name it lets the user pick from a
        /// dialog and opens the choice through a recursive call, but still returns false; a
        /// non-empty name that matches nothing returns false without a dialog.
        /// </summary>
        public bool OpenSubtemplate(string templatename)
        {
            TemplateObject to;

            m_TemplateCompiler.Parse(out to);
            System.Collections.ArrayList al = new ArrayList();
            foreach (TemplateObjectSubTemplate item in to.Directives.SubTemplates)
            {
                if (string.Compare(item.Name, templatename, true)==0)
                {
                    OpenFile(item.FullPath);
                    return true;
                }
                else
                {
                    // Names that do not match are collected for the selection dialog.
                    al.Add(item.Name);
                }
            }

            if (templatename.Length == 0)
            {
                SubtemplateList fm = new SubtemplateList();
                fm.Methods = al;
                fm.ShowDialog();
                if (fm.SelectedMethod.Length > 0)
                {
                    OpenSubtemplate(fm.SelectedMethod);
                }

            }
            return false;

        }

        #region QueryStatus/Exec Command handling 

        /// <summary>
        /// Reports command state by command group. Flag value 3 means supported and enabled, 17
        /// means supported but invisible, and adding 4 shows a command as latched; unmatched
        /// commands fall through to the next command target or the base class.
        /// </summary>
        public override int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (pguidCmdGroup == VsMenus.guidStandardCommandSet2K)
            {
                switch ((uint)prgCmds[0].cmdID)
                {
                    case 154: //Show snippets list
                    case 323: //Insert snippet
                    case 1561:
                        // The snippet commands are always enabled here so that Exec can handle
                        // them.
                        uint f = (uint)(uint)OLECMDF.OLECMDF_ENABLED;
                        f |= (uint)OLECMDF.OLECMDF_SUPPORTED;
                        prgCmds[0].cmdf = f;
                        return VSConstants.S_OK;
                }
            }
            if (pguidCmdGroup == GuidList.guidTemplateProjectCmdSet)
            {
                string varName;
                switch ((uint)prgCmds[0].cmdID)
                {
                    case PkgCmdIDList.cmdRefreshTemplate:
                    case PkgCmdIDList.cmdExtract:
                        // The refresh and extract commands are always supported and enabled.
                        prgCmds[0].cmdf = 3;
                        return VSConstants.S_OK;
                    case 586:
                        prgCmds[0].cmdf = 17;
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidTemplateProperty:
                        // Enabled only when the word at the caret follows "<%=" and is not yet a
                        // declared property; otherwise the command is hidden.
                        if (GetTemplateProperty(out varName))
                        {
                            prgCmds[0].cmdf = 3;
                        }
                        else
                        {
                            prgCmds[0].cmdf = 17;
                        }
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidCallSubTemplate:
                        prgCmds[0].cmdf = 3;
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidSubTemplate:
                        prgCmds[0].cmdf = 3;
                        return VSConstants.S_OK;
                        
                    case PkgCmdIDList.cmdidLaunchOutput:
                        // Shown only once a rendered output file exists; before the first run
                        // m_LastOutput is null and File.Exists returns false.
                        if (File.Exists(m_LastOutput))
                        {
                            prgCmds[0].cmdf = 3;
                        }
                        else
                        {
                            prgCmds[0].cmdf = 17;
                        }

                        return VSConstants.S_OK;
                        
                    case PkgCmdIDList.cmdidGeneratedCode:
                        prgCmds[0].cmdf = 3;
                        return VSConstants.S_OK;

                    case PkgCmdIDList.cmdidTemplateCollapseTo:                        
                        prgCmds[0].cmdf = 3;
                        // Latched while template code is collapsed, so the menu shows the toggle
                        // state.
                        if (m_bTemplateCodeCollapsed)
                        {
                            prgCmds[0].cmdf |= 4; //it is toggled
                        }
                        return VSConstants.S_OK;

                    case PkgCmdIDList.cmdidOutputCollapseTo:
                        prgCmds[0].cmdf = 3;
                        if (m_bOutputCollapsed)
                        {
                            prgCmds[0].cmdf |= 4; //it is toggled
                        }
                        return VSConstants.S_OK;
                    default:
                        // Any other command in this group is marked enabled and then also passed
                        // to the base class below.
                        prgCmds[0].cmdf = 3;
                        break;
                }
            }

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                if (((uint)prgCmds[0].cmdID == 295) /* StepInto */)
                {
                    prgCmds[0].cmdf = 3;
                    return VSConstants.S_OK;
                }                

                if ((uint)prgCmds[0].cmdID == 337)  /* View.ViewDesigner*/
                {
                    prgCmds[0].cmdf = (uint)(uint)OLECMDF.OLECMDF_ENABLED;
                    // Sets the enabled flag but returns not-supported for this command.
                    return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
                switch ((uint)prgCmds[0].cmdID)
                {

                    case 257: //Copy                
                    case 375: //Cut
                    case 376: //Paste
                    case 400: //Edit.Insertfilecontents  remove wizard
                    case 935: // Debug.StepOut remove wizard
                    case 936: // Debug.Start remove wizard
                    case 937: // Debug.StopDebugging remove wizard
                    case 938: // Debug.AttachToProcess remove wizard
                    case 939: // Debug.Detach remove wizard
                    case 940: // Debug.BreakAll remove wizard
                    case 941: //Debug.StepInto  remove wizard
                    case 942: //Debug.StepOver  remove wizard
                    case 943: //Debug.Breakatfunction remove wizard
                    case 944: //Debug.Autos      remove window
                    case 945: //Debug.Locals     remove window
                    case 1107: // Insert.Break remove wizard
                        // These edit and debug commands are hidden in the template editor.
                        prgCmds[0].cmdf = 17;
                        return VSConstants.S_OK;
                }
            }

            // In this group only command 356 is enabled here; every other ID goes to the next
            // command target rather than to the base class.
            if (pguidCmdGroup == guidVStd2K)
            {
                if ((uint)prgCmds[0].cmdID == 356)  /* ShowMembers*/
                {
                    prgCmds[0].cmdf = 3;
                    return VSConstants.S_OK;
                }
                return NextCommandTarget.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
            }


            return base.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }



        /// <summary>
        /// Base-class refresh hook: rescans all lines so completions see current variables and
        /// properties.
        /// </summary>
        protected override void Refresh()
        {
            RefreshVariablesAndProperties();            
        }

        /// <summary>
        /// Executes commands by group. Template commands are handled here, the save and step-into
        /// commands wrap compile and run steps, and the editor command group drives snippet
        /// sessions; anything not returning early goes to the base class.
        /// </summary>
        public override int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            
            if (pguidCmdGroup == GuidList.guidTemplateProjectCmdSet)
            {
                switch (nCmdID)
                {
                    case PkgCmdIDList.cmdRefreshTemplate:
                        // With an input argument, the refresh command only recompiles and
                        // republishes the property grid; without one it compiles and lists errors
                        // in the output window.
                        if (pvaIn != IntPtr.Zero)
                        {
                            try
                            {
                                UpdateProperties();
                                OnSelectionChange();
                            }
                            catch(Exception e)
                            {
                                MessageBox.Show(e.Message);
                            }
                        }
                        else
                        {
                            this.UICompile(false);
                        }
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdExtract:
                        ExtractMethod();
                        RunAndOpen();
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidTemplateCollapseTo:
                        // Ending the outlining session clears the old regions, so the template and
                        // output regions are rebuilt together with the new toggle states.
                        TerminateOutliner();
                        m_bTemplateCodeCollapsed=!m_bTemplateCodeCollapsed;
                        // The template scan must run first because it sets the directive-header
                        // end that CollapseOutputCode starts from.
                        ArrayList regs = CollapseTemplateCode(Lines, (uint)(m_bTemplateCodeCollapsed ? 0 : 1));
                        CollapseOutputCode(Lines, (uint)(m_bOutputCollapsed ? 0 : 1), regs);
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidOutputCollapseTo:
                        TerminateOutliner();
                        m_bOutputCollapsed=!m_bOutputCollapsed;
                        ArrayList reg = CollapseTemplateCode(Lines, (uint)(m_bTemplateCodeCollapsed ? 0 : 1));
                        CollapseOutputCode(Lines, (uint)(m_bOutputCollapsed ? 0 : 1), reg);
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidCallSubTemplate:
                        bool bOpened=false;
                        string currentLine=GetCurrentLine();
                        // The keyword must appear after the first character of the line; at index
                        // 0 the line is parsed as a directive instead.
                        int subtemplateindex = currentLine.ToLower().IndexOf("callsubtemplate");
                        if (subtemplateindex > 0)
                        {
                            string templatename = GetWordUnderCursor();
                            bOpened=OpenSubtemplate(templatename);

                        }
                        else
                        {
                            //Parse the current line looking for a subtemplate directive
                            TemplateObject lineObject;
                            // Parses just the current line as a small template to find a
                            // subtemplate directive on it; the first such directive is used.
                            if (m_TemplateCompiler.Parse("Dummy", m_Moniker, ToMemoryStream(currentLine), out lineObject) && lineObject != null && lineObject.Directives.SubTemplates.Count > 0)
                            {
                                TemplateObjectSubTemplate newSubtemplate = lineObject.Directives.SubTemplates[0] as TemplateObjectSubTemplate;
                                // A missing subtemplate file is created only after the user
                                // agrees; the file is opened either way.
                                if (newSubtemplate != null && !File.Exists(newSubtemplate.FullPath) &&
                                    MessageBox.Show("SubTemplate " + newSubtemplate.Name + " does not exist. Do you want to create it ?", "ValleVan", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    TemplateObject currentTemplate;
                                    m_TemplateCompiler.Parse(out currentTemplate);
                                    if (currentTemplate != null)
                                    {
                                        string newPath = newSubtemplate.FullPath;
                                        // Without a path in the directive, the new file goes next
                                        // to the current template as the name plus ".dkt", e.g.
                                        // Orders.dkt for the name Orders.
                                        if (newSubtemplate.FullPath.Length == 0)
                                        {
                                            newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(currentTemplate.SourcePath), newSubtemplate.Name + ".dkt");
                                        }
                                        using (FileStream newFile = File.Create(newPath))
                                        {
                                            StringBuilder header = new StringBuilder();
                                            // The header copies the current template's language
                                            // into both Language and TargetLanguage and repeats
                                            // its includes, assemblies and imports, so the new
                                            // file compiles in the same context.
                                            header.AppendFormat("<%@ Template Language=\"{0}\" TargetLanguage=\"{1}\" Description=\"{2}\" %>\r\n", currentTemplate.Directives.LanguageString, currentTemplate.Directives.LanguageString, newSubtemplate.Name);
                                            foreach (object include in currentTemplate.Directives.Includes)
                                            {
                                                header.AppendFormat("<%@  Include Name=\"{0}\" %>\r\n", include.ToString());
                                            }
                                            foreach (object assemblyName in currentTemplate.Directives.Assembly)
                                            {
                                                header.AppendFormat("<%@  Assembly Name=\"{0}\" %>\r\n", assemblyName.ToString());
                                            }
                                            foreach (object importName in currentTemplate.Directives.Imports)
                                            {
                                                header.AppendFormat("<%@ Import Namespace=\"{0}\" %>\r\n", importName.ToString());
                                            }
                                            byte[] content = ToByteArray(header.ToString());
                                            newFile.Write(content, 0, content.Length);
                                        }
                                        // The directive object gets the new path so the open step
                                        // below finds the created file.
                                        newSubtemplate.FullPath = newPath;
                                    }
                                }
                                OpenFile(newSubtemplate.FullPath);
                                bOpened = true;
                            }
                        }
                        // When neither branch opened a file, the subtemplate selection dialog is
                        // shown.
                        if (!bOpened)
                        {
                            OpenSubtemplate("");
                        }
                        return VSConstants.S_OK;

                    case PkgCmdIDList.cmdidSubTemplate:
                        string ctLine = GetCurrentLine();
                        
                        int stindex = ctLine.ToLower().IndexOf("callsubtemplate");
                        // Placeholder name used when the caret line has no "callsubtemplate" call;
                        // the snippet is inserted only when no subtemplate of the chosen name
                        // exists.
                        string subtemplateName = "$SubTemplateName$";
                        if (stindex > 0)
                        {
                            subtemplateName = GetWordUnderCursor();
                        }
                        TemplateObjectSubTemplate subtemplate;
                        if (!GetSubTemplate(subtemplateName, out subtemplate))
                        {
                            InvokeSnippet(@"subt", false); //Add subtemplate Snippet
                        }
                        return VSConstants.S_OK;

                    case PkgCmdIDList.cmdidTemplateProperty:
                        InvokeSnippet(@"property", false); //Add Property Directive Snippet
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidLaunchOutput:
                        OpenFile(m_LastOutput);
                        return VSConstants.S_OK;
                    case PkgCmdIDList.cmdidGeneratedCode:
                        ViewTemplateGeneratedCode();
                        return VSConstants.S_OK;
                }
            }

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                if (nCmdID == 331) //File.SaveSelectedItems
                {
                    // The save runs first through the next command target; m_bSaved then lets the
                    // following file-change notification trigger a refresh.
                    int iRet = NextCommandTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
                    m_bSaved = true;
                    return iRet;
                }

                if (nCmdID == 295)
                {   //StepInto
                  
                    ArrayList bps = new ArrayList();
                    // Copies each breakpoint's file, line, column and condition from the IDE
                    // debugger into the compiler's own breakpoint list before a debug run.
                    Breakpoints vsBreakpoints = DTEManager.DTE.Debugger.Breakpoints;
                    foreach (Breakpoint vsBreakpoint in vsBreakpoints)
                    {
                        BreakPoint bp = new BreakPoint();
                        bp.Column = vsBreakpoint.FileColumn;
                        bp.FileName = vsBreakpoint.File;
                        bp.Line = vsBreakpoint.FileLine;
                        bp.Condition = vsBreakpoint.Condition;
                        bps.Add(bp);
                    }
                    m_TemplateCompiler.BreakPoints = bps;
                    Run(true);
                    return VSConstants.S_OK;

                }

            }


            if (pguidCmdGroup == VsMenus.guidStandardCommandSet2K)
            {             
                switch ((VSConstants.VSStd2KCmdID)nCmdID)
                {
                    // Moves to the previous snippet field and still lets the base class handle the
                    // key.
                    case VSConstants.VSStd2KCmdID.BACKTAB:
                        if (expansionSession != null)
                            expansionSession.GoToPreviousExpansionField();
                        break;
                    case VSConstants.VSStd2KCmdID.RETURN:
                        if (expansionSession != null)
                        {
                            // Ends the snippet session with the caret left in place, forgets the
                            // session and moves to the end of the line instead of inserting a
                            // newline.
                            expansionSession.EndCurrentExpansion(1);
                            expansionSession = null;                           
                            MoveToEndOfLine();
                            return VSConstants.S_OK;
                        }
                        break;
                    case VSConstants.VSStd2KCmdID.TAB:
                        if (expansionSession != null)
                        {
                            expansionSession.GoToNextExpansionField(1);
                            return VSConstants.S_OK;
                        }          
                        else
                        {
                            // Without an active session, TAB expands the word before the caret
                            // when it is a known snippet shortcut; otherwise the key goes to the
                            // base class as a normal tab.
                            string w = GetWordUnderCursor().Trim();
                            string path;
                            string title;
                            if (GetExpansionManager().GetExpansionByShortcut(this, LANGUAGE_GUID, w, View, null, 0, out path, out title) == VSConstants.S_OK)
                            {
                                expansion = Buffer as IVsExpansion;
                                InvokeSnippet();
                                return VSConstants.S_OK;

                            }
                            

                        }
                        break;
                    case VSConstants.VSStd2KCmdID.SHOWSNIPPETSLIST:
                        // Expands the word at the caret, then also passes the command on to the
                        // base class.
                        expansion = Buffer as IVsExpansion;
                        InvokeSnippet();
                        break;

                    case VSConstants.VSStd2KCmdID.INSERTSNIPPET:
                        expansion = Buffer as IVsExpansion;
                        // Opens the shell's snippet picker with this object as client; the chosen
                        // item comes back through OnItemChosen.
                        GetExpansionManager().InvokeInsertionUI(View,this, LANGUAGE_GUID, null, 0, 0, null, 0, 0, "Insert Directive", "");
                        return VSConstants.S_OK;                   
                }
            }
            return base.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }
      
        /// <summary>
        /// Expands the word at the caret as a typed shortcut; any failure is swallowed so the
        /// keystroke is not disrupted.
        /// </summary>
        private void InvokeSnippet()
        {
            try
            {
                string w = GetWordUnderCursor().Trim();
                InvokeSnippet(w, true);
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Looks up the shortcut for this editor's language through the expansion manager and
        /// inserts that snippet at the caret; typed shortcuts are first removed from the text.
        /// </summary>
        private void InvokeSnippet(string sValue, bool typed)
        {

            TextSpan ts = new TextSpan();
            int iLine, iCol;
            View.GetCaretPos(out iLine, out iCol);
            ts.iStartLine = iLine; ts.iStartIndex = iCol; ts.iEndLine = iLine; ts.iEndIndex = iCol;
            string path;
            string title;

            if (GetExpansionManager().GetExpansionByShortcut(this, LANGUAGE_GUID, sValue, View, null, 0, out path, out title) == VSConstants.S_OK)
            {
                //Erase the text
                if (File.Exists(path))
                {
                    // Deletes the typed shortcut plus one character before inserting. Example:
                    // "subt" removes 5 characters. Nothing happens unless the snippet file exists.
                    // The Define commands insert at the caret: they have no typed shortcut.
                    if (typed)
                    {
                        object obj;
                        // The edit point starts at the caret, steps back one word and deletes from
                        // there.
                        Lines.CreateEditPoint(iLine, iCol, out obj);
                        EditPoint ep = obj as EditPoint;
                        ep.WordLeft(1);
                        ep.Delete(sValue.Length + 1);
                    }
                    // The buffer's expansion interface must be set before InsertSnippet uses it.
                    expansion = Buffer as IVsExpansion;
                    InsertSnippet(title, path);
                }
            }
        }

        /// <summary>
        /// Gets the expansion manager from the text manager service of the package.
        /// </summary>
        private IVsExpansionManager GetExpansionManager()
        {
            IVsTextManager2 textMgr2 = TemplateProject.Package.GetUIService(typeof(SVsTextManager)) as IVsTextManager2;
            IVsExpansionManager expansionMgr;
            textMgr2.GetExpansionManager(out expansionMgr);
            return expansionMgr;
        }

        private void MoveToEndOfLine()
        {
            EditPoint ep;
            DTE dte = DTEManager.DTE;
            TextSelection sel = dte.ActiveWindow.Selection as TextSelection;
            if (sel != null)
            {
                ep = sel.ActivePoint.CreateEditPoint();
                if (!ep.AtEndOfLine)
                {
                    ep.EndOfLine();
                }

            }
        }

        private string GetSelectedText()
        {

            DTE dte = DTEManager.DTE;
            TextSelection sel = dte.ActiveWindow.Selection as TextSelection;
            return sel.Text;
        }

        /**
         * This function returns the word at the cursor position.
         * */
        private string GetWordUnderCursor()
        {

            // Moves right one word unless already at the line end, then back one word, and returns
            // the trimmed text between the two offsets, e.g. caret inside "subt" gives "subt"; any
            // failure or a non-text selection gives "".
            try
            {
                EditPoint ep;
                DTE dte = DTEManager.DTE;
                TextSelection sel = dte.ActiveWindow.Selection as TextSelection;
                if (sel != null)
                {
                    ep = sel.ActivePoint.CreateEditPoint();
                    if (!ep.AtEndOfLine)
                    {
                        ep.WordRight(1);
                    }
                    int wIndex = ep.LineCharOffset;
                    ep.WordLeft(1);
                    int wIndex2 = ep.LineCharOffset;
                    string ss = ep.GetText(wIndex - wIndex2);
                    return ss.Trim();

                }
            }
            catch
            {
                //Do not do anything
            }
            return "";
        }

        /// <summary>
        /// Fills a completion list with the names of the subtemplates declared in the current
        /// template; nothing is shown when parsing fails.
        /// </summary>
        private void ShowSubtemplates()
        {
            
            TemplateObject to;

            if (m_TemplateCompiler.Parse(out to))
            {
                ArrayList members = new ArrayList();
                foreach (TemplateObjectSubTemplate item in to.Directives.SubTemplates)
                {
                    members.Add(item.Name);                   
                }

                GenericCompletionSet completionSet = new GenericCompletionSet(View);
                completionSet.DefaultImage = 1;
                completionSet.UpdateContext(members);
                View.UpdateCompletionStatus(completionSet, 0);
            }
        }

        /// <summary>
        /// Opens completion lists after three trigger characters: a space after "Callsubtemplate"
        /// lists subtemplates, "=" after "&lt;%" lists property names and "@" after "&lt;%" lists
        /// directive names. These three characters are never passed to the base handler; only other
        /// characters are.
        /// </summary>
        public override void OnChar(ushort OnChar)
        {
            switch (OnChar)
            {
                case 32: //Space
                    ArrayList tokens;
                    // Only the first token of the current word is compared, ignoring case.
                    if (GetCurrentWord(out tokens))
                    {
                        int iLine, col;
                        string identifier;
                        View.GetCaretPos(out iLine, out col);
                        identifier = (string)tokens[0];
                        if (string.Compare(identifier, "Callsubtemplate", true) == 0)
                        {
                            ShowSubtemplates();
                            return;
                        }

                    }
                    break;
                case 61: //=
                    // Fires only when the trimmed text before the caret is exactly "<%=", so the
                    // list offers the keys of m_Properties.
                    string text = GetTextBeforeCaret();
                    if (text.Trim() == "<%=")
                    {
                        ArrayList al = new ArrayList();
                        foreach (string s in m_Properties.Keys)
                        {
                            al.Add(s);
                        }
                        GenericCompletionSet completionSet = new GenericCompletionSet(View);

                        completionSet.UpdateContext(al);
                        View.UpdateCompletionStatus(completionSet, 0);
                        return;
                    }
                    break;
                case 64: //@
                    string text2 = GetTextBeforeCaret();
                    // The offered names match the directive snippets, e.g. "property" and "subt".
                    if (text2.Trim() == "<%@")
                    {
                        ArrayList al = new ArrayList();
                        al.Add("assembly");
                        al.Add("import");
                        al.Add("property");
                        al.Add("subt");
                        al.Add("template");
                        GenericCompletionSet completionSet = new GenericCompletionSet(View);

                        completionSet.UpdateContext(al);
                        View.UpdateCompletionStatus(completionSet, 0);
                        return;
                    }
                    break;

                default:
                    base.OnChar(OnChar);
                    break;
            }
        }

        #endregion

        #region TypeResolver

        /// <summary>
        /// Resolves the last token as a template property, then as a local variable, for
        /// instance-member completion, and falls back to a type name for static-member completion;
        /// e.g. a property named customer declared with Type="Customer" yields that type. Returns
        /// false when nothing resolves.
        /// </summary>
        public override bool ResolveType(System.Collections.ArrayList tokens, out System.Type typ)
        {
            typ = m_Properties[(string)tokens[tokens.Count - 1]] as Type;
            CompletionSet.JustInstance();
            if (typ == null)
            {
                typ = m_Variables[(string)tokens[tokens.Count - 1]] as Type;               
            }
            if (typ == null)
            {
                // The completion set is switched to static members before the type lookup, since a
                // bare type name lists only static members.
                CompletionSet.JustStatic();
                typ = GetType(tokens);                
            }

            return (typ != null);
        }

        #endregion

        /// <summary>
        /// Ends and forgets the outlining session; the next InitSession creates a fresh one.
        /// </summary>
        private void TerminateOutliner()
        {
            if (m_OutlinerSession != null)
            {
                m_OutlinerSession.Terminate();
            }
            m_OutlinerSession = null;
        }

        /// <summary>
        /// Parses the current template and returns the subtemplate with a case-insensitively
        /// matching name; a parse failure or no match gives false and null.
        /// </summary>
        public  bool GetSubTemplate(string name, out TemplateObjectSubTemplate subtemplate)
        {
            subtemplate = null;
            TemplateObject to;

            if (m_TemplateCompiler.Parse(out to))
            {
                foreach (TemplateObjectSubTemplate item in to.Directives.SubTemplates)
                {
                    if (string.Compare(item.Name, name, true) == 0)
                    {
                        subtemplate = item;
                        return true;
                    }
                }
            }

            return false;
        }


        #region IVsFileChangeEvents Members

        public void OnFileChanged(uint grfChange, uint dwFileAttrs)
        {
        }

        #endregion

        #region IVsTextBufferDataEvents Members

        public int OnLoadCompleted(int fReload)
        {
            return 0;
        }

        #endregion

        #region IVsFileChangeEvents Members

        /// <summary>
        /// Runs a refresh only for the first notification after the save command; notifications
        /// with the flag clear are ignored.
        /// </summary>
        public int FilesChanged(uint cChanges, string[] rgpszFile, uint[] rggrfChange)
        {
            if (m_bSaved)
            {
                m_bSaved = false;
                RefreshTemplate();
            }
            return VSConstants.S_OK;
        }

        public int DirectoryChanged(string pszDirectory)
        {

            return VSConstants.S_OK;
        }

        #endregion

        #region IVsHiddenTextClient Members

        public int GetMarkerCommandInfo(IVsHiddenRegion pHidReg, int iItem, string[] pbstrText, uint[] pcmdf)
        {
            return VSConstants.S_OK;
        }

        public int ExecMarkerCommand(IVsHiddenRegion pHidReg, int iItem)
        {
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Unloads the template assemblies when the outlining session ends.
        /// </summary>
        public void OnBeforeSessionEnd()
        {
            if (m_TemplateCompiler != null)
            {
                m_TemplateCompiler.UnloadAssemblies();
            }
        }

        public int MakeBaseSpanVisible(IVsHiddenRegion pHidReg, TextSpan[] pBaseSpan)
        {
            return VSConstants.S_OK;
        }

        public void OnHiddenRegionChange(IVsHiddenRegion pHidReg, HIDDEN_REGION_EVENT EventCode, int fBufferModifiable)
        {
        }

        /// <summary>
        /// Supplies the hidden text itself as the tooltip of a collapsed region.
        /// </summary>
        public int GetTipText(IVsHiddenRegion pHidReg, string[] pbstrText)
        {

            TextSpan ts = new TextSpan();
            TextSpan[] span = new TextSpan[1] { ts };

            ts = new TextSpan();
            span = new TextSpan[1] { ts };
            // The span array is filled by the region, and its first span is read back from the
            // buffer.
            pHidReg.GetSpan(span);
            if (span != null && span.Length > 0)
            {
                string text;
                Lines.GetLineText(span[0].iStartLine, span[0].iStartIndex, span[0].iEndLine, span[0].iEndIndex, out text);
                pbstrText[0] = text;
            }
            return VSConstants.S_OK;
        }

        #endregion

        #region Support Functions

        /// <summary>
        /// Returns the grid's current properties object, which is null until UpdateProperties has
        /// created one.
        /// </summary>
        private PropertyTable GetPropertyObject()
        {
            return m_CurrentInGrid;
        }

        /// <summary>
        /// Appends expansions from one XML file of the form CodeExpansions/CodeExpansion, each with
        /// a Shortcut attribute and a Code child; entries missing either are skipped, and any read
        /// error stops that file silently, keeping entries read so far.
        /// </summary>
        private void LoadExpansions(string xmlDocument)
        {
            try
            {
                if (!File.Exists(xmlDocument))
                {
                    return;
                }

                XmlDocument doc = new XmlDocument();
                // Without a resolver, no external DTDs or entities are fetched while loading.
                doc.XmlResolver = null;
                doc.Load(xmlDocument);
                XmlNodeList expansions = doc.SelectNodes("/CodeExpansions/CodeExpansion");
                foreach (XmlNode expansion in expansions)
                {
                    XmlAttribute shortcutAttr = expansion.Attributes["Shortcut"];
                    if (shortcutAttr != null)
                    {
                        string shortcut = shortcutAttr.Value;
                        XmlNode CodeNode = expansion.SelectSingleNode("Code");
                        if (CodeNode != null)
                        {
                            CodeExpansion ce = new CodeExpansion(shortcut, CodeNode.InnerText);
                            m_Expansions.Add(ce);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads expansions from a folder under the user's application-data path, creating it if
        /// needed, and then from the folder of the executing assembly; the user file loads first,
        /// so its entries win on duplicate shortcuts.
        /// </summary>
        private void LoadExpansions()
        {
            string directory =
            System.Windows.Forms.Application.UserAppDataPath.Replace("\\\\", "\\TemplateEditor");

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            string xmlDocument = directory + "\\expansions.xml";

            this.LoadExpansions(xmlDocument);

            xmlDocument = System.IO.Path.GetDirectoryName(
                System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\expansions.xml";

            this.LoadExpansions(xmlDocument);

        }

        /// <summary>
        /// Linear, case-sensitive search returning the first expansion with the shortcut, or null.
        /// </summary>
        private CodeExpansion FindExpansion(string shortcut)
        {
            foreach (CodeExpansion ce in m_Expansions)
            {
                if (ce.ShortCut == shortcut)
                {
                    return ce;
                }
            }
            return null;
        }


        #region COM Interface related stuff

        /// <summary>
        /// Creates a template instance from the last compile; callers pair this with EndTemplate.
        /// </summary>
        private void StartTemplate(out Jalnora.TemplateEngine.Template template)
        {
            template = m_TemplateCompiler.CreateInstance();
        }

        /// <summary>
        /// Unloads the assemblies the compiler loaded for the instance.
        /// </summary>
        private void EndTemplate()
        {
            m_TemplateCompiler.UnloadAssemblies();
        }

        /// <summary>
        /// Queries the code window's service provider for the service's IUnknown and wraps it in a
        /// managed object; a failing HRESULT throws a COMException naming the service type.
        /// </summary>
        private object GetVsService(Type serviceType)
        {
            Guid service = serviceType.GUID;
            Guid interfaceId = Microsoft.VisualStudio.VSConstants.IID_IUnknown;
            IntPtr obj;
            int hr = m_vsServiceProvider.QueryService(ref service, ref interfaceId, out obj);
            if (Microsoft.VisualStudio.ErrorHandler.Failed(hr))
            {
                throw new COMException(String.Format("Failed to get Service: {0}", serviceType.Name), hr);
            }
            return Marshal.GetObjectForIUnknown(obj);
        }

        #endregion

        #region Outline related stuff
        /// <summary>
        /// Creates the hidden-text session once, with this object as client; later calls reuse it
        /// until TerminateOutliner drops it.
        /// </summary>
        private void InitSession(IVsTextLines lines)
        {
            IVsHiddenTextManager hiddenTextManager = GetVsService(typeof(SVsTextManager)) as IVsHiddenTextManager;
            if (m_OutlinerSession == null)
            {
                hiddenTextManager.CreateHiddenTextSession(0, lines, this, out m_OutlinerSession);
            }
        }

        /// <summary>
        /// An empty list adds nothing; otherwise all regions are copied to an array and added to
        /// the session in one call.
        /// </summary>
        private void HideRegions(ArrayList regions)
        {
            if (regions.Count > 0)
            {
                NewHiddenRegion[] regs = (NewHiddenRegion[])regions.ToArray(typeof(NewHiddenRegion));
                IVsEnumHiddenRegions[] enums = null;
                m_OutlinerSession.AddHiddenRegions(1, regions.Count, regs, enums);
            }
        }

        #endregion


        /// <summary>
        /// Compiles the template, with debug information when it is to be debugged, and lists
        /// the errors in the output window, each at its line of the template.
        /// </summary>
        private void UICompile(bool bDebug)
        {
            // Debug info is set before compiling, so step-into runs get it and normal runs do not.
            m_TemplateCompiler.GenerateDebug = bDebug;
            BatchCompile();
            IVsOutputWindowPane pane = TemplateProject.DefaultOutputWindowPane;
            pane.Clear();
            foreach (object error in m_TemplateCompiler.Errors)
            {
                string message;
                // Errors matching the compiler format are rewritten against the template path,
                // e.g. "C:\T\Orders.dkt(12): error: ; expected"; others are printed unchanged,
                // followed by the total count.
                int line = GetErrorLine(error.ToString(), out message);
                pane.OutputString(line > 0 ? m_Moniker + "(" + line + "): error:" + message + "\n" : error + "\n");
            }
            pane.OutputString("Compile: " + m_TemplateCompiler.Errors.Count + " error(s)\n");
            pane.Activate();
        }

        /// <summary>
        /// Compiles under a lock on the compiler; compile exceptions are swallowed, so callers
        /// inspect the compiler's error list instead.
        /// </summary>
        private void BatchCompile()
        {
            try
            {
                // The open's background compile and a save's synchronous one take turns.
                lock (m_TemplateCompiler)
                    m_TemplateCompiler.Compile();
            }
            catch
            {
            }

        }

        private void events_TaskNavigated(EnvDTE.TaskItem TaskItem, ref bool NavigateHandled)
        {

        }




        #endregion

        #region Extension Functions

        /// <summary>
        /// Maps the target language to a file extension: "C#" to ".cs" and "VB" to ".vb" in any
        /// case; anything else keeps its given case after a dot, e.g. "sql" to ".sql".
        /// </summary>
        private string GetExtension(string language)
        {
            switch (language.ToUpper())
            {
                case "C#":
                    return ".cs";
                case "VB":
                    return ".vb";
                default:
                    return "." + language;
            }
        }

        /**
         * This function update the variables that are declared as Properties in the template
         * */


        private void UpdateProperties()
        {
            // Recompiles synchronously; only an error-free build creates a new instance whose
            // properties object replaces the one in the grid.
            BatchCompile();
            if (m_TemplateCompiler.Errors.Count == 0)
            {
                Jalnora.TemplateEngine.Template template;
                StartTemplate(out template);
                if (template != null)
                {
                    // Carries the grid's current values onto the new properties object before it
                    // becomes the grid object.
                    m_StoredProperties.GetProperties(GetPropertyObject());
                    template.GetTemplateInfo().PropertiesObject = m_StoredProperties.SetProperties(template.GetTemplateInfo().PropertiesObject);
                    m_CurrentInGrid = template.GetTemplateInfo().PropertiesObject;

                }

                EndTemplate();
            }

        }

        /** 
         * This thread ends when the compiling has ended
         * */
        public void MyCallBack(IAsyncResult ar)
        {
            // Completes the asynchronous compile started by AsyncCompile, then republishes the
            // property grid on this callback thread.
            CompilationEnded del = (CompilationEnded)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            del.EndInvoke(ar);
            OnSelectionChange();

        }




        /// <summary>
        /// After a save: recompile and rebuild the property object, publish it, then rescan
        /// template regions before output regions using the current toggle states.
        /// </summary>
        private void RefreshTemplate()
        {
            UpdateProperties();
            OnSelectionChange();
            ArrayList regs = CollapseTemplateCode(Lines, (uint)(m_bTemplateCodeCollapsed ? 0 : 1));
            CollapseOutputCode(Lines, (uint)(m_bOutputCollapsed ? 0 : 1), regs);
        }

        /// <summary>
        /// Last-resort mapping for the aliases int, uint and string; any other name gives null.
        /// </summary>
        private Type GetBasicType(string typename)
        {
            switch (typename)
            {
                case "int": return typeof(Int32);
                case "uint": return typeof(UInt32);
                case "string": return typeof(String);                
            }            
            return null;
        }

        /// <summary>
        /// Registers the assemblies of String, XmlDocument, BusinessFramework and Windows Forms
        /// with the base class's assembly holder and with the lookup table, keyed by full name.
        /// </summary>
        private void LoadAssemblies()
        {
            System.Reflection.Assembly asm = typeof(String).Assembly;
            assemblyHolder.LoadAssembly(asm);
            m_Assemblies.Add(asm.FullName,asm);

            asm = typeof(System.Xml.XmlDocument).Assembly;
            assemblyHolder.LoadAssembly(asm);
            m_Assemblies.Add(asm.FullName, asm);

            asm = typeof(Vallevan.Metadata.BusinessFramework).Assembly;
            assemblyHolder.LoadAssembly(asm);
            m_Assemblies.Add(asm.FullName, asm);

            asm = typeof(System.Windows.Forms.Button).Assembly;
            assemblyHolder.LoadAssembly(asm);
            m_Assemblies.Add(asm.FullName, asm);
        }


        private void ExtractMethod()
        {
        }

        /// <summary>
        /// Reads every line of the buffer and records variable declarations and Property directives
        /// into the shared tables.
        /// </summary>
        private void RefreshVariablesAndProperties()
        {
            string line;
            int iLines = 0;
            IVsTextLines curLines = Lines;
            curLines.GetLineCount(out iLines);
            for (int i = 0; i < iLines; i++)
            {
                int length;
                curLines.GetLengthOfLine(i, out length);
                curLines.GetLineText(i, 0, i, length, out line);
                GetVariables(line);
                GetProperty(line);
            }

        }

        /// <summary>
        /// Tries the last token as a type name; failing that, tries the name that
        /// BaseManager.GetNamespaceName builds from the tokens for each index, returning the first
        /// that resolves as a static-member type.
        /// </summary>
        private Type GetType(ArrayList tokens)
        {
            Type t = GetType((string)tokens[tokens.Count - 1]);
            if (t==null)
            {
                for (int index = 0; index < tokens.Count; index++)
                {
                    StringBuilder sb = BaseManager.GetNamespaceName(tokens, index);
                    t = GetType(sb.ToString());
                    if (t != null)
                    {
                        CompletionSet.JustStatic();
                        return t;
                    }
                }
            }

            return t;
        }

        /// <summary>
        /// Resolves a type name through the cache, then the loaded assemblies, then the basic
        /// aliases; hits are cached and an empty name gives null.
        /// </summary>
        private Type GetType(string typename)
        {
            Type retType=null;
            if (m_Type[typename] != null)
                return (Type)m_Type[typename];

            bool bChecktype = false;
            // Only names without a dot are tried with each import prefix, e.g. "XmlNode" becomes
            // "System.Xml.XmlNode".
            if (typename.IndexOf(".") < 0)
            {
                bChecktype = true;
            }
            if (typename.Length == 0)
                return null;

            // Assemblies are tried in Hashtable order; within one assembly the first import that
            // yields a type wins, then the name as given.
            foreach(System.Reflection.Assembly asm in m_Assemblies.Values)
            {
                if (asm != null)
                {
                    if (bChecktype)
                    {
                        foreach (string import in m_Imports)
                        {
                            string tName = import + "." + typename;
                            retType = asm.GetType(tName);
                            if (retType != null)
                                break;
                        }
                    }
                    if (retType != null)
                        break;
    
                    retType = asm.GetType(typename);
                    if (retType != null)
                        break;

                }       
            }

            if (retType == null)
            {
                retType = GetBasicType(typename);
            }

            if (retType != null)
            {
                m_Type[typename] = retType;
            }
            return retType;
        }

        /// <summary>
        /// Returns true when the word at the caret is not yet a property and the text before it on
        /// the line ends in "&lt;%=" followed only by that expression, which enables the property
        /// command.
        /// </summary>
        private bool GetTemplateProperty(out string varName)
        {
            varName = GetWordUnderCursor();
            if (varName.Length > 0)
            {
                if (m_Properties[varName] != null)
                {
                    return false;
                }

                int iLine;
                int index;
                View.GetCaretPos(out iLine, out index);
                // The text taken ends one character before the caret; a caret at column 0 is
                // treated as column 1, giving an empty string.
                if (index == 0)
                    index = 1;
                string strLineBeforeCaret;
                Lines.GetLineText(iLine, 0, iLine, index - 1, out strLineBeforeCaret);

                if (strLineBeforeCaret == null)
                    return false;

                char[] s = strLineBeforeCaret.ToCharArray();
                bool bFound = false;

                // Scans backwards and stops at index 3, so the "=" must sit at index 3 or later;
                // e.g. "  <%= tota" finds "=" at 4 with "%" and "<" before it.
                for (int i = strLineBeforeCaret.Length - 1; i > 2; i--)
                {
                    if (s[i] == '=')
                    {
                        if (s[i - 1] != '%' || s[i - 2] != '<')
                        {
                            break;
                        }

                        bFound = true;
                        break;
                    }

                    // A space not preceded by "=", or a dot, ends the scan, so member expressions
                    // like "a.b" never qualify.
                    if ((s[i] == ' ' && s[i - 1] != '=') || s[i] == '.')
                    {
                        break;
                    }
                }

                return bFound;

            }
            return false;
        }

        /// <summary>
        /// Matches a "Type name ...;" declaration or a foreach header and records the variable's
        /// type when the name has no dot and the type resolves, e.g. "XmlNode node =
        /// doc.FirstChild;" maps node to XmlNode. The result is true for every line.
        /// </summary>
        private bool GetVariables(string line)
        {
            string variablePattern = @"\s*(?<VarType>[a-zA-Z][a-zA-Z0-9\.]*)\s+(?<VarName>[a-zA-Z][a-zA-Z0-9\.]*)=*.*;$" +
                @"|\s*foreach\s*\(\s*(?<VarType>[a-zA-Z][a-zA-Z0-9\.]*)\s+(?<VarName>[a-zA-Z][a-zA-Z0-9\.]*).*\)$\s*";

            Regex re = new Regex(variablePattern, RegexOptions.IgnoreCase);
            Match m = re.Match(line);

            if (m.Success)
            {
                string type = m.Groups["VarType"].Captures[0].Value;
                string varname = m.Groups["VarName"].Captures[0].Value;
                if (varname.LastIndexOf(".") == -1)
                {
                    Type t = GetType(type);
                    if (t != null)
                    {
                        m_Variables[varname] = t;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Matches a Property directive with Name and Type attributes and maps the name to its
        /// resolved type, which may be null; returns whether the line matched.
        /// </summary>
        private bool GetProperty(string line)
        {
            string propertyPattern = @"\<%@\s+Property\s+Name\s*\=\s*\""(?<Name>.*)\""\s+Type\s*\=\s*\""(?<Type>.*)\""\s*%\>";
            Regex re = new Regex(propertyPattern, RegexOptions.IgnoreCase);
            Match m = re.Match(line);

            if (m.Success)
            {
                string name = m.Groups["Name"].Captures[0].Value;
                string type = m.Groups["Type"].Captures[0].Value;
                m_Properties[name] = this.GetType(type);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the namespace of an Import directive to the prefixes GetType tries; returns whether
        /// the line matched.
        /// </summary>
        private bool GetImport(string line)
        {
            string importPattern = @"\<%@\s+Import\s+Namespace\s*\=\s*\""(?<Name>.*)\""\s*%\>";
            Regex re = new Regex(importPattern, RegexOptions.IgnoreCase);
            Match m = re.Match(line);

            if (m.Success)
            {
                string name = m.Groups["Name"].Captures[0].Value;
                m_Imports.Add(name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads the assembly named by an Assembly directive into the lookup table; a load failure
        /// is only traced and the line still counts as a directive.
        /// </summary>
        private bool GetAssembly(string line)
        {
            string assemblyPattern = @"\<%@\s+Assembly\s+Name\s*\=\s*\""(?<Name>.*)\""\s*%\>";
            Regex re = new Regex(assemblyPattern, RegexOptions.IgnoreCase);
            Match m = re.Match(line);

            if (m.Success)
            {
                string name = m.Groups["Name"].Captures[0].Value;
                try
                {
                    System.Reflection.Assembly asm = System.Reflection.Assembly.Load(name);
                    if (asm != null)
                    {                        
                        m_Assemblies[name] = asm;
                    }
                }
                catch
                {
                    Trace.WriteLine("Could not load assembly: " + name);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any line whose trimmed text starts with "&lt;%@" counts as a directive.
        /// </summary>
        private bool IsDirective(string line)
        {
            string text = line.Trim();
            if (text.StartsWith("<%@"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Extracts the line number and description from a compiler error such as "x.cs(12,5):
        /// error CS1002: ; expected", giving 12 and " ; expected"; a non-matching message returns 0
        /// with a null description.
        /// </summary>
        private int GetErrorLine(string errorMessage, out string messageError)
        {

            string patternError = @"(?<1>.*\.*)\((?<2>\d*)\,*(?<3>\d*)\)\: error\s(?<4>.*)\:(?<5>.*)";
            messageError = null;
            /*
             * Group 1 --> File Name
             * Group 2 --> Line
             * Group 3 --> Column 
             * Group 4 --> Error Cod
             * Group 5 --> Error Description 
             * */
            int line;
            Regex re = new Regex(patternError, RegexOptions.IgnoreCase);
            Match m = re.Match(errorMessage);


            if (m.Success)
            {

                string lineString = m.Groups[2].Captures[0].Value;
                messageError = m.Groups[5].Captures[0].Value;

                line = Convert.ToInt32(lineString);
                return line;
            }


            return 0;
        }

        private void IgnoreChanges(bool ignore)
        {
            m_bIgnore = ignore;
        }

        /// <summary>
        /// Scans every line, tracking the leading directive block and collecting collapsible
        /// regions for code blocks between "&lt;%" and "%&gt;", which may span lines. Expression
        /// and directive openers never start a region. Adjacent blocks with only whitespace between
        /// them merge into one region.
        /// </summary>
        private ArrayList GetTemplateCodeRegions(IVsTextLines lines, uint iState)
        {
            string line;
            int iLines = 0;
            ArrayList regions = new ArrayList();

            lines.GetLineCount(out iLines);
            int iCurrentRegionStartLine = -1;
            int iCurrentRegionStartIndex = -1;
            int iStartIndex = 0;
            int iEndIndex = 0;
            bool bGatheringMembers = false;
            string regionName = "";
            bool bAddToLastRegion = false;
            // True while still inside the leading block of directives and blank lines; the first
            // other line ends it for good.
            bool bDirectives=true;
            for (int i = 0; i < iLines; i++)
            {
                int length;
                lines.GetLengthOfLine(i, out length);
                lines.GetLineText(i, 0, i, length, out line);
                // Short-circuit evaluation means only the first matching directive handler runs,
                // and each one also updates its shared table as a side effect.
                if (GetProperty(line) || GetAssembly(line) || GetImport(line) || IsDirective(line) || line.Trim().Length == 0)
                {
                    if (bDirectives)
                    {
                        m_LastDirectiveLine = i;
                    }
                   
                }
                else
                {
                    bDirectives = false;
                }

                GetVariables(line);

                int currentIndex = 0;
                iStartIndex = 0;
                iEndIndex = 0;

                // Each pass finds the next opener and closer from currentIndex; the loop ends when
                // neither remains on the line.
                while ((iStartIndex != -1) || (iEndIndex != -1))
                {
                    iStartIndex = GetStartIndex(line, currentIndex);
                    iEndIndex = GetEndIndex(line, currentIndex);

                    // A closer ends the region being gathered, which may have been opened on an
                    // earlier line.
                    if (iEndIndex >= 0)
                    {

                        if (bGatheringMembers)
                        {
                            bGatheringMembers = false;
                            bAddToLastRegion = AddRegion(iState, regions, iCurrentRegionStartLine, iCurrentRegionStartIndex, iEndIndex, regionName, bAddToLastRegion, i);
                        }
                    }
                    if (iStartIndex >= 0 && !bGatheringMembers)
                    {
                        iCurrentRegionStartLine = i;
                        iCurrentRegionStartIndex = iStartIndex;
                        // Text after "//" on the opening line becomes the region's banner, e.g.
                        // "<% // Header" gives " Header".
                        int iNewStartIndex = line.IndexOf("//", iStartIndex + 1);
                        if (iNewStartIndex > 0)
                        {
                            regionName = line.Substring(iNewStartIndex + 2);
                        }
                        else
                        {
                            regionName = "";
                        }

                        if (regions.Count >= 1 && !bAddToLastRegion)
                        {
                            NewHiddenRegion prevRegion = (NewHiddenRegion)regions[regions.Count - 1];
                            string value;
                            lines.GetLineText(prevRegion.tsHiddenText.iEndLine, prevRegion.tsHiddenText.iEndIndex, i, iStartIndex, out value);
                            // Only whitespace between the previous region's end and this "<%"
                            // marks this block to be merged into that region when it closes.
                            if (value.Trim().Length == 0)
                            {
                                bAddToLastRegion = true;
                            }
                            else
                            {
                                bAddToLastRegion = false;

                            }
                        }
                        bGatheringMembers = true;
                    }
                    // Scanning resumes one past the later marker found. When a region was just
                    // opened before a "%>" on the same line, it resumes one past the "<%" instead,
                    // so that "%>" closes it. Example: "<% x %>" is one region from 0 to 7.
                    currentIndex = (bGatheringMembers && iStartIndex >= 0 && iEndIndex > iStartIndex) ? iStartIndex + 1 : Math.Max(iStartIndex, iEndIndex) + 1;
                }
            }
            // Regions are returned in buffer order with the state passed in.
            return regions;
        }



        private static int GetEndIndex(string data, int iStartIndex)
        {
            return data.IndexOf("%>", iStartIndex);

        }

        /// <summary>
        /// Returns the index of the next "&lt;%", or -1 when it is followed by "=" or "@", so
        /// expressions and directives never open a template-code region.
        /// </summary>
        private static int GetStartIndex(string data, int iStartIndex)
        {
            iStartIndex = data.IndexOf("<%", iStartIndex);
            if ((iStartIndex + 2) < data.Length)
            {
                string text = data.Substring(iStartIndex + 2, 1);
                if (((text == "=") || (text == "@")))
                {
                    iStartIndex = -1;
                }
            }
            return iStartIndex;

        }

        /// <summary>
        /// Adds a region that ends just past the "%&gt;", with the banner defaulting to "Template
        /// Code", or, when merging, extends the last region to the new end. Always returns false so
        /// the next block starts unmerged.
        /// </summary>
        private static bool AddRegion(uint iState, ArrayList regions, int iCurrentRegionStartLine, int iCurrentRegionStartIndex, int iEndIndex, string regionName, bool bAddToLastRegion, int iEndLine)
        {

            NewHiddenRegion hiddenRegion;
            if (!bAddToLastRegion)
            {
                hiddenRegion = new NewHiddenRegion();
                hiddenRegion.dwState = 0;
                hiddenRegion.iType = (int)HIDDEN_REGION_TYPE.hrtCollapsible;
                hiddenRegion.pszBanner = regionName.Length == 0 ? "Template Code" : regionName;
                TextSpan span = new TextSpan();
                span.iStartIndex = iCurrentRegionStartIndex;
                span.iStartLine = iCurrentRegionStartLine;
                // Adding 2 covers the two characters of "%>", e.g. a closer at index 5 gives an
                // end index of 7.
                span.iEndIndex = iEndIndex + 2;
                span.iEndLine = iEndLine;
                hiddenRegion.tsHiddenText = span;
                hiddenRegion.dwState = iState;
            }
            else
            {
                // The last region is removed and re-added after its end is moved, so it stays last
                // in the list.
                hiddenRegion = (NewHiddenRegion)regions[regions.Count - 1];
                hiddenRegion.tsHiddenText.iEndIndex = iEndIndex + 2;
                hiddenRegion.tsHiddenText.iEndLine = iEndLine;
                regions.RemoveAt(regions.Count - 1);
                bAddToLastRegion = false;
            }
            regions.Add(hiddenRegion);
            return bAddToLastRegion;
        }

        /// <summary>
        /// Watches the template file for attribute, time and size changes with this object as sink;
        /// skipped while a cookie is already held.
        /// </summary>
        private void AdviseFileChange()
        {
            if (m_changeEvents == 0)
            {
                IVsFileChangeEx fileChange = (IVsFileChangeEx)GetVsService(typeof(SVsFileChangeEx));
                uint grfFilter = ((uint)((_VSFILECHANGEFLAGS.VSFILECHG_Attr | _VSFILECHANGEFLAGS.VSFILECHG_Time) | _VSFILECHANGEFLAGS.VSFILECHG_Size));
                fileChange.AdviseFileChange(m_Moniker, grfFilter, this, out m_changeEvents);
            }
        }

        /// <summary>
        /// Releases the file watch and clears the cookie so a later advise registers again.
        /// </summary>
        private void UndaviseFileChange()
        {
            if (m_changeEvents != 0)
            {
                IVsFileChangeEx fileChange = (IVsFileChangeEx)GetVsService(typeof(SVsFileChangeEx));
                fileChange.UnadviseFileChange(m_changeEvents);
                m_changeEvents = 0;
            }
        }

        /// <summary>
        /// Opens an existing file through the shell with the default view and shows its frame;
        /// missing files are ignored, and a failing open throws.
        /// </summary>
        private void OpenFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                IVsUIShellOpenDocument shell = (IVsUIShellOpenDocument)TemplateProject.Package.GetUIService(typeof(SVsUIShellOpenDocument));
                if (shell != null)
                {
                    Guid guidViewNil = Guid.Empty;
                    Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP;
                    IVsUIHierarchy pHier;
                    Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame pFrame;
                    uint itemID;
                    ErrorHandler.ThrowOnFailure(shell.OpenDocumentViaProject(fileName, ref guidViewNil, out ppSP, out pHier, out itemID, out pFrame));
                    if (pFrame != null)
                    {
                        pFrame.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when no business framework is loaded yet: for each solution project of the
        /// given kind whose framework file exists, loads that assembly as the current framework.
        /// Each such project replaces the value, so the last one loaded stays, and load errors are
        /// shown in message boxes.
        /// </summary>
        private void InitializeBuisnessFramework()
        {
            if (BusinessFramework.CurrentBusinessFramework == null)
            {
                Solution solution = DTEManager.DTE.Solution;
                if (solution != null)
                {                    
                    foreach (Project proj in solution.Projects)
                    {                                          
                        if (proj.Kind == "{EBAB3690-00C2-11d2-B349-00C04FB6C6FF}")
                        {
                            try
                            {
                                DKLProject dklProject = proj.Object as DKLProject;                               
                                if (File.Exists(dklProject.FrameworkPath))
                                {
                                    FileInfo frameworkPath = new FileInfo(dklProject.FrameworkPath);                                    
                                    try
                                    {
                                        BusinessFramework.CurrentBusinessFramework = new BusinessFramework(ReflectionAssemblyHelper.LoadLocalAssembly(
                                            System.IO.Path.GetFileNameWithoutExtension(frameworkPath.FullName),
                                            System.IO.Path.GetDirectoryName(frameworkPath.FullName)), true, frameworkPath.FullName);
                                    }
                                    catch (Exception e)
                                    {
                                        System.Windows.Forms.MessageBox.Show(e.Message);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                              System.Windows.Forms.MessageBox.Show(e.Message);
                            }                                                        
                        }

                        
                    }
                }
            }
        }
        #endregion


        #region IVsExpansionClient Members

        /// <summary>
        /// Clears the session so TAB, BACKTAB and RETURN return to normal handling.
        /// </summary>
        public int EndExpansion()
        {
            expansionSession = null;
            return 0;
        }

        public int FormatSpan(IVsTextLines pBuffer, TextSpan[] ts)
        {
            return 0;
        }

        public int GetExpansionFunction(MSXML.IXMLDOMNode xmlFunctionNode, string bstrFieldName, out IVsExpansionFunction pFunc)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Every snippet kind is accepted in every span.
        /// </summary>
        public int IsValidKind(IVsTextLines pBuffer, TextSpan[] ts, string bstrKind, out int pfIsValidKind)
        {
            pfIsValidKind = 1; //true
            return 0;
        }

        public int IsValidType(IVsTextLines pBuffer, TextSpan[] ts, string[] rgTypes, int iCountTypes, out int pfIsValidType)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int OnAfterInsertion(IVsExpansionSession pSession)
        {
            return 0;
        }

        public int OnBeforeInsertion(IVsExpansionSession pSession)
        {
            return 0;
        }

        /// <summary>
        /// Inserts the snippet chosen in the picker at the caret.
        /// </summary>
        public int OnItemChosen(string pszTitle, string pszPath)
        {
            InsertSnippet(pszTitle, pszPath);
            return 0;
        }

        /// <summary>
        /// Inserts the named snippet as a zero-length span at the caret and keeps the returned
        /// session for field navigation.
        /// </summary>
        private void InsertSnippet(string pszTitle, string pszPath)
        {
            TextSpan ts = new TextSpan();
            int iLine, iCol;
            View.GetCaretPos(out iLine, out iCol);
            ts.iStartLine = iLine; ts.iStartIndex = iCol; ts.iEndLine = iLine; ts.iEndIndex = iCol;
            expansion.InsertNamedExpansion(pszTitle, pszPath, ts, this, LANGUAGE_GUID, 1, out expansionSession);
        }

        public int PositionCaretForEditing(IVsTextLines pBuffer, TextSpan[] ts)
        {
            return 0;
        }

        #endregion
    }
}
