/*
 * Represents a folder object whose only extra data is the numeric id of its parent folder. The
 * internal constructor tags the base object with the Folder class.
 */
using System;
using System.Xml.Serialization;

namespace Jalnora.KnowledgeBase.Objects
{
    [GxObjectFactory(GXClass.Folder), Serializable, XmlInclude(typeof(GXFolder))]
    public class GXFolder : GxObject
    {
        private int m_ParentFolder;
        internal GXFolder(GxModel model, int id, string name) : 
            base(model, id, name, GXClass.Folder)
        {
        }

        public int ParentFolder
        {
            get { return m_ParentFolder; }
            set { m_ParentFolder = value; }
        }
    }
}
