/*
 * Reads a model's stored properties by name, querying the Property table on every request with no
 * caching. Typed wrappers turn the stored text into a number, a boolean or a string.
 */
using System;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Properties
{
    public class PropertyLoader
    {
        private GxModel m_Model;
        private IPropertyDescriptor m_Descriptor;

        public PropertyLoader(GxModel model)
        {
            m_Model = model;
        }

        public IPropertyDescriptor Descriptor
        {
            get 
            { 
                return m_Descriptor; 
            }
            set 
            { 
                m_Descriptor = value; 
            }
        }
        public bool GetProperty(string name, out string value)
        {
            value = "";
            string realName = name;
            // An optional descriptor maps the requested name to the stored id before the query
            // runs.
            if (m_Descriptor != null)
            {
                realName = m_Descriptor.GetName(name);
            }
            // Double quotes inside the name are doubled so they stay within the quoted literal;
            // only the first matching row is read.
            using (KnowledgeBaseQuery dr =
                m_Model.KB.ExecuteQuery(string.Format("SELECT * FROM Property WHERE MdlId={0} AND PropId=\"{1}\"", 
                    m_Model.Id, (realName ?? "").Replace("\"", "\"\""))))
            {
                if (dr.Read())
                {
                    value = (string)dr["PropValue"];
                    return true;
                }
            }
            return false;
        }
        public int GetNumericProperty(string name)
        {
            string value;
            if (GetProperty(name, out value))
            {
                // int.Parse throws FormatException when the stored text is not an integer; a
                // missing property yields 0.
                return int.Parse(value);
            }
            return 0;
        }
        public bool GetBooleanProperty(string name)
        {
            string value;
            if (GetProperty(name, out value))
            {
                // "True" and "False" parse directly. Any other text falls through to int.Parse, so
                // "1" gives true, "0" gives false, and non-numeric text throws.
                try
                {
                    return Convert.ToBoolean(value);
                }
                catch
                {
                }
                return Convert.ToBoolean(int.Parse(value));
            }
            return false;
        }
        /// <summary>
        /// Returns an empty string for a missing property, so a stored empty value and a missing
        /// one look the same to the caller.
        /// </summary>
        public string GetCharacterProperty(string name)
        {
            string value;
            if (GetProperty(name, out value))
            {
                return value;
            }
            return "";
        }
    }
}
