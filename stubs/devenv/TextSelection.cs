// Stand-in for Visual Studio (devenv.exe): the automation model's text selection of a code window and
// its edit points (EnvDTE.TextSelection, EditPoint, VirtualPoint) over the core editor's view and buffer;
// only the members this project calls do work, the others throw.
using System;
using EnvDTE;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VisualStudio.StandIn
{
	/// <summary>
	/// The selection of a code window: its active point is the view's caret.
	/// </summary>
	public class StandInTextSelection : TextSelection
	{
		private TextView view;

		public StandInTextSelection(TextView view)
		{
			this.view = view;
		}

		/// <summary>
		/// The caret of the view.
		/// </summary>
		VirtualPoint TextSelection.ActivePoint
		{
			get
			{
				int line, column;
				IVsTextLines buffer;
				((IVsTextView)view).GetCaretPos(out line, out column);
				((IVsTextView)view).GetBuffer(out buffer);
				return new StandInEditPoint((TextBuffer)buffer, line, column);
			}
		}

		void TextSelection.ChangeCase(vsCaseOptions How) { throw new NotImplementedException(); }
		void TextSelection.CharLeft(bool Extend, int Count) { throw new NotImplementedException(); }
		void TextSelection.CharRight(bool Extend, int Count) { throw new NotImplementedException(); }
		void TextSelection.ClearBookmark() { throw new NotImplementedException(); }
		void TextSelection.Collapse() { throw new NotImplementedException(); }
		void TextSelection.OutlineSection() { throw new NotImplementedException(); }
		void TextSelection.Copy() { throw new NotImplementedException(); }
		void TextSelection.Cut() { throw new NotImplementedException(); }
		void TextSelection.Paste() { throw new NotImplementedException(); }
		void TextSelection.Delete(int Count) { throw new NotImplementedException(); }
		void TextSelection.DeleteLeft(int Count) { throw new NotImplementedException(); }
		void TextSelection.DeleteWhitespace(vsWhitespaceOptions Direction) { throw new NotImplementedException(); }
		void TextSelection.EndOfLine(bool Extend) { throw new NotImplementedException(); }
		void TextSelection.StartOfLine(vsStartOfLineOptions Where, bool Extend) { throw new NotImplementedException(); }
		void TextSelection.EndOfDocument(bool Extend) { throw new NotImplementedException(); }
		void TextSelection.StartOfDocument(bool Extend) { throw new NotImplementedException(); }
		bool TextSelection.FindPattern(string Pattern, int vsFindOptionsValue, ref TextRanges Tags) { throw new NotImplementedException(); }
		bool TextSelection.ReplacePattern(string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) { throw new NotImplementedException(); }
		bool TextSelection.FindText(string Pattern, int vsFindOptionsValue) { throw new NotImplementedException(); }
		bool TextSelection.ReplaceText(string Pattern, string Replace, int vsFindOptionsValue) { throw new NotImplementedException(); }
		void TextSelection.GotoLine(int Line, bool Select) { throw new NotImplementedException(); }
		void TextSelection.Indent(int Count) { throw new NotImplementedException(); }
		void TextSelection.Unindent(int Count) { throw new NotImplementedException(); }
		void TextSelection.Insert(string Text, int vsInsertFlagsCollapseToEndValue) { throw new NotImplementedException(); }
		void TextSelection.InsertFromFile(string File) { throw new NotImplementedException(); }
		void TextSelection.LineDown(bool Extend, int Count) { throw new NotImplementedException(); }
		void TextSelection.LineUp(bool Extend, int Count) { throw new NotImplementedException(); }
		void TextSelection.MoveToPoint(TextPoint Point, bool Extend) { throw new NotImplementedException(); }
		void TextSelection.MoveToLineAndOffset(int Line, int Offset, bool Extend) { throw new NotImplementedException(); }
		void TextSelection.MoveToAbsoluteOffset(int Offset, bool Extend) { throw new NotImplementedException(); }
		void TextSelection.NewLine(int Count) { throw new NotImplementedException(); }
		void TextSelection.SetBookmark() { throw new NotImplementedException(); }
		bool TextSelection.NextBookmark() { throw new NotImplementedException(); }
		bool TextSelection.PreviousBookmark() { throw new NotImplementedException(); }
		void TextSelection.PadToColumn(int Column) { throw new NotImplementedException(); }
		void TextSelection.SmartFormat() { throw new NotImplementedException(); }
		void TextSelection.SelectAll() { throw new NotImplementedException(); }
		void TextSelection.SelectLine() { throw new NotImplementedException(); }
		void TextSelection.SwapAnchor() { throw new NotImplementedException(); }
		void TextSelection.Tabify() { throw new NotImplementedException(); }
		void TextSelection.Untabify() { throw new NotImplementedException(); }
		void TextSelection.WordLeft(bool Extend, int Count) { throw new NotImplementedException(); }
		void TextSelection.WordRight(bool Extend, int Count) { throw new NotImplementedException(); }
		void TextSelection.Backspace(int Count) { throw new NotImplementedException(); }
		void TextSelection.Cancel() { throw new NotImplementedException(); }
		void TextSelection.DestructiveInsert(string Text) { throw new NotImplementedException(); }
		void TextSelection.MoveTo(int Line, int Column, bool Extend) { throw new NotImplementedException(); }
		void TextSelection.MoveToDisplayColumn(int Line, int Column, bool Extend) { throw new NotImplementedException(); }
		void TextSelection.PageUp(bool Extend, int Count) { throw new NotImplementedException(); }
		void TextSelection.PageDown(bool Extend, int Count) { throw new NotImplementedException(); }
		DTE TextSelection.DTE { get { throw new NotImplementedException(); } }
		TextDocument TextSelection.Parent { get { throw new NotImplementedException(); } }
		VirtualPoint TextSelection.AnchorPoint { get { throw new NotImplementedException(); } }
		int TextSelection.AnchorColumn { get { throw new NotImplementedException(); } }
		int TextSelection.BottomLine { get { throw new NotImplementedException(); } }
		VirtualPoint TextSelection.BottomPoint { get { throw new NotImplementedException(); } }
		int TextSelection.CurrentColumn { get { throw new NotImplementedException(); } }
		int TextSelection.CurrentLine { get { throw new NotImplementedException(); } }
		bool TextSelection.IsEmpty { get { throw new NotImplementedException(); } }
		bool TextSelection.IsActiveEndGreater { get { throw new NotImplementedException(); } }
		string TextSelection.Text { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		int TextSelection.TopLine { get { throw new NotImplementedException(); } }
		VirtualPoint TextSelection.TopPoint { get { throw new NotImplementedException(); } }
		TextPane TextSelection.TextPane { get { throw new NotImplementedException(); } }
		vsSelectionMode TextSelection.Mode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		TextRanges TextSelection.TextRanges { get { throw new NotImplementedException(); } }
	}

	/// <summary>
	/// A point in a buffer (line and column from 0), as an edit point and as the selection's
	/// virtual point.
	/// </summary>
	public class StandInEditPoint : EditPoint, VirtualPoint
	{
		private TextBuffer buffer;
		private int line;
		private int column;

		public StandInEditPoint(TextBuffer buffer, int line, int column)
		{
			this.buffer = buffer;
			this.line = line;
			this.column = column;
		}

		public EditPoint CreateEditPoint()
		{
			return new StandInEditPoint(buffer, line, column);
		}

		/// <summary>
		/// Moves to the start of the word before the point (a run of letters, digits and '_', or of
		/// other characters), over the blanks before it; within the line.
		/// </summary>
		public void WordLeft(int Count)
		{
			string text = buffer.Line(line);
			for (int i = 0; i < Count; i++)
			{
				while (column > 0 && char.IsWhiteSpace(text[column - 1]))
					column--;
				int kind = column > 0 ? Kind(text[column - 1]) : 0;
				while (column > 0 && Kind(text[column - 1]) == kind)
					column--;
			}
		}

		/// <summary>
		/// Moves to the start of the next word, over the rest of this one and the blanks after it;
		/// within the line.
		/// </summary>
		public void WordRight(int Count)
		{
			string text = buffer.Line(line);
			for (int i = 0; i < Count; i++)
			{
				int kind = column < text.Length ? Kind(text[column]) : 0;
				while (column < text.Length && Kind(text[column]) == kind)
					column++;
				while (column < text.Length && char.IsWhiteSpace(text[column]))
					column++;
			}
		}

		private static int Kind(char c)
		{
			return char.IsWhiteSpace(c) ? 0 : char.IsLetterOrDigit(c) || c == '_' ? 1 : 2;
		}

		/// <summary>
		/// The count of characters after the point, within the line.
		/// </summary>
		public string GetText(object PointOrCount)
		{
			// PointOrCount is cast to int, so only a character count works; Visual Studio also
			// accepts a TextPoint here and returns the text between the two points, but a
			// TextPoint argument fails the cast in this stub.
			return buffer.GetText(line, column, line, column + (int)PointOrCount);
		}

		/// <summary>
		/// Deletes the count of characters after the point; a line break is one character.
		/// </summary>
		public void Delete(object PointOrCount)
		{
			// As in GetText, only an int count is accepted; Visual Studio also takes a TextPoint
			// and deletes the text between the two points, which fails the cast here.
			int endLine = line, endColumn = column;
			for (int count = (int)PointOrCount; count > 0 && (endLine < buffer.LineCount - 1 || endColumn < buffer.Line(endLine).Length); count--)
			{
				if (endColumn < buffer.Line(endLine).Length)
					endColumn++;
				else
				{
					endLine++;
					endColumn = 0;
				}
			}
			buffer.Replace(line, column, endLine, endColumn, "");
		}

		public int LineCharOffset { get { return column + 1; } }
		public bool AtEndOfLine { get { return column >= buffer.Line(line).Length; } }
		public bool EqualTo(TextPoint Point) { throw new NotImplementedException(); }
		public bool LessThan(TextPoint Point) { throw new NotImplementedException(); }
		public bool GreaterThan(TextPoint Point) { throw new NotImplementedException(); }
		public bool TryToShow(vsPaneShowHow How, object PointOrCount) { throw new NotImplementedException(); }
		public void CharLeft(int Count) { throw new NotImplementedException(); }
		public void CharRight(int Count) { throw new NotImplementedException(); }
		public void EndOfLine() { throw new NotImplementedException(); }
		public void StartOfLine() { throw new NotImplementedException(); }
		public void EndOfDocument() { throw new NotImplementedException(); }
		public void StartOfDocument() { throw new NotImplementedException(); }
		public void LineUp(int Count) { throw new NotImplementedException(); }
		public void LineDown(int Count) { throw new NotImplementedException(); }
		public void MoveToPoint(TextPoint Point) { throw new NotImplementedException(); }
		public void MoveToLineAndOffset(int Line, int Offset) { throw new NotImplementedException(); }
		public void MoveToAbsoluteOffset(int Offset) { throw new NotImplementedException(); }
		public void SetBookmark() { throw new NotImplementedException(); }
		public void ClearBookmark() { throw new NotImplementedException(); }
		public bool NextBookmark() { throw new NotImplementedException(); }
		public bool PreviousBookmark() { throw new NotImplementedException(); }
		public void PadToColumn(int Column) { throw new NotImplementedException(); }
		public void Insert(string Text) { throw new NotImplementedException(); }
		public void InsertFromFile(string File) { throw new NotImplementedException(); }
		public string GetLines(int Start, int ExclusiveEnd) { throw new NotImplementedException(); }
		public void Copy(object PointOrCount, bool Append) { throw new NotImplementedException(); }
		public void Cut(object PointOrCount, bool Append) { throw new NotImplementedException(); }
		public void Paste() { throw new NotImplementedException(); }
		public bool ReadOnly(object PointOrCount) { throw new NotImplementedException(); }
		public bool FindPattern(string Pattern, int vsFindOptionsValue, ref EditPoint EndPoint, ref TextRanges Tags) { throw new NotImplementedException(); }
		public bool ReplacePattern(TextPoint Point, string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) { throw new NotImplementedException(); }
		public void Indent(TextPoint Point, int Count) { throw new NotImplementedException(); }
		public void Unindent(TextPoint Point, int Count) { throw new NotImplementedException(); }
		public void SmartFormat(TextPoint Point) { throw new NotImplementedException(); }
		public void OutlineSection(object PointOrCount) { throw new NotImplementedException(); }
		public void ReplaceText(object PointOrCount, string Text, int Flags) { throw new NotImplementedException(); }
		public void ChangeCase(object PointOrCount, vsCaseOptions How) { throw new NotImplementedException(); }
		public void DeleteWhitespace(vsWhitespaceOptions Direction) { throw new NotImplementedException(); }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public TextDocument Parent { get { throw new NotImplementedException(); } }
		/// <summary>
		/// Line throws in this stub, while in Visual Studio it gives the point's line number
		/// starting from 1; the zero-based line kept in the field is not exposed.
		/// </summary>
		public int Line { get { throw new NotImplementedException(); } }
		public int AbsoluteCharOffset { get { throw new NotImplementedException(); } }
		public int DisplayColumn { get { throw new NotImplementedException(); } }
		public bool AtEndOfDocument { get { throw new NotImplementedException(); } }
		public bool AtStartOfDocument { get { throw new NotImplementedException(); } }
		public bool AtStartOfLine { get { throw new NotImplementedException(); } }
		public int LineLength { get { throw new NotImplementedException(); } }
		public CodeElement get_CodeElement(vsCMElement Scope) { throw new NotImplementedException(); }
		public int VirtualCharOffset { get { throw new NotImplementedException(); } }
		public int VirtualDisplayColumn { get { throw new NotImplementedException(); } }
	}
}
