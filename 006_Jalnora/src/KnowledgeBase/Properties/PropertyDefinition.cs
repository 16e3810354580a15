/*
 * Describes one property's name, display name and type, and converts user-entered values into
 * their stored form. A definition is built either directly or from an XML node, whose optional
 * Enum/Item children supply a table of allowed names and their stored values. TranslateValue
 * consults that table first and otherwise only rewrites boolean words.
 */
using System;
using System.Xml;
using System.Collections.Specialized;

namespace Jalnora.KnowledgeBase.Properties
{
    /// <summary>
    /// Provee la descripcion de una propiedad GX. Info como 
    /// su tipo real, su nombre, tipo, etc.
    /// </summary>
    public class PropertyDefinition
    {
        private string m_Name;
        private PropertyType m_Type;
        private string m_FriendlyName;
        /// <summary>
        /// Keys are upper-cased item names so that lookups ignore case; the field is null when the
        /// definition has no enumerated items.
        /// </summary>
        private HybridDictionary m_ValueRange;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public PropertyType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        public string FriendlyName
        {
            get { return m_FriendlyName;}
            set { m_FriendlyName = value;}
        }

        public PropertyDefinition(string name, PropertyType type)
        {
            m_Name = name;
            m_FriendlyName = name;
            m_Type = type;
        }
        public PropertyDefinition(string name, PropertyType type, string friendlyName)
        {
            m_Name = name;
            m_FriendlyName = friendlyName;
            m_Type = type;
        }
        /// <summary>
        /// With a value table, the input is upper-cased and looked up, so "yes" matches an item
        /// named Yes; an unknown name throws. Without a table, Boolean properties turn true or
        /// false, in any case, into "1" or "0", and every other value is returned unchanged.
        /// </summary>
        public string TranslateValue(string val)
        {
            if (m_ValueRange != null)
            {
                if (m_ValueRange[val.ToUpper()] != null)
                    return (string)m_ValueRange[val.ToUpper()];
                else
                    throw new Exception("Invalid Value for property: " + val);
            }
            else
            {
                if (m_Type == PropertyType.Boolean)
                {
                    //por algun lado inventaron el true y false, asi que hay que agregarlo!
                    if (string.Compare(val, "false", true) == 0)
                        return "0";
                    if (string.Compare(val, "true", true) == 0)
                        return "1";
                    //si no era true o false, lo pasamos directo
                    return val;
                }
            }
            return val;
        }
        /// <summary>
        /// Every child element is optional, and a field whose element is missing keeps its default.
        /// Unlike the other constructors, this one does not default FriendlyName to Name.
        /// </summary>
        public PropertyDefinition(XmlNode node)
        {
            XmlNode temp = node.SelectSingleNode("Name");
            if (temp != null)
                this.m_Name = temp.InnerText;
            temp = node.SelectSingleNode("FriendlyName");
            if (temp != null)
                this.m_FriendlyName = temp.InnerText;
            else
            {
                //en las versiones mas viejas no existia este "FriendlyName", 
                //pero existia UIName
                temp = node.SelectSingleNode("UIName");
                // UIName is used only when FriendlyName is absent, with its spaces removed, so
                // "Generate Code" becomes "GenerateCode".
                if (temp != null)
                    this.m_FriendlyName = temp.InnerText.Replace(" ", "");
            }
            temp = node.SelectSingleNode("Type");
            if (temp != null)
                this.m_Type = (PropertyType)Enum.Parse(typeof(PropertyType), temp.InnerText, true);

            XmlNodeList items = node.SelectNodes("Enum/Item");
            // The dictionary is created only when items exist, which is how TranslateValue tells
            // enumerated properties apart from the rest.
            if (items.Count > 0)
                m_ValueRange = new HybridDictionary();
            foreach(XmlNode item in items)
            {
                XmlAttribute name = item.Attributes["Name"];
                // Items without a Name attribute are skipped; when a name repeats, the last value
                // wins.
                if (name != null)
                {
                    XmlAttribute val = item.Attributes["Value"];
                    m_ValueRange[name.Value.ToUpper()] = val.Value;
                }
            }
        }
    }
}
