using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Collections;
using Interop.Vallevan;
using System.Windows.Forms;
using ValleVan.TemplateProject.ToolWindows;

namespace ValleVan.TemplateProject.Editors
{
    /// <summary>
    /// Handles initialization of, and operations with, completion sets for a text view.
    /// </summary>
    /// <date>10/28/2007</date>
    /// <remarks>
    /// Adapted fromm VisualStudio SDK package G
    /// </remarks>
    public class FormulaCompletionSet : IVsCompletionSet
    {
        // Indexes of the glyphs in the image list
        const int GlyphFormula = 0;
        const int GlyphProperty = 1;

        IVsTextView m_View;
        IGxKnowledgeBaseAccesor m_KB;

        ImageList m_ImageList;
        ValleVan.TemplateProject.ToolWindows.BaseManager m_Manager;

        /// <summary>
        /// Dictionary of names and Attributes or Functions names
        /// </summary>
        Hashtable m_Entries = new Hashtable();

        /// <summary>
        /// List of names in current context
        /// </summary>
        ArrayList m_Names = new ArrayList();

        /// <summary>
        /// Creates an instance of the CompletionSet class for the given view.
        /// </summary>
        /// <param name="view">The view to perform completion on.</param>
        public FormulaCompletionSet(IVsTextView view, IGxKnowledgeBaseAccesor kb, ValleVan.TemplateProject.ToolWindows.BaseManager manager)
        {
            this.m_View = view;
            this.m_KB = kb;
            this.m_Manager = manager;
        }

        public void AddFormulas(string filter)
        {
            // names and expansions are parallel arrays; entry i of one belongs to entry i of the
            // other.
            string[] names = new string[]{
                "SUM",
                "SUM() WHERE condition",

                "FIND",
                "FIND WHERE condition",

                "COUNT",
                "COUNT WHERE condition",

                "MIN",
                "MIN WHERE condition",

                "MAX",
                "MAX WHERE condition"
            };           

            // $Attribute$ and $Condition$ mark placeholders to fill after insertion.
            string[] expansions = new string[]{
                "SUM( $Attribute$ )",
                "SUM( $Attribute$ ) WHERE $Condition$",                

                "FIND($Attribute$)",
                "FIND($Attribute$) WHERE $Condition$",
                
                "COUNT($Attribute$)",
                "COUNT($Attribute$) WHERE $Condition$",

                "MIN($Attribute$)",
                "MIN($Attribute$) WHERE $Condition$",

                "MAX($Attribute$)",
                "MAX($Attribute$) WHERE $Condition$"
            };


            for (int i = 0; i < names.Length; i++)
            {
                // Only the filter is upper-cased, so a lower-case "su" still matches "SUM".
                if (names[i].StartsWith(filter.ToUpper()))
                {
                    m_Names.Add(names[i]);
                    m_Entries[names[i]] = expansions[i];
                }
            }
        }

        public void AddAttributes(string filter)
        {
            // A filter starting with '$', as when the caret is on a placeholder, is replaced by
            // "*".
            if (filter.StartsWith("$"))
                filter = "*";

            IGxComIterator iterator = m_KB.GetIterFilterAttributes(filter);

            while (iterator.Next() > 0)
            {
                string attName = (iterator.Current as IGxComAttribute).Name;
                // An attribute named like a formula gets an "att:" prefix so it does not map to
                // that formula's expansion.
                if (m_Entries[attName] != null)
                    attName = "att:" + attName;
                m_Names.Add(attName);                        
            }

            //Las atributos entran en orden pero se tiene que ordenar
            m_Names.Sort(0, m_Names.Count, new CaseInsensitiveComparer());
        }

