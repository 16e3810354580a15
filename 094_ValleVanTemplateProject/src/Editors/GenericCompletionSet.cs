/*
 * Serves a Visual Studio completion list over a sorted list of names, compared without regard to
 * case, which UpdateContext fills. The editor reads the count, display texts, descriptions and
 * glyphs by index, and every one of these calls uses the sorted order. So an index that
 * GetBestMatch hands out points at the same name that OnCommit returns. The initial extent is the
 * empty span at the caret, and every entry shows the glyph at DefaultImage.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace ValleVan.TemplateProject.Editors
{
	/// <summary>
	/// A completion list of plain names (subtemplates, properties, directive shortcuts), all shown
	/// with one glyph.
	/// </summary>
	public class GenericCompletionSet : IVsCompletionSet
	{
		private IVsTextView m_View;
		private ArrayList m_Names = new ArrayList();
		private ImageList m_ImageList;
		private int m_DefaultImage;

		public GenericCompletionSet(IVsTextView view)
		{
			m_View = view;
		}

		/// <summary>
		/// Index of the glyph every entry shows.
		/// </summary>
		public int DefaultImage
		{
			get { return m_DefaultImage; }
			set { m_DefaultImage = value; }
		}

		/// <summary>
		/// Adds to the names already held and then re-sorts all of them, so indices handed out
		/// before the call may shift.
		/// </summary>
		public void UpdateContext(ArrayList names)
		{
			m_Names.AddRange(names);
			m_Names.Sort(0, m_Names.Count, new CaseInsensitiveComparer());
		}

		public uint GetFlags()
		{
			return (uint)UpdateCompletionFlags.CSF_HAVEDESCRIPTIONS | (uint)UpdateCompletionFlags.CSF_INITIALEXTENTKNOWN;
		}

		public int GetCount()
		{
			return m_Names.Count;
		}

		public int GetDisplayText(int iIndex, out string ppszText, int[] piGlyph)
		{
			ppszText = iIndex < m_Names.Count ? (string)m_Names[iIndex] : "";
			if (piGlyph != null && piGlyph.Length > 0)
				piGlyph[0] = m_DefaultImage;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// The same glyphs, in the same order, as the member completion list.
		/// </summary>
		public int GetImageList(out IntPtr phImages)
		{
			// The image list is built on the first call and kept, so each later call returns the
			// same handle. DefaultImage has to be 0, 1 or 2 to point at one of its three images.
			if (m_ImageList == null)
			{
				m_ImageList = new ImageList();
				m_ImageList.Images.Add(GeneralResources.Property);
				m_ImageList.Images.Add(GeneralResources.Method);
				m_ImageList.Images.Add(GeneralResources.Class);
			}
			phImages = m_ImageList.Handle;
			return VSConstants.S_OK;
		}

		public int GetDescriptionText(int iIndex, out string pbstrDescription)
		{
			pbstrDescription = iIndex < m_Names.Count ? (string)m_Names[iIndex] : "";
			return VSConstants.S_OK;
		}

		public int GetInitialExtent(out int piLine, out int piStartCol, out int piEndCol)
		{
			m_View.GetCaretPos(out piLine, out piStartCol);
			piEndCol = piStartCol;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// The first name that starts with the typed text, ignoring case.
		/// </summary>
		public int GetBestMatch(string pszSoFar, int iLength, out int piIndex, out uint pdwFlags)
		{
			piIndex = 0;
			pdwFlags = 0;
			// iLength is clamped to the string's length, and a null string reads as empty, which
			// matches the first name. For example, with the names Body, footer and Header, "he"
			// selects index 2 with GBM_SELECT, while "x" leaves index 0 with no flags.
			string typed = pszSoFar == null ? "" : pszSoFar.Substring(0, Math.Min(iLength, pszSoFar.Length));
			for (int i = 0; i < m_Names.Count; i++)
			{
				if (((string)m_Names[i]).StartsWith(typed, StringComparison.OrdinalIgnoreCase))
				{
					piIndex = i;
					pdwFlags = (uint)UpdateCompletionFlags.GBM_SELECT;
					break;
				}
			}
			return VSConstants.S_OK;
		}

		public int OnCommit(string pszSoFar, int iIndex, int fSelected, ushort cCommit, out string pbstrCompleteWord)
		{
			pbstrCompleteWord = null;
			// A letter, digit or underscore gives back 1 and no word. Any other commit character
			// returns the name at iIndex.
			if (Char.IsLetterOrDigit((char)cCommit) || cCommit == '_')
				return 1;
			pbstrCompleteWord = (string)m_Names[iIndex];
			return VSConstants.S_OK;
		}

		public void Dismiss()
		{
		}
	}
}
