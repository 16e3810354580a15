/*
 * Describes a standard Button with a fixed 75 by 24 pixel size and no name prefix. The metadata
 * table is kept from construction, and neither layout suspension nor BeginInit is requested.
 */
using System.Collections;

namespace Vallevan.Metadata.Forms.Standard
{
    public class WinUserButton : IControlType
    {
        private Hashtable m_MetadataInfo;

        public WinUserButton(Hashtable metadataInfo)
            : base()
        {
            m_MetadataInfo = metadataInfo;
        }

        public string ClassName
        {
            get { return "System.Windows.Forms.Button"; }
        }

        public Size Size
        {
            get { return new Size(75, 24); }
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
    }
}
