// Stand-in for Visual Studio (devenv.exe): the core text editor's buffer, code window and text view
// (a WinForms text box), with the command filter chain, completion lists, hidden-text sessions and
// the code snippets (expansions) of the languages the packages register; only the members this
// project calls do work, the others throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VisualStudio.StandIn
{
	/// <summary>
	/// The lines of a document; Changed is raised after every edit, and the line events sinks
	/// advised on its connection point hear of each edit's span.
	/// </summary>
	public class TextBuffer : IVsTextLines, IVsTextBuffer, IObjectWithSite, IVsPersistDocData, IConnectionPointContainer, IConnectionPoint, IVsExpansion
	{
		private List<string> lines = new List<string> { "" };
		private List<IVsTextLinesEvents> sinks = new List<IVsTextLinesEvents>();
		private string fileName;

		public event EventHandler Changed;

		public string Text
		{
			get { return string.Join("\n", lines.ToArray()); }
			set
			{
				lines = new List<string>((value ?? "").Replace("\r\n", "\n").Split('\n'));
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}

		public int LineCount
		{
			get { return lines.Count; }
		}

		public string Line(int line)
		{
			return lines[line];
		}

		/// <summary>
		/// The text between two positions (line, index).
		/// </summary>
		public string GetText(int startLine, int startIndex, int endLine, int endIndex)
		{
			if (startLine < 0 || startLine >= lines.Count)
				return null;
			endLine = Math.Min(endLine, lines.Count - 1);
			StringBuilder text = new StringBuilder();
			for (int i = startLine; i <= endLine; i++)
			{
				string line = lines[i];
				int from = i == startLine ? Math.Min(Math.Max(startIndex, 0), line.Length) : 0;
				int to = i == endLine ? Math.Min(Math.Max(endIndex, 0), line.Length) : line.Length;
				if (to > from)
					text.Append(line, from, to - from);
				if (i < endLine)
					text.Append("\r\n");
			}
			return text.ToString();
		}

		/// <summary>
		/// Replaces the text between two positions.
		/// </summary>
		public void Replace(int startLine, int startIndex, int endLine, int endIndex, string text)
		{
			string before = lines[startLine].Substring(0, Math.Min(startIndex, lines[startLine].Length));
			string after = lines[endLine].Substring(Math.Min(endIndex, lines[endLine].Length));
			string[] inserted = (before + text.Replace("\r\n", "\n") + after).Split('\n');
			lines.RemoveRange(startLine, endLine - startLine + 1);
			lines.InsertRange(startLine, inserted);
			if (Changed != null)
				Changed(this, EventArgs.Empty);
			TextLineChange change = new TextLineChange();
			change.iStartLine = startLine;
			change.iStartIndex = startIndex;
			change.iOldEndLine = endLine;
			change.iOldEndIndex = endIndex;
			change.iNewEndLine = startLine + inserted.Length - 1;
			change.iNewEndIndex = lines[change.iNewEndLine].Length - after.Length;
			foreach (IVsTextLinesEvents sink in sinks.ToArray())
				sink.OnChangeLineText(new TextLineChange[] { change }, 1);
		}

		/// <summary>
		/// The buffer's only connection point is that of its line events.
		/// </summary>
		void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(IVsTextLinesEvents).GUID)
				Marshal.ThrowExceptionForHR(unchecked((int)0x80040200));
			ppCP = this;
		}

		void IConnectionPoint.Advise(object pUnkSink, out uint pdwCookie)
		{
			// A sink can never be taken off again, because Unadvise throws here. Visual Studio's
			// connection point stops calling the sink of the returned cookie.
			sinks.Add((IVsTextLinesEvents)pUnkSink);
			pdwCookie = (uint)sinks.Count;
		}

		/// <summary>
		/// Inserts the snippet of that title from the snippet file at the position, its literals
		/// replaced by their defaults. No session is opened: the inserted fields are not tracked.
		/// </summary>
		int IVsExpansion.InsertNamedExpansion(string bstrTitle, string bstrPath, TextSpan tsInsertPos, IVsExpansionClient pExpansionClient, Guid guidLang, int fShowDisambiguationUI, out IVsExpansionSession pSession)
		{
			// pExpansionClient gets no callbacks and fShowDisambiguationUI is ignored. Visual
			// Studio calls the client around the insertion, for example OnBeforeInsertion and
			// OnAfterInsertion.
			pSession = null;
			foreach (XmlElement snippet in ExpansionManager.Snippets(bstrPath))
			{
				if (snippet["Header"]["Title"].InnerText != bstrTitle)
					continue;
				string code = snippet["Snippet"]["Code"].InnerText;
				if (snippet["Snippet"]["Declarations"] != null)
				{
					foreach (XmlElement literal in snippet["Snippet"]["Declarations"].ChildNodes)
						code = code.Replace("$" + literal["ID"].InnerText + "$", literal["Default"] == null ? "" : literal["Default"].InnerText);
				}
				Replace(tsInsertPos.iStartLine, tsInsertPos.iStartIndex, tsInsertPos.iEndLine, tsInsertPos.iEndIndex, code.Replace("$end$", "").Replace("$selected$", ""));
				return 0;
			}
			return Microsoft.VisualStudio.VSConstants.E_FAIL;
		}

		int IVsTextLines.GetLineCount(out int piLineCount) { piLineCount = lines.Count; return 0; }
		int IVsTextBuffer.GetLineCount(out int piLineCount) { piLineCount = lines.Count; return 0; }
		int IVsTextLines.GetLengthOfLine(int iLine, out int piLength) { piLength = iLine < lines.Count ? lines[iLine].Length : 0; return 0; }
		int IVsTextBuffer.GetLengthOfLine(int iLine, out int piLength) { piLength = iLine < lines.Count ? lines[iLine].Length : 0; return 0; }
		int IVsTextLines.GetLineText(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, out string pbstrBuf) { pbstrBuf = GetText(iStartLine, iStartIndex, iEndLine, iEndIndex); return 0; }
		int IVsTextLines.GetLastLineIndex(out int piLine, out int piIndex) { throw new NotImplementedException(); }
		int IVsTextBuffer.GetLastLineIndex(out int piLine, out int piIndex) { throw new NotImplementedException(); }
		int IVsTextLines.InitializeContent(string pszText, int iLength) { throw new NotImplementedException(); }
		int IVsTextBuffer.InitializeContent(string pszText, int iLength) { throw new NotImplementedException(); }
		/// <summary>
		/// The GUID is discarded and GetLanguageServiceID throws, so no language service is tied to
		/// the buffer as it is in Visual Studio.
		/// </summary>
		int IVsTextLines.SetLanguageServiceID(ref Guid guidLangService) { return 0; }
		int IVsTextBuffer.SetLanguageServiceID(ref Guid guidLangService) { throw new NotImplementedException(); }
		int IVsTextLines.GetLanguageServiceID(out Guid pguidLangService) { throw new NotImplementedException(); }
		int IVsTextBuffer.GetLanguageServiceID(out Guid pguidLangService) { throw new NotImplementedException(); }
		/// <summary>
		/// pChangedSpan is left unfilled, whereas Visual Studio writes the span of the new text
		/// into it.
		/// </summary>
		int IVsTextLines.ReplaceLines(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, IntPtr pszText, int iNewLen, TextSpan[] pChangedSpan)
		{
			Replace(iStartLine, iStartIndex, iEndLine, iEndIndex, iNewLen == 0 ? "" : Marshal.PtrToStringUni(pszText, iNewLen));
			return 0;
		}

		/// <summary>
		/// The site is dropped and GetSite throws, unlike Visual Studio's buffer, which keeps its
		/// site.
		/// </summary>
		void IObjectWithSite.SetSite(object pUnkSite) { }
		void IObjectWithSite.GetSite(ref Guid riid, out IntPtr ppvSite) { throw new NotImplementedException(); }

		/// <summary>
		/// The shell loads the document's file into the buffer.
		/// </summary>
		int IVsPersistDocData.LoadDocData(string pszMkDocument)
		{
			fileName = pszMkDocument;
			Text = File.ReadAllText(pszMkDocument);
			return 0;
		}

		/// <summary>
		/// dwSave is ignored, so a Save As or Save Copy As request also overwrites the current file
		/// instead of asking for a new name as Visual Studio does.
		/// </summary>
		int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			File.WriteAllText(fileName, Text.Replace("\n", "\r\n"));
			pbstrMkDocumentNew = fileName;
			pfSaveCanceled = 0;
			return 0;
		}

		int IVsPersistDocData.GetGuidEditorType(out Guid pClassID) { pClassID = Microsoft.VisualStudio.VSConstants.GUID_TextEditorFactory; return 0; }
		/// <summary>
		/// Always reports the buffer as clean, even after edits. Visual Studio reports it dirty
		/// until it is saved.
		/// </summary>
		int IVsPersistDocData.IsDocDataDirty(out int pfDirty) { pfDirty = 0; return 0; }
		int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath) { fileName = pszDocDataPath; return 0; }
		int IVsPersistDocData.Close() { return 0; }
		int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew) { return 0; }
		int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew) { fileName = pszMkDocumentNew; return 0; }
		int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable) { pfReloadable = 1; return 0; }
		int IVsPersistDocData.ReloadDocData(uint grfFlags) { return ((IVsPersistDocData)this).LoadDocData(fileName); }
		int IVsTextLines.LockBuffer() { throw new NotImplementedException(); }
		int IVsTextLines.UnlockBuffer() { throw new NotImplementedException(); }
		int IVsTextLines.GetStateFlags(out uint pdwReadOnlyFlags) { throw new NotImplementedException(); }
		int IVsTextLines.SetStateFlags(uint dwReadOnlyFlags) { throw new NotImplementedException(); }
		int IVsTextLines.GetPositionOfLine(int iLine, out int piPosition) { throw new NotImplementedException(); }
		int IVsTextLines.GetPositionOfLineIndex(int iLine, int iIndex, out int piPosition) { throw new NotImplementedException(); }
		int IVsTextLines.GetLineIndexOfPosition(int iPosition, out int piLine, out int piColumn) { throw new NotImplementedException(); }
		int IVsTextLines.GetSize(out int piLength) { throw new NotImplementedException(); }
		int IVsTextLines.GetUndoManager(out global::Microsoft.VisualStudio.OLE.Interop.IOleUndoManager ppUndoManager) { throw new NotImplementedException(); }
		int IVsTextLines.Reserved1() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved2() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved3() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved4() { throw new NotImplementedException(); }
		int IVsTextLines.Reload(int fUndoable) { throw new NotImplementedException(); }
		int IVsTextLines.LockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
		int IVsTextLines.UnlockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
		int IVsTextLines.Reserved5() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved6() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved7() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved8() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved9() { throw new NotImplementedException(); }
		int IVsTextLines.Reserved10() { throw new NotImplementedException(); }
		int IVsTextLines.GetMarkerData(int iTopLine, int iBottomLine, MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
		int IVsTextLines.ReleaseMarkerData(MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
		int IVsTextLines.GetLineData(int iLine, LINEDATA[] pLineData, MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
		int IVsTextLines.ReleaseLineData(LINEDATA[] pLineData) { throw new NotImplementedException(); }
		int IVsTextLines.CopyLineText(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, IntPtr pszBuf, ref int pcchBuf) { throw new NotImplementedException(); }
		int IVsTextLines.CanReplaceLines(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, int iNewLen) { throw new NotImplementedException(); }
		int IVsTextLines.CreateLineMarker(int iMarkerType, int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, IVsTextMarkerClient pClient, IVsTextLineMarker[] ppMarker) { throw new NotImplementedException(); }
		int IVsTextLines.EnumMarkers(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, int iMarkerType, uint dwFlags, out IVsEnumLineMarkers ppEnum) { throw new NotImplementedException(); }
		int IVsTextLines.FindMarkerByLineIndex(int iMarkerType, int iStartingLine, int iStartingIndex, uint dwFlags, out IVsTextLineMarker ppMarker) { throw new NotImplementedException(); }
		int IVsTextLines.AdviseTextLinesEvents(IVsTextLinesEvents pSink, out uint pdwCookie) { throw new NotImplementedException(); }
		int IVsTextLines.UnadviseTextLinesEvents(uint dwCookie) { throw new NotImplementedException(); }
		int IVsTextLines.GetPairExtents(TextSpan[] pSpanIn, TextSpan[] pSpanOut) { throw new NotImplementedException(); }
		int IVsTextLines.ReloadLines(int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, IntPtr pszText, int iNewLen, TextSpan[] pChangedSpan) { throw new NotImplementedException(); }
		int IVsTextLines.IVsTextLinesReserved1(int iLine, LINEDATA[] pLineData, int fAttributes) { throw new NotImplementedException(); }
		int IVsTextLines.GetLineDataEx(uint dwFlags, int iLine, int iStartIndex, int iEndIndex, LINEDATAEX[] pLineData, MARKERDATA[] pMarkerData) { throw new NotImplementedException(); }
		int IVsTextLines.ReleaseLineDataEx(LINEDATAEX[] pLineData) { throw new NotImplementedException(); }
		int IVsTextLines.CreateEditPoint(int iLine, int iIndex, out object ppEditPoint) { ppEditPoint = new StandInEditPoint(this, iLine, iIndex); return 0; }
		int IVsTextLines.ReplaceLinesEx(uint dwFlags, int iStartLine, int iStartIndex, int iEndLine, int iEndIndex, IntPtr pszText, int iNewLen, TextSpan[] pChangedSpan) { throw new NotImplementedException(); }
		int IVsTextLines.CreateTextPoint(int iLine, int iIndex, out object ppTextPoint) { throw new NotImplementedException(); }
		int IVsTextBuffer.LockBuffer() { throw new NotImplementedException(); }
		int IVsTextBuffer.UnlockBuffer() { throw new NotImplementedException(); }
		int IVsTextBuffer.GetStateFlags(out uint pdwReadOnlyFlags) { throw new NotImplementedException(); }
		int IVsTextBuffer.SetStateFlags(uint dwReadOnlyFlags) { throw new NotImplementedException(); }
		int IVsTextBuffer.GetPositionOfLine(int iLine, out int piPosition) { throw new NotImplementedException(); }
		int IVsTextBuffer.GetPositionOfLineIndex(int iLine, int iIndex, out int piPosition) { throw new NotImplementedException(); }
		int IVsTextBuffer.GetLineIndexOfPosition(int iPosition, out int piLine, out int piColumn) { throw new NotImplementedException(); }
		int IVsTextBuffer.GetSize(out int piLength) { throw new NotImplementedException(); }
		int IVsTextBuffer.GetUndoManager(out global::Microsoft.VisualStudio.OLE.Interop.IOleUndoManager ppUndoManager) { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved1() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved2() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved3() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved4() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reload(int fUndoable) { throw new NotImplementedException(); }
		int IVsTextBuffer.LockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
		int IVsTextBuffer.UnlockBufferEx(uint dwFlags) { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved5() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved6() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved7() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved8() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved9() { throw new NotImplementedException(); }
		int IVsTextBuffer.Reserved10() { throw new NotImplementedException(); }
		void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
		void IConnectionPoint.GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
		void IConnectionPoint.GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
		void IConnectionPoint.Unadvise(uint dwCookie) { throw new NotImplementedException(); }
		void IConnectionPoint.EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
		int IVsExpansion.InsertExpansion(TextSpan tsContext, TextSpan tsInsertPos, IVsExpansionClient pExpansionClient, Guid guidLang, out IVsExpansionSession pSession) { throw new NotImplementedException(); }
		int IVsExpansion.InsertSpecificExpansion(MSXML.IXMLDOMNode pSnippet, TextSpan tsInsertPos, IVsExpansionClient pExpansionClient, Guid guidLang, string pszRelativePath, out IVsExpansionSession pSession) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// The code window: one text view over the buffer, sited in the shell, shown in a frame.
	/// </summary>
	public class CodeWindow : IVsCodeWindow, IVsWindowPane, IOleServiceProvider
	{
		private TextBuffer buffer;
		private TextView view = new TextView();
		private IOleServiceProvider site;

		public TextView View
		{
			get { return view; }
		}

		int IVsCodeWindow.SetBuffer(IVsTextLines pBuffer)
		{
			buffer = (TextBuffer)pBuffer;
			view.SetBuffer(buffer);
			return 0;
		}

		int IVsCodeWindow.GetBuffer(out IVsTextLines ppBuffer) { ppBuffer = buffer; return 0; }
		int IVsCodeWindow.GetPrimaryView(out IVsTextView ppView) { ppView = view; return 0; }
		int IVsCodeWindow.GetLastActiveView(out IVsTextView ppView) { ppView = view; return 0; }

		int IOleServiceProvider.QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
		{
			if (site == null)
			{
				ppvObject = IntPtr.Zero;
				return Microsoft.VisualStudio.VSConstants.E_NOINTERFACE;
			}
			return site.QueryService(ref guidService, ref riid, out ppvObject);
		}

		int IVsWindowPane.SetSite(IOleServiceProvider psp) { site = psp; return 0; }
		/// <summary>
		/// The position and size arguments are ignored and the text box simply fills its parent.
		/// </summary>
		int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
		{
			view.Control.Parent = Control.FromHandle(hwndParent);
			view.Control.Dock = DockStyle.Fill;
			hwnd = view.Control.Handle;
			return 0;
		}
		int IVsWindowPane.GetDefaultSize(SIZE[] pSize) { return Microsoft.VisualStudio.VSConstants.E_NOTIMPL; }
		int IVsWindowPane.ClosePane() { view.Control.Dispose(); return 0; }
		/// <summary>
		/// No view state is stored or read, so the caret and scroll position are not restored as in
		/// Visual Studio.
		/// </summary>
		int IVsWindowPane.LoadViewState(IStream pStream) { return 0; }
		int IVsWindowPane.SaveViewState(IStream pStream) { return 0; }
		/// <summary>
		/// Returns S_FALSE for every message, so the pane handles no key as an accelerator.
		/// </summary>
		int IVsWindowPane.TranslateAccelerator(MSG[] lpmsg) { return 1; }
		int IVsCodeWindow.GetSecondaryView(out IVsTextView ppView) { throw new NotImplementedException(); }
		int IVsCodeWindow.SetViewClassID(ref Guid clsidView) { throw new NotImplementedException(); }
		int IVsCodeWindow.GetViewClassID(out Guid pclsidView) { throw new NotImplementedException(); }
		int IVsCodeWindow.SetBaseEditorCaption(string[] pszBaseEditorCaption) { throw new NotImplementedException(); }
		int IVsCodeWindow.GetEditorCaption(READONLYSTATUS dwReadOnly, out string pbstrEditorCaption) { throw new NotImplementedException(); }
		int IVsCodeWindow.Close() { throw new NotImplementedException(); }
	}

	/// <summary>
	/// A text view shown in a text box. Typed characters go through the command filters as the
	/// TYPECHAR command, the TAB key as the TAB command; the last target inserts them. A completion
	/// list shows in a list box.
	/// </summary>
	public class TextView : IVsTextView, IOleCommandTarget
	{
		private static readonly Guid VSStd2K = new Guid("1496a755-94de-11d0-8c3f-00c04fc2aae2");
		private TextBox box = new TextBox();
		private ListBox completion = new ListBox();
		private TextBuffer buffer;
		private IOleCommandTarget first;
		private bool updating;
		private List<string> completionEntries = new List<string>();

		public TextView()
		{
			box.Multiline = true;
			box.ScrollBars = ScrollBars.Both;
			box.WordWrap = false;
			box.AcceptsTab = true;
			box.Font = new Font(FontFamily.GenericMonospace, 9);
			box.Size = new Size(600, 400);
			box.KeyPress += box_KeyPress;
			completion.Visible = false;
			completion.Width = 240;
			completion.Height = 160;
			box.Controls.Add(completion);
			first = this;
		}

		public Control Control
		{
			get { return box; }
		}

		/// <summary>
		/// The entries of the completion list shown last.
		/// </summary>
		public IList<string> CompletionEntries
		{
			get { return completionEntries; }
		}

		internal void SetBuffer(TextBuffer buffer)
		{
			this.buffer = buffer;
			buffer.Changed += delegate(object sender, EventArgs e) { ShowBuffer(); };
			ShowBuffer();
		}

		private void ShowBuffer()
		{
			int caret = box.SelectionStart;
			updating = true;
			box.Text = buffer.Text.Replace("\n", "\r\n");
			box.SelectionStart = Math.Min(caret, box.TextLength);
			updating = false;
		}

		private void Position(int offset, out int line, out int column)
		{
			string text = box.Text.Substring(0, Math.Min(offset, box.TextLength)).Replace("\r\n", "\n");
			line = 0;
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\n')
				{
					line++;
					start = i + 1;
				}
			}
			column = text.Length - start;
		}

		private int Offset(int line, int column)
		{
			int offset = 0;
			for (int i = 0; i < line && i < buffer.LineCount; i++)
				offset += buffer.Line(i).Length + 2;
			return offset + column;
		}

		/// <summary>
		/// Types a character, as the keyboard does.
		/// </summary>
		public void Type(char c)
		{
			IntPtr variant = Marshal.AllocCoTaskMem(16);
			try
			{
				Marshal.GetNativeVariantForObject((ushort)c, variant);
				Guid group = VSStd2K;
				first.Exec(ref group, 1, 0, variant, IntPtr.Zero);
			}
			finally
			{
				Marshal.FreeCoTaskMem(variant);
			}
		}

		public void Type(string text)
		{
			foreach (char c in text)
				Type(c);
		}

		/// <summary>
		/// Runs a command through the filters, as a menu does.
		/// </summary>
		public int Exec(Guid group, uint command)
		{
			return first.Exec(ref group, command, 0, IntPtr.Zero, IntPtr.Zero);
		}

		private void box_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter goes through the filters as a TYPECHAR of '\n', whereas Visual Studio sends
			// the RETURN command of the same group. Other control keys, such as Backspace, bypass
			// the filter chain here.
			if (updating || char.IsControl(e.KeyChar) && e.KeyChar != '\r' && e.KeyChar != '\t')
				return;
			e.Handled = true;
			if (e.KeyChar == '\t')
				Exec(VSStd2K, 4);
			else
				Type(e.KeyChar == '\r' ? '\n' : e.KeyChar);
		}

		int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// Every command is reported unsupported without asking the filters. Visual Studio's
			// view passes QueryStatus down its filter chain.
			return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
		}

		/// <summary>
		/// The editor's own handling: TYPECHAR inserts the character at the caret, TAB a tab.
		/// </summary>
		int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			if (pguidCmdGroup == VSStd2K && (nCmdID == 1 && pvaIn != IntPtr.Zero || nCmdID == 4))
			{
				char c = nCmdID == 4 ? '\t' : (char)(ushort)Marshal.GetObjectForNativeVariant(pvaIn);
				int line, column;
				Position(box.SelectionStart, out line, out column);
				buffer.Replace(line, column, line, column, c.ToString());
				box.SelectionStart = c == '\n' ? Offset(line + 1, 0) : Offset(line, column + 1);
				return 0;
			}
			return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
		}

		int IVsTextView.GetCaretPos(out int piLine, out int piColumn) { Position(box.SelectionStart, out piLine, out piColumn); return 0; }
		int IVsTextView.SetCaretPos(int iLine, int iColumn) { box.SelectionStart = Offset(iLine, iColumn); box.SelectionLength = 0; return 0; }
		int IVsTextView.SetSelection(int iAnchorLine, int iAnchorCol, int iEndLine, int iEndCol)
		{
			int start = Offset(iAnchorLine, iAnchorCol);
			box.Select(start, Math.Max(0, Offset(iEndLine, iEndCol) - start));
			return 0;
		}
		int IVsTextView.GetBuffer(out IVsTextLines ppBuffer) { ppBuffer = buffer; return 0; }
		int IVsTextView.SetBuffer(IVsTextLines pBuffer) { SetBuffer((TextBuffer)pBuffer); return 0; }
		int IVsTextView.GetNearestPosition(int iLine, int iCol, out int piPos, out int piVirtualSpaces) { piPos = Offset(iLine, iCol); piVirtualSpaces = 0; return 0; }

		/// <summary>
		/// The new filter gets commands first and hands on to the one that was first before.
		/// </summary>
		int IVsTextView.AddCommandFilter(IOleCommandTarget pNewCmdTarg, out IOleCommandTarget ppNextCmdTarg)
		{
			ppNextCmdTarg = first;
			first = pNewCmdTarg;
			return 0;
		}

		/// <summary>
		/// Only a filter that is currently first is taken off, and the chain then falls back to
		/// this view, dropping every filter added before it. Visual Studio unlinks the filter
		/// wherever it sits and keeps the rest.
		/// </summary>
		int IVsTextView.RemoveCommandFilter(IOleCommandTarget pCmdTarg)
		{
			if (first == pCmdTarg)
				first = this;
			return 0;
		}

		/// <summary>
		/// Shows the completion set's entries under the caret; a null set closes the list.
		/// </summary>
		int IVsTextView.UpdateCompletionStatus(IVsCompletionSet pCompSet, uint dwFlags)
		{
			// dwFlags is ignored and only the entries' display texts are read. The set's images,
			// initial extent and best match go unused, though Visual Studio uses them.
			completionEntries.Clear();
			completion.Items.Clear();
			if (pCompSet == null)
			{
				completion.Visible = false;
				return 0;
			}
			int count = pCompSet.GetCount();
			for (int i = 0; i < count; i++)
			{
				string text;
				pCompSet.GetDisplayText(i, out text, new int[1]);
				completionEntries.Add(text);
				completion.Items.Add(text);
			}
			Point caret = box.GetPositionFromCharIndex(Math.Max(0, box.SelectionStart - 1));
			completion.Location = new Point(caret.X, caret.Y + box.Font.Height + 2);
			completion.Visible = count > 0;
			completion.BringToFront();
			return 0;
		}

		/// <summary>
		/// Accepts the tip window without showing it, unlike Visual Studio, which displays it.
		/// </summary>
		int IVsTextView.UpdateTipWindow(IVsTipWindow pTipWindow, uint dwFlags) { return 0; }
		int IVsTextView.Initialize(IVsTextLines pBuffer, IntPtr hwndParent, uint InitFlags, INITVIEW[] pInitView) { throw new NotImplementedException(); }
		int IVsTextView.CloseView() { throw new NotImplementedException(); }
		int IVsTextView.GetSelectionSpan(TextSpan[] pSpan) { throw new NotImplementedException(); }
		int IVsTextView.GetSelection(out int piAnchorLine, out int piAnchorCol, out int piEndLine, out int piEndCol) { throw new NotImplementedException(); }
		TextSelMode IVsTextView.GetSelectionMode() { throw new NotImplementedException(); }
		int IVsTextView.SetSelectionMode(TextSelMode iSelMode) { throw new NotImplementedException(); }
		int IVsTextView.ClearSelection(int fMoveToAnchor) { throw new NotImplementedException(); }
		int IVsTextView.CenterLines(int iTopLine, int iCount) { throw new NotImplementedException(); }
		int IVsTextView.GetSelectedText(out string pbstrText) { throw new NotImplementedException(); }
		int IVsTextView.GetSelectionDataObject(out global::Microsoft.VisualStudio.OLE.Interop.IDataObject ppIDataObject) { throw new NotImplementedException(); }
		int IVsTextView.GetTextStream(int iTopLine, int iTopCol, int iBottomLine, int iBottomCol, out string pbstrText) { throw new NotImplementedException(); }
		IntPtr IVsTextView.GetWindowHandle() { throw new NotImplementedException(); }
		int IVsTextView.GetScrollInfo(int iBar, out int piMinUnit, out int piMaxUnit, out int piVisibleUnits, out int piFirstVisibleUnit) { throw new NotImplementedException(); }
		int IVsTextView.SetScrollPosition(int iBar, int iFirstVisibleUnit) { throw new NotImplementedException(); }
		int IVsTextView.GetWordExtent(int iLine, int iCol, uint dwFlags, TextSpan[] pSpan) { throw new NotImplementedException(); }
		int IVsTextView.RestrictViewRange(int iMinLine, int iMaxLine, IVsViewRangeClient pClient) { throw new NotImplementedException(); }
		int IVsTextView.ReplaceTextOnLine(int iLine, int iStartCol, int iCharsToReplace, string pszNewText, int iNewLen) { throw new NotImplementedException(); }
		int IVsTextView.GetLineAndColumn(int iPos, out int piLine, out int piIndex) { throw new NotImplementedException(); }
		int IVsTextView.UpdateViewFrameCaption() { throw new NotImplementedException(); }
		int IVsTextView.CenterColumns(int iLine, int iLeftCol, int iColCount) { throw new NotImplementedException(); }
		int IVsTextView.EnsureSpanVisible(TextSpan span) { throw new NotImplementedException(); }
		int IVsTextView.PositionCaretForEditing(int iLine, int cIndentLevels) { throw new NotImplementedException(); }
		int IVsTextView.GetPointOfLineColumn(int iLine, int iCol, global::Microsoft.VisualStudio.OLE.Interop.POINT[] ppt) { throw new NotImplementedException(); }
		int IVsTextView.GetLineHeight(out int piLineHeight) { throw new NotImplementedException(); }
		int IVsTextView.HighlightMatchingBrace(uint dwFlags, uint cSpans, TextSpan[] rgBaseSpans) { throw new NotImplementedException(); }
		int IVsTextView.SendExplicitFocus() { throw new NotImplementedException(); }
		int IVsTextView.SetTopLine(int iBaseLine) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// The text manager's hidden-text sessions: they keep the regions a client hides or folds; and
	/// its expansion manager.
	/// </summary>
	public class TextManager : IVsHiddenTextManager, IVsTextManager2
	{
		private ExpansionManager expansions;

		public TextManager(StandInShell shell)
		{
			expansions = new ExpansionManager(shell);
		}

		internal ExpansionManager Expansions
		{
			get { return expansions; }
		}

		int IVsTextManager2.GetExpansionManager(out IVsExpansionManager pExpansionManager)
		{
			pExpansionManager = expansions;
			return 0;
		}

		int IVsHiddenTextManager.CreateHiddenTextSession(uint dwFlags, object pOwningObject, IVsHiddenTextClient pClient, out IVsHiddenTextSession ppState)
		{
			// The flags, client and owning object are ignored. pClient is never called,
			// GetHiddenTextSession cannot find the session again, and its regions are only
			// recorded, not hidden or folded in the view.
			ppState = new HiddenTextSession();
			return 0;
		}

		int IVsHiddenTextManager.GetHiddenTextSession(object pOwningObject, out IVsHiddenTextSession ppState) { throw new NotImplementedException(); }
		int IVsTextManager2.GetBufferSccStatus3(IVsTextBuffer pBuffer, string pszFileName, out int pbCheckoutSucceeded, out int piStatusFlags) { throw new NotImplementedException(); }
		int IVsTextManager2.AttemptToCheckOutBufferFromScc3(IVsTextBuffer pBuffer, string pszFileName, uint dwQueryEditFlags, out int pbCheckoutSucceeded, out int piStatusFlags) { throw new NotImplementedException(); }
		int IVsTextManager2.GetUserPreferences2(VIEWPREFERENCES2[] pViewPrefs, FRAMEPREFERENCES2[] pFramePrefs, LANGPREFERENCES2[] pLangPrefs, FONTCOLORPREFERENCES2[] pColorPrefs) { throw new NotImplementedException(); }
		int IVsTextManager2.SetUserPreferences2(VIEWPREFERENCES2[] pViewPrefs, FRAMEPREFERENCES2[] pFramePrefs, LANGPREFERENCES2[] pLangPrefs, FONTCOLORPREFERENCES2[] pColorPrefs) { throw new NotImplementedException(); }
		int IVsTextManager2.ResetColorableItems(Guid guidLang) { throw new NotImplementedException(); }
		int IVsTextManager2.GetActiveView2(int fMustHaveFocus, IVsTextBuffer pBuffer, uint grfIncludeViewFrameType, out IVsTextView ppView) { throw new NotImplementedException(); }
		int IVsTextManager2.NavigateToPosition2(IVsTextBuffer pBuffer, ref Guid guidDocViewType, int iPos, int iLen, uint grfIncludeViewFrameType) { throw new NotImplementedException(); }
		int IVsTextManager2.NavigateToLineAndColumn2(IVsTextBuffer pBuffer, ref Guid guidDocViewType, int iStartRow, int iStartIndex, int iEndRow, int iEndIndex, uint grfIncludeViewFrameType) { throw new NotImplementedException(); }
		int IVsTextManager2.FireReplaceAllInFilesBegin() { throw new NotImplementedException(); }
		int IVsTextManager2.FireReplaceAllInFilesEnd() { throw new NotImplementedException(); }
	}

	/// <summary>
	/// The code snippets of the languages that packages register (ProvideLanguageCodeExpansion):
	/// the snippet files (*.snippet) in a language's search paths, where %InstallRoot% is the
	/// shell's folder, %LCID% its language (1033) and %MyDocs% the user's documents.
	/// </summary>
	public class ExpansionManager : IVsExpansionManager
	{
		private const string SnippetNamespace = "http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet";
		private StandInShell shell;
		private Dictionary<Guid, Microsoft.VisualStudio.Shell.ProvideLanguageCodeExpansionAttribute> languages = new Dictionary<Guid, Microsoft.VisualStudio.Shell.ProvideLanguageCodeExpansionAttribute>();

		internal ExpansionManager(StandInShell shell)
		{
			this.shell = shell;
		}

		internal void Register(Microsoft.VisualStudio.Shell.ProvideLanguageCodeExpansionAttribute language)
		{
			languages[language.LanguageService.GUID] = language;
		}

		/// <summary>
		/// The code snippets of a snippet file.
		/// </summary>
		internal static IEnumerable<XmlElement> Snippets(string file)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(file);
			foreach (XmlElement snippet in document.GetElementsByTagName("CodeSnippet", SnippetNamespace))
				yield return snippet;
		}

		/// <summary>
		/// The file and title of the language's snippet with that shortcut.
		/// </summary>
		int IVsExpansionManager.GetExpansionByShortcut(IVsExpansionClient pClient, Guid guidLang, string szShortcut, IVsTextView pView, TextSpan[] pts, int fShowUI, out string pszExpansionPath, out string pszTitle)
		{
			pszExpansionPath = pszTitle = null;
			Microsoft.VisualStudio.Shell.ProvideLanguageCodeExpansionAttribute language;
			if (!languages.TryGetValue(guidLang, out language))
				return Microsoft.VisualStudio.VSConstants.E_FAIL;
			foreach (string path in language.SearchPaths.Split(';'))
			{
				string folder = path.Replace("%InstallRoot%", shell.InstallRoot).Replace("%LCID%", "1033")
					.Replace("%MyDocs%", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)).Replace('\\', Path.DirectorySeparatorChar);
				if (!Directory.Exists(folder))
					continue;
				foreach (string file in Directory.GetFiles(folder, "*.snippet"))
				{
					foreach (XmlElement snippet in Snippets(file))
					{
						if (snippet["Header"]["Shortcut"] != null && snippet["Header"]["Shortcut"].InnerText == szShortcut
							&& string.Compare(snippet["Snippet"]["Code"].GetAttribute("Language"), language.LanguageIdentifier, true) == 0)
						{
							pszExpansionPath = file;
							pszTitle = snippet["Header"]["Title"].InnerText;
							return 0;
						}
					}
				}
			}
			return Microsoft.VisualStudio.VSConstants.E_FAIL;
		}

		int IVsExpansionManager.EnumerateExpansions(Guid guidLang, int fShortCutOnly, string[] bstrTypes, int iCountTypes, int fIncludeNULLType, int fIncludeDuplicates, out IVsExpansionEnumeration pEnum) { throw new NotImplementedException(); }
		int IVsExpansionManager.InvokeInsertionUI(IVsTextView pView, IVsExpansionClient pClient, Guid guidLang, string[] bstrTypes, int iCountTypes, int fIncludeNULLType, string[] bstrKinds, int iCountKinds, int fIncludeNULLKind, string bstrPrefixText, string bstrCompletionChar) { throw new NotImplementedException(); }
		int IVsExpansionManager.GetTokenPath(uint token, out string pbstrPath) { throw new NotImplementedException(); }
		int IVsExpansionManager.GetSnippetShortCutKeybindingState(out int fBound) { throw new NotImplementedException(); }
	}

	public class HiddenTextSession : IVsHiddenTextSession
	{
		private List<NewHiddenRegion> regions = new List<NewHiddenRegion>();

		public IList<NewHiddenRegion> Regions
		{
			get { return regions; }
		}

		int IVsHiddenTextSession.AddHiddenRegions(uint dwUpdateFlags, int cRegions, NewHiddenRegion[] rgHidReg, IVsEnumHiddenRegions[] ppEnum)
		{
			// dwUpdateFlags is ignored and ppEnum is left unfilled, whereas Visual Studio can hand
			// back an enumerator of the added regions.
			for (int i = 0; i < cRegions; i++)
				regions.Add(rgHidReg[i]);
			return 0;
		}

		int IVsHiddenTextSession.Terminate() { regions.Clear(); return 0; }
		int IVsHiddenTextSession.EnumHiddenRegions(uint dwFindFlags, IntPtr filterData, TextSpan[] ptsRange, out IVsEnumHiddenRegions ppEnum) { throw new NotImplementedException(); }
		int IVsHiddenTextSession.UnadviseClient() { throw new NotImplementedException(); }
	}
}
