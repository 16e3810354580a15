/*
 * Acts as a command filter on a text view and adds member completion lists and method tips for
 * expressions typed into the buffer. Exec lets each keystroke reach the next command target first,
 * then reacts in OnChar. A dot lists the members of the resolved type, namespace or class; an
 * opening parenthesis resolves the called method and opens the tip window; commas and caret moves
 * update the highlighted parameter. Words under the caret arrive as token lists with the leftmost
 * word last. ResolveType resolves nothing here, so type-based features need an override, while
 * namespaces and classes are looked up in assemblyHolder.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IObjectWithSite = Microsoft.VisualStudio.OLE.Interop.IObjectWithSite;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using IOleCommandTarget = Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
using CLSCTX = Microsoft.VisualStudio.OLE.Interop.CLSCTX;
using OLECMD = Microsoft.VisualStudio.OLE.Interop.OLECMD;
using OLECMDF = Microsoft.VisualStudio.OLE.Interop.OLECMDF;
using OLECMDTEXT = Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT;
using OLECMDEXECOPT = Microsoft.VisualStudio.OLE.Interop.OLECMDEXECOPT;
using System.Text;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using ValleVan.TemplateProject.Editors;
using ValleVan.TemplateProject.BufferSpecific;
using Jalnora.Common.Intellitips;
using VSConstants = Microsoft.VisualStudio.VSConstants;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;

namespace ValleVan.TemplateProject.ToolWindows
{
    public class BaseManager : IOleCommandTarget
    {
        #region fields
        private Microsoft.VisualStudio.TextManager.Interop.IVsTextView m_View;
        private Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer m_Buffer;
        private Microsoft.VisualStudio.TextManager.Interop.IVsTextLines m_Lines;
        /// <summary>
        /// Next handler in the view's command chain; QueryStatus and Exec forward to it without a
        /// null check, so it must be assigned before commands arrive.
        /// </summary>
        public Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget NextCommandTarget;
        private Microsoft.VisualStudio.TextManager.Interop.IVsMethodTipWindow m_TipWindow;
        /// <summary>
        /// Data shown in the tip window: the member name, its type and the current parameter; it
        /// also records whether the tip is displayed.
        /// </summary>
        private DkMethodInfo m_MethodData;
        #endregion

        /// <summary>
        /// Source for namespace and class lookups by dotted name, used when the word does not
        /// resolve as a typed expression.
        /// </summary>
        protected DKLAssembly assemblyHolder = new DKLAssembly();

        #region constructor

        public BaseManager(Microsoft.VisualStudio.TextManager.Interop.IVsTextView view, Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer buff)
        {
            this.m_View = view;
            this.m_Buffer = buff;
            // Null when the buffer does not expose IVsTextLines; the line-reading methods below
            // rely on it.
            this.m_Lines = buff as Microsoft.VisualStudio.TextManager.Interop.IVsTextLines;
            this.m_MethodData = new DkMethodInfo(this.m_View, this);
        }
        #endregion


        #region Accessor Method
        public Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer Buffer
        {
            get
            {
                return this.m_Buffer;
            }
        }
        public Microsoft.VisualStudio.TextManager.Interop.IVsTextLines Lines
        {
            get
            {
                return this.m_Lines;
            }
        }
        public Microsoft.VisualStudio.TextManager.Interop.IVsTextView View
        {
            get
            {
                return this.m_View;
            }
        }

        private IVsMethodTipWindow TipWindow
        {
            get
            {
                if (this.m_TipWindow != null)
                    return this.m_TipWindow;

                // On first access, creates the tip window through the local registry and links it
                // with m_MethodData in both directions; later accesses return the cached instance.
                ILocalRegistry localRegistry = (ILocalRegistry)TemplateProject.Package.GetUIService(typeof(SLocalRegistry));
                Guid IID_IVsTipWindow = new Guid("794767F6-538A-4CD3-B29E-6C76C79A7C9C");
                IntPtr ivsTipWindowObj = IntPtr.Zero;
                localRegistry.CreateInstance(new Guid("261A5572-C649-11d0-A8DF-00A0C921A4D2"), null, ref IID_IVsTipWindow, (uint)CLSCTX.CLSCTX_INPROC_SERVER, out ivsTipWindowObj);
                this.m_TipWindow = Marshal.GetObjectForIUnknown(ivsTipWindowObj) as IVsMethodTipWindow;

                this.m_TipWindow.SetMethodData(this.m_MethodData);
                this.m_MethodData.SetTipWindow(this.m_TipWindow);
                return this.m_TipWindow;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Walks the member chain of the word before '(' to find the called member. tokens[Count-1]
        /// is the leftmost word and tokens[0] is the member being called. offset skips the words
        /// that ResolveType consumed: one word, or every segment of the full name when the word
        /// starts with it. Example: if tokens Parse, DateTime, System resolve to System.DateTime,
        /// offset is 2 and only Parse is looked up.
        /// </summary>
        public virtual bool UpdateMethodInfo(ArrayList tokens)
        {
            Type typ;
            if (ResolveType(tokens, out typ))
            {
                Type actType = typ;
                String[] toks = typ.FullName.Split('.');
                int offset = 1;
                if (tokens[tokens.Count - 1].Equals(toks[0]))
                {
                    offset = toks.Length;
                }

                MemberInfo mInfo = null;
                for (int i = tokens.Count - 1 - offset; i >= 0; --i)
                {
                    // Each name is tried as a method first and then as a property; a name that is
                    // neither ends with false. At i == 0, a method leaves actType as its declaring
                    // type rather than its return type.
                    MethodInfo mret = FindMethod((string)tokens[i], actType);
                    if (mret == null)
                    {
                        // try the properties
                        PropertyInfo pinfo = actType.GetProperty((string)tokens[i]);
                        if (pinfo == null)
                            return false;
                        actType = pinfo.PropertyType;
                        mInfo = pinfo;
                    }
                    else
                    {
                        if (i > 0)
                            actType = mret.ReturnType;
                        mInfo = mret;
                    }
                }
                // The last member found is stored even when it is a property, but the result is
                // true only for a method.
                this.m_MethodData.MethodInfoName = mInfo.Name;
                this.m_MethodData.Type = actType;
                this.m_MethodData.UpdateInfo(GetMethodsFlags());
                return (mInfo as MethodInfo != null);
            }
            return false;
        }

        /// <summary>
        /// The base returns the current shared CompletionSet.MethodsFlags, so callers that assign
        /// it back leave it unchanged unless an override returns other flags.
        /// </summary>
        public virtual BindingFlags GetMethodsFlags()
        {
            return CompletionSet.MethodsFlags;
        }

        protected string GetTextBeforeCaret()
        {
            return BufferUtils.GetTextBeforeCaret(this.m_View, this.m_Lines);
        }

        protected bool GetCurrentWord(out ArrayList tokensInWord)
        {
            return BufferUtils.GetCurrentWord(out tokensInWord, this.m_View, this.m_Lines);
        }

        /// <summary>
        /// Same walk as UpdateMethodInfo, except that every step, including the last, moves to the
        /// member's return or property type and switches the shared completion mode to instance
        /// members. Example: Now, DateTime, System goes from DateTime through the Now property to
        /// DateTime.
        /// </summary>
        public virtual bool ProcessAsType(ArrayList tokens, out Type typ)
        {
            if (this.ResolveType(tokens, out typ))
            {
                Type actType = typ;
                String[] toks = typ.FullName.Split('.');
                int offset = 1;
                if (tokens[tokens.Count - 1].Equals(toks[0]))
                    offset = toks.Length;
                for (int i = tokens.Count - 1 - offset; i >= 0; --i)
                {
                    MethodInfo mret = FindMethod((string)tokens[i], actType);
                    if (mret == null)
                    {
                        // try the properties
                        PropertyInfo pinfo = actType.GetProperty((string)tokens[i]);
                        if (pinfo == null)
                            return false;
                        actType = pinfo.PropertyType;
                        CompletionSet.JustInstance();
                    }
                    else
                    {
                        actType = mret.ReturnType;
                        CompletionSet.JustInstance();
                    }
                }
                typ = actType;
            }
            return typ != null;
        }

        /// <summary>
        /// Hook that resolves the leftmost words to a type; the base resolves nothing, so
        /// ProcessAsType and UpdateMethodInfo fail until it is overridden.
        /// </summary>
        public virtual bool ResolveType(System.Collections.ArrayList tokens, out Type typ)
        {
            typ = null;
            return false;
        }

        /// <summary>
        /// Tries the word as a typed expression, then as a namespace, then as a class, and shows
        /// the first match; a class match lists static members only, and no match shows nothing.
        /// </summary>
        private void ShowCompletion()
        {
            ArrayList tokensInWord;
            if (this.GetCurrentWord(out tokensInWord))
            {
                CompletionSet completionSet = new CompletionSet(this.m_View);
                CompletionSet.MethodsFlags = this.GetMethodsFlags();

                Type typ;
                if (this.ProcessAsType(tokensInWord, out typ))
                {
                    completionSet.UpdateContext(typ);
                    m_View.UpdateCompletionStatus(completionSet, 0);
                    return;
                }

                IDKLNamespace ns;
                if (this.ProcessAsNamesapce(tokensInWord, out ns))
                {
                    completionSet.UpdateContext(assemblyHolder, ns);
                    m_View.UpdateCompletionStatus(completionSet, 0);
                    return;
                }

                IDKLType dklType;
                if (this.ProcessAsClass(tokensInWord, out dklType))
                {
                    CompletionSet.JustStatic();
                    completionSet.UpdateContext(dklType);
                    m_View.UpdateCompletionStatus(completionSet, 0);
                    return;
                }
            }
        }



        protected static StringBuilder GetNamespaceName(ArrayList tokens)
        {
            return GetNamespaceName(tokens, 0);
        }
        /// <summary>
        /// Joins tokens from the last index down to start with dots, which restores source order:
        /// c, b, a gives "a.b.c", and with start 1 gives "a.b".
        /// </summary>
        protected static StringBuilder GetNamespaceName(ArrayList tokens, int start)
        {
            StringBuilder nsName = new StringBuilder();
            for (int i = tokens.Count - 1; i >= start; i--)
            {
                nsName.Append((string)tokens[i]);
                nsName.Append(i == start ? "" : ".");
            }
            return nsName;

        }


        private bool ProcessAsNamesapce(ArrayList tokens, out IDKLNamespace ns)
        {
            string nsName = GetNamespaceName(tokens).ToString();
            ns = this.assemblyHolder.GetNamespace(nsName);
            return ns != null;
        }

        private bool ProcessAsClass(ArrayList tokens, out IDKLType typ)
        {
            string typName = GetNamespaceName(tokens).ToString();
            typ = this.assemblyHolder.GetDKLType(typName);
            return typ != null;
        }

        /// <summary>
        /// Shows the candidates in complete-word mode only when there is at least one.
        /// </summary>
        public void CompleteWord()
        {
            Microsoft.VisualStudio.TextManager.Interop.IVsCompletionSet compSet;
            ArrayList tokensInWord;
            if (this.GetCurrentWord(out tokensInWord))
            {
                compSet = this.UpdateCompletionSet(tokensInWord);
                if (compSet.GetCount() > 0)
                    this.View.UpdateCompletionStatus(compSet, (uint)UpdateCompletionFlags.UCS_COMPLETEWORD);
            }
        }

        /// <summary>
        /// Hook for the complete-word command; the base ignores the tokens and only applies the
        /// method flags.
        /// </summary>
        public virtual Microsoft.VisualStudio.TextManager.Interop.IVsCompletionSet UpdateCompletionSet(ArrayList tokens)
        {
            CompletionSet completionSet = new ValleVan.TemplateProject.Editors.CompletionSet(this.m_View);
            CompletionSet.MethodsFlags = this.GetMethodsFlags();

            return completionSet;
        }

        /// <summary>
        /// Public instance or static methods, including inherited ones, are searched with a
        /// case-sensitive name. An overloaded name makes GetMethod throw AmbiguousMatchException,
        /// so the first method with that name from GetMethods is used instead; no match gives null.
        /// </summary>
        public static MethodInfo FindMethod(string methodName, Type typ)
        {
            MethodInfo mret = null;
            try
            {
                mret = typ.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            }
            catch (AmbiguousMatchException)
            {
                foreach (MethodInfo mi in
                    typ.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
                {
                    if (mi.Name == methodName)
                        return mi;
                }
            }
            return mret;
        }

        /// <summary>
        /// Any exception from the view or buffer, including one caused by a null m_Lines, yields an
        /// empty string.
        /// </summary>
        protected string GetCurrentLine()
        {
            string lineText = "";
            int iLine;
            int iCol;
            try
            {
                this.m_View.GetCaretPos(out iLine, out iCol);
                int result;
                this.m_Lines.GetLengthOfLine(iLine, out result);
                this.m_Lines.GetLineText(iLine, 0, iLine, result, out lineText);
            }
            catch (Exception)
            {
            }
            return lineText;
        }

        /// <summary>
        /// Selects the next $...$ placeholder, including both $ signs. Only the first line starts
        /// at col, and a line whose length does not exceed col is skipped. Example: in "Name =
        /// $name$;" the markers are at 7 and 12, so 7 to 13 is selected; a $ at column 0 does not
        /// match, because the test is phStart &gt; 0.
        /// </summary>
        public bool FindNextPlaceHolder(int line, int col)
        {
            int count;
            this.m_Buffer.GetLineCount(out count);

            for (int i = line; i < count; i++)
            {
                int length;
                this.m_Lines.GetLengthOfLine(i, out length);
                string lineText;
                this.m_Lines.GetLineText(i, 0, i, length, out lineText);

                if (col < length)
                {
                    int phStart = lineText.IndexOf("$", col);
                    if (phStart > 0)
                    {
                        int phEnd = lineText.IndexOf("$", phStart + 1);
                        this.m_View.SetCaretPos(i, phStart);
                        this.m_View.SetSelection(i, phStart, i, phEnd + 1);
                        return true;
                    }
                }
                col = 0;

            }

            return false;
        }
        #endregion 

        #region IOleCommandTarget Members

        /// <summary>
        /// Only commands from this standard editor command group are inspected; all other commands
        /// go straight to the next target.
        /// </summary>
        protected static Guid guidVStd2K = new Guid("{0x1496A755, 0x94DE, 0x11D0, {0x8C, 0x3F, 0x00, 0xC0, 0x4F, 0xC2, 0xAA, 0xE2}}");
        public virtual int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            return this.NextCommandTarget.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }
        public virtual int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            int returnCode;
            if (pguidCmdGroup == guidVStd2K)
            {
                VSConstants.VSStd2KCmdID f = (VSConstants.VSStd2KCmdID)nCmdID;
                switch (f)
                {
                    case VSConstants.VSStd2KCmdID.RETURN:
                        break;
                    case VSConstants.VSStd2KCmdID.TAB:
                        break;
                    case VSConstants.VSStd2KCmdID.BACKTAB:
                        break;
                    case VSConstants.VSStd2KCmdID.DELETE:
                        break;
                    case VSConstants.VSStd2KCmdID.SCROLLDN:
                        break;
                    case VSConstants.VSStd2KCmdID.BACKSPACE:
                    case VSConstants.VSStd2KCmdID.LEFT:
                    case VSConstants.VSStd2KCmdID.LEFT_EXT:
                    case VSConstants.VSStd2KCmdID.RIGHT:
                    case VSConstants.VSStd2KCmdID.RIGHT_EXT:
                        // While a tip is shown, the next target runs the edit or caret move first,
                        // so the caret is already in its new place before the parameter is
                        // recounted; S_OK is returned instead of the next target's result.
                        if (m_MethodData.IsDisplayed())
                        {
                            this.NextCommandTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
                            this.UpdateParameterPosition((UInt16)32);
                            this.m_View.UpdateTipWindow((IVsTipWindow)this.TipWindow, (uint)TipWindowFlags.UTW_CONTEXTCHANGED);
                            return VSConstants.S_OK;
                        }
                        else
                            break;
                    case VSConstants.VSStd2KCmdID.COMPLETEWORD:
                        // After the list is shown, the command is still forwarded.
                        this.CompleteWord();
                        break;
                    case VSConstants.VSStd2KCmdID.TYPECHAR:
                        // The next target inserts the character before OnChar runs, so the word
                        // under the caret already includes it. The variant is read as a UInt16;
                        // any exception during conversion or in OnChar is swallowed.
                        returnCode = this.NextCommandTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
                        try
                        {
                            object obj = Marshal.GetObjectForNativeVariant(pvaIn);
                            UInt16 typedChar = (UInt16)obj;
                            OnChar(typedChar);
                        }
                        catch
                        {
                        }
                        return returnCode;
                }
            }

            return this.NextCommandTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }

        //here we compute (again) the number of parameters the function has
        public void UpdateParameterPosition(UInt16 c)
        {
            // Counts commas at nesting depth zero between the call's "(" and the caret on the
            // caret line. Example: for "Foo(a, Bar(b, c), d" the commas inside Bar(...) are
            // skipped, and the scan stops at Foo's "(" with 2, the zero-based index of d. The
            // argument c is not used.
            int iParameterCount = 0;
            if (m_View != null)
            {
                int iLine;
                int iCol;
                this.m_View.GetCaretPos(out iLine, out iCol);
                string lineText;
                this.m_Lines.GetLineText(iLine, 0, iLine, iCol, out lineText);
                char[] chArr = lineText.ToCharArray();
                int brackets = 0;
                for (int i = lineText.Length - 1; i >= 0; i--)
                {
                    if (chArr[i] == (char)',' && brackets == 0)
                        iParameterCount++;
                    if (chArr[i] == (char)')')
                        brackets++;
                    if (chArr[i] == (char)'(')
                    {
                        brackets--;
                        if (brackets < 0)
                            break;
                    }
                }
            }
            m_MethodData.SetCurrentParameter(iParameterCount);
        }

        protected virtual void Refresh()
        {
        }

        /// <summary>
        /// Runs after the character is inserted; '-', '+', '*' and characters without a case do
        /// nothing.
        /// </summary>
        public virtual void OnChar(UInt16 a)
        {
            ArrayList tokensInWord;

            switch (a)
            {
                case (UInt16)'.':
                    this.Refresh();
                    this.ShowCompletion();
                    break;
                case (UInt16)'(':
                    if (this.GetCurrentWord(out tokensInWord))
                    {
                        if (this.UpdateMethodInfo(tokensInWord))
                        {
                            this.m_View.UpdateTipWindow((IVsTipWindow)this.TipWindow, (uint)TipWindowFlags.UTW_CONTEXTCHANGED);
                            this.m_MethodData.SetDisplay(true);
                        }
                    }
                    break;
                case (UInt16)')':
                    // ')' refreshes the tip content without hiding it.
                    this.m_View.UpdateTipWindow((IVsTipWindow)this.TipWindow, (uint)TipWindowFlags.UTW_CONTENTCHANGED);
                    break;
                case (UInt16)'-':
                case (UInt16)'+':
                case (UInt16)'*':
                    break;
                case (UInt16)',':
                    if (this.m_MethodData.IsDisplayed())
                    {
                        this.UpdateParameterPosition(a);
                        this.m_View.UpdateTipWindow((IVsTipWindow)this.TipWindow, (uint)TipWindowFlags.UTW_CONTEXTCHANGED);
                    }
                    break;
            }
        }

        public virtual string GetPostFixFor(string name)
        {
            return "";
        }
        #endregion
    }
}
