using System.Collections;

namespace Vallevan.Metadata.Forms.Standard
{
    /// <summary>
    /// User control whose class name can be overridden through the metadata table.
    /// </summary>
    public class WinUserControl : IControlType
    {
        private Hashtable m_MetadataInfo;

        public WinUserControl(Hashtable metadataInfo)
            : base()
        {
            m_MetadataInfo = metadataInfo;
        }

        #region IControlType Members
        /// <summary>
        /// A non-empty "Vallevan.WinControlType" entry wins; a missing, null or empty entry falls
        /// back to the stock UserControl class.
        /// </summary>
        public string ClassName
        {
            get 
            {
                //Vallevan.WinControlType validation to make sure that User Controls preview (forms)
                //Are shown by the correct User Control.
                if (m_MetadataInfo["Vallevan.WinControlType"] != null && !string.IsNullOrEmpty(m_MetadataInfo["Vallevan.WinControlType"].ToString()))
                    {
                    	return m_MetadataInfo["Vallevan.WinControlType"].ToString();
                    }
                else
                {
                    return "System.Windows.Forms.UserControl";
                }
            }
        }

        /// <summary>
        /// Size 0 by 0, so the layout has to supply the real size.
        /// </summary>
        public Size Size
        {
            get { return new Size(); }
        }

        public string Prefix
        {
            get { return ""; }
        }

        public bool ShouldSuspendLayout
        {
            get { return false; }
        }

        public bool ShouldBeginInit 
        {
            get { return false; }
        }
        #endregion
    }
}
