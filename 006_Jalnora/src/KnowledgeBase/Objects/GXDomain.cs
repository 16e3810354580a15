/*
 * Holds a domain's data type, length and decimals as plain settable values. The internal
 * constructor tags the base object with the Domain class and leaves all three values at their
 * defaults until they are set.
 */
using System;
using System.Xml.Serialization;

namespace Jalnora.KnowledgeBase.Objects
{
    [GxObjectFactory(GXClass.Domain), Serializable, XmlInclude(typeof(GXDomain))]
    public class GXDomain : GxObject
    {
        private DataType	m_Type;
        private int m_Length;
        private int m_Decimals;
        internal GXDomain(GxModel model, int id, string name) :
            base(model, id, name, GXClass.Domain)
        {
        }

        public DataType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public int Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public int Decimals
        {
            get { return m_Decimals; }
            set { m_Decimals = value; }
        }

    }
}