        #region IVsCompletionSet Members

        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the default location and size of the displayed completion set.
        /// </summary>
        /// <param name="piLine">[out] Pointer to an integer that receives a value indicating the default line on which to display the completion set.</param>
        /// <param name="piStartCol">[out] Pointer to an integer that receives a value indicating the default column at which to display the completion set.</param>
        /// <param name="piEndCol">[out] Pointer to an integer that receives a value indicating the default ending column. 
        /// This value is equal to the starting column (piStartCol) only if the completion set is open at the current position; for example, 
        /// in Visual C++ or C#. In Visual Basic development, which omits language-specific IntelliSense features that result in typed text, 
        /// the default ending column (piEndCol) is typically past the starting column.</param>
        /// <returns></returns>
        #endregion
        public int GetInitialExtent(out int piLine, out int piStartCol, out int piEndCol)
        {
            piEndCol = 0;
            m_View.GetCaretPos(out piLine, out piStartCol);
            piEndCol = piStartCol;
            return VSConstants.S_OK;
        }
        #region IVsCompletionSet Docs
        /// <summary>
        /// Caches the description of the completion entry as provided to the completion set; 
        /// called by the environment before each drop-down display of the completion set.
        /// </summary>
        /// <param name="iIndex">iIndex [in] Index of the entry into the completion set of completions, 
        /// as returned from an IVsCompletionSet::GetCount (integer).</param>
        /// <param name="pbstrDescription">[out] Pointer to a BSTR containing the complete string about the completion 
        /// set (for example, to the description text to show in a tooltip). Cannot be NULL.</param>
        /// <returns>S_OK, or E_FAIL when the entry is neither a formula nor a known attribute.</returns>
        #endregion
        public int GetDescriptionText(int iIndex, out string pbstrDescription)
        {
            pbstrDescription = "";
            string entry = (string)this.m_Names[iIndex];
            // An entry found in m_Entries is a formula, and its expansion text serves as its
            // description.
            if (m_Entries[entry] != null)
                pbstrDescription = (string)m_Entries[entry];
            else
            {
                IGxComAttribute attribute = m_KB.GetAttributeByName(entry);
                if (attribute != null)
                    pbstrDescription = attribute.Description;
                else
                    return VSConstants.E_FAIL;
            }
            return VSConstants.S_OK;
        }
        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the best match from the completion set for the supplied string.
        /// </summary>
        /// <param name="pszSoFar">[in] Pointer to a buffer containing the text the user has typed so far. For languages that block completions,
        /// this buffer contains the fragment to the left of the cursor to the start of the line (as with begin_line to the end of text).</param>
        /// <param name="iLength">[in] Character length of the buffer pointed to by pszText, exclusive of any terminating null character. 
        /// Because this is a pointer length as opposed to a buffer length, use iLength carefully.</param>
        /// <param name="piIndex">[out] Pointer to an integer that receives the index of the first-matching structure entry, or "Not Found."</param>
        /// <param name="pdwFlags">[out] Pointer to an unsigned long integer that is reserved for future use.</param>
        /// <returns>E_NOTIMPL; best match is not provided by this completion set.</returns>
        #endregion
        public int GetBestMatch(string pszSoFar, int iLength, out int piIndex, out uint pdwFlags)
        {
            piIndex = 0;
            pdwFlags = 0;
            return VSConstants.E_NOTIMPL;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Requests completion sets to abandon their current completion state. 
        /// For completion sets that allow completions during a user edit of text, called when a user does not 
        /// accept a completion, such as when he or she presses the SPACEBAR key and, for hierarchical completion sets, 
        /// when instructed by IVsCompletionSet.ClearCaches.
        /// </summary>
        #endregion
        public void Dismiss()
        {
            int l, c;
            m_View.GetCaretPos(out l, out c);
            // After the list is dismissed the manager moves to the next placeholder, searching
            // from column zero of the caret's line.
            m_Manager.FindNextPlaceHolder(l, 0);
        }
        #region IVsCompletionSet Docs
        /// <summary>
        /// Returns internal flags associated with determining whether a completion entry was successfully committed by the user.
        /// </summary>
        /// <returns>
        /// CSF_INITIALEXTENTKNOWN : The initial extent is given by GetInitialExtent.
        /// CSF_NOCASEMATCHING     : Matching is not case sensitive.
        /// </returns>
        #endregion
        public uint GetFlags()
        {
            return (uint)UpdateCompletionFlags.CSF_INITIALEXTENTKNOWN | (uint)UpdateCompletionFlags.CSF_NOCASEMATCHING;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the text for a given entry in the completion set.
        /// </summary>
        /// <param name="iIndex">[in] Index of the test to be returned. This index is into the array of all text returned from 
        /// a IVsCompletionSetEx::GetCount method call.</param>
        /// <param name="ppszText">[out] Pointer to the text to be displayed in the drop-down at the location specified by iIndex.</param>
        /// <param name="piGlyph">[in, out] Pointer to an integer that receives an index of the glyph in the array that is to be 
        /// displayed for this entry.</param>
        /// <returns>
        /// S_OK in all cases. If the parameter iIndex is greater than or equal to the number of completion entries in the completion set, 
        /// the entry is returned as NULL, or an empty string.
        /// </returns>
        #endregion
        public int GetDisplayText(int iIndex, out string ppszText, int[] piGlyph)
        {
            ppszText = (string)m_Names[iIndex];
            if (piGlyph != null)
            {
                // Formulas have an entry in m_Entries; anything else is drawn as an attribute.
                piGlyph[0] = m_Entries[ppszText] != null ? GlyphFormula : GlyphProperty;
            }
            return VSConstants.S_OK;
        }

        #region IVsCompletionSet Docs
        /// <summary>
        /// Provides the image list for the glyphs for display in the drop-down.
        /// </summary>
        /// <param name="phImages">[out] Glyph or other image iterator for display in the specified drop-down.</param>
        /// <returns>S_OK to indicate successfully opening the project in memory; otherwise, an error code.</returns>
        #endregion
        public int GetImageList(out IntPtr phImages)
        {
            if (m_ImageList == null)
            {
                m_ImageList = new ImageList();
                m_ImageList.Images.Add(GeneralResources.Formula);
                m_ImageList.Images.Add(GeneralResources.Property);
            }
            phImages = m_ImageList.Handle;
            return VSConstants.S_OK;
        }
        #region IVsCompletionSet Docs
        /// <summary>
        /// Call back from Visual Studio to commit a chosen EntityCompletionSetEx; because all methods provide the index, 
        /// overloading is permissible. Languages responsible for tracking their own text ranges and browse information, and for third-party 
        /// package languages without extended libraries. Completion Sets provide index values to VSTEXT for the initial index and value and subsequent commits.
        /// </summary>
        /// <param name="pszSoFar">[in] Pointer to the source buffer containing the truncated text of the typed symbol to be committed. 
        /// Truncation points are defined in the object's GetInitialExtent method. This buffer is a pointer-length buffer and as such should not be null-terminated.</param>
        /// <param name="iIndex">[out] Index of the successfully committed symbol.</param>
        /// <param name="fSelected">[in] If set to 1, indicates whether the specific index was explicitly selected by the user. Some chars provoke commit 
        /// using an existing completion and the fSelected flag can be used to indicate whether the char typed would also need to be processed.</param>
        /// <param name="cCommit">[out] If the Commit was successful, this is the character that occurred after the committed symbol. If the string is trimmed of trailing whitespace, 
        /// VSTEXT issues a CompleteWordCmd (wrapped by an IVsSatelliteCommander.OnConnection call for Gemini language services, 
        /// if one is available). Default is null character (VSCompilationSet is null). 
        /// When returned othewise, the completedWord (wordPrefix + wordSuffix) is normally inserted in the buffer and made a current range. 
        /// VSTEXT calls FilterChar, CancelCompletion, OnAutoComplete, or OverloadChar instead of OnCommit to run modes.</param>
        /// <param name="pbstrCompleteWord">[out] Pointer to a BSTR containing the completed word and any trailing whitespace. Cannot be null.</param>
        /// <returns>S_OK to indicate success and so initiate (replaced or decorated) completion resulting from the commit.
        /// A non-zero value, such as S_FALSE, not only fails, but indicates that the commit function did not handle this commit. 
        /// In this case, continue to initiate completion. This is used both whenever VSTEXT cancels completion, and occasionally, 
        /// by aspx file handlers when they transition between languages partway through statement list.</returns>
        #endregion
        public int OnCommit(string pszSoFar, int iIndex, int fSelected, ushort cCommit, out string pbstrCompleteWord)
        {
            char commitChar = (char)cCommit;
            pbstrCompleteWord = null;
            // A name character typed while the list is open continues the word instead of
            // committing.
            if (Char.IsLetterOrDigit(commitChar) || commitChar == '_')
                return 1;

            string entry = (string)this.m_Names[iIndex];
            if (m_Entries[entry] != null)
                pbstrCompleteWord = (string)m_Entries[entry];
            else
                pbstrCompleteWord = entry;

            return VSConstants.S_OK;
        }
        #region IVsCompletionSet Docs
        /// <summary>
        /// Returns the number of completion entries in the completion set.
        /// </summary>
        /// <returns>
        /// The total number of completion entries in the completion set.
        /// </returns>
        #endregion
        public int GetCount()
        {
            // The count comes from m_Names, which holds both formulas and attributes.
            return this.m_Names.Count;
        }
        #endregion
    }
}
