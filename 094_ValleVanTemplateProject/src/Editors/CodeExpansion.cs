namespace ValleVan.TemplateProject.Editors
{
    /// <summary>
    /// Class Definition for a code expansion
    /// </summary>
    public class CodeExpansion
    {
        #region Fields

        /// <summary>
        /// m_VarCount is never set by the constructor and stays zero until VarCount is assigned.
        /// </summary>
        string        m_Value;
        string        m_Shorcut;
        int           m_VarCount;
        #endregion

        #region Constructor

        /// <summary>
        /// The parameter order is shortcut first, then expansion text.
        /// </summary>
        public CodeExpansion(string shortcut,string expansion)
        {
            m_Value = expansion;
            m_Shorcut = shortcut;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Shortcut (tTextToExpand) used to identify the expansion
        /// </summary>
        public string ShortCut
        {
            get { return m_Shorcut; }
        }

        /// <summary>
        /// Count of all variables that can be changed in the expansion
        /// </summary>
        public int VarCount
        {
            get
            {
                return m_VarCount;
            }
            set
            {
                m_VarCount = value;
            }
        }

        /// <summary>
        /// Value of the expansion that will display in the IntelliSense drop-down list and will be inserted if the user selects the expansion.
        /// </summary>
        public string Value
        {
            get { return m_Value; }
        }
        #endregion
    }
}
