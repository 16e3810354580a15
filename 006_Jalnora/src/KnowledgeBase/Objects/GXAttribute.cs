/*
 * Describes an attribute of the knowledge base: its data type, length, decimals, titles, supertype
 * and domain ids, and its classification. It also builds text fragments from its name for use in
 * generated expressions. ObjectFactory creates instances for the Attribute class.
 */
using System;
using System.Xml.Serialization;

namespace Jalnora.KnowledgeBase.Objects
{
    [GxObjectFactory(GXClass.Attribute),Serializable, XmlInclude(typeof(GXAttribute))]
    public class GXAttribute : GxObject
    {
        private DataType	m_Type;
        private int	m_Length;
        private int	m_Decimals;
        private int	m_SupertypeId;
        private int m_DomainId;
        private string	m_Title =	"";
        private string	m_ColumnTitle = "";
        private AttributeClass m_AttClass;

        public GXAttribute(GxModel model , int aId , string aName) : 
            base(model, aId, aName, GXClass.Attribute)
        {
        }


        public string	Title 
        {
            get{return m_Title;}		
            set{m_Title = value;}		
        }


        public string     	ColumnTitle 
        {
            get{return m_ColumnTitle;}		
            set{m_ColumnTitle = value;}		
        }


        public DataType	Type 
        {
            get{return m_Type;}		
            set{m_Type = value;}		
        }


        public int		Length 
        {
            get{return m_Length;}		
            set{m_Length = value;}		
        }


        public int		Decimals 
        {
            get{return m_Decimals;}		
            set{m_Decimals = value;}		
        }


        public int		SupertypeId 
        {
            get{return m_SupertypeId;}		
            set{m_SupertypeId= value;}		
        }


        public int		DomainId 
        {
            get{return m_DomainId;}		
            set{m_DomainId= value;}		
        }


        internal AttributeClass AttClass 
        {
            get { return m_AttClass; }
            set { m_AttClass = value; }
        }

        /// <summary>
        /// Builds a filter that compares the attribute with a variable of the same name and applies
        /// only when that variable is not null. Character attributes use like; all other types use
        /// &gt;=. For example, a non-character attribute named Price gives "Price &gt;= &amp;Price
        /// when not null(&amp;Price)".
        /// </summary>
        public string		Condition
        {
            get
            {
                string Operator;
                if (m_Type == DataType.Character)
                    Operator ="like";
                else
                    Operator = ">=" ;
                return Name + " " + Operator + " &" + Name + " when not null(&" + Name + ")"	;
            }
        }


        /// <summary>
        /// Returns the bare name for Character, a DtoC(...) wrapper for Date, and an empty string
        /// for every other type, so callers must handle the empty result.
        /// </summary>
        public string ToCharExpression()
        {
            if (m_Type == DataType.Character)
                return Name;
            else if	(m_Type == DataType.Date)
                return "DtoC(" + Name + ")";
            return "";

        }


        /// <summary>
        /// Copies the id, name, description, titles, type, supertype and domain from another
        /// attribute; Length, Decimals and AttClass keep their current values.
        /// </summary>
        internal void	LoadFrom(GXAttribute another)
        {
            Id          = another.Id;
            Name        = another.Name;
            Description	= another.Description;
            Title	    = another.Title;
            ColumnTitle	= another.ColumnTitle;
            Type	    = another.Type;
            SupertypeId	= another.SupertypeId;
            DomainId    = another.DomainId;
        }


        /// <summary>
        /// A SupertypeId of 0 is read as having no supertype.
        /// </summary>
        internal bool HasSuperType()
        {
            return !(SupertypeId == 0);
        }


    }
}
