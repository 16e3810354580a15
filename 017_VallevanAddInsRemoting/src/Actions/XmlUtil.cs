using System.Xml;

namespace Vallevan.AddIns.Remoting.Actions
{
    /// <summary>
    /// Handles xml files
    /// </summary>
    public class XmlUtil
    {
        #region Ctor
        /// <summary>
        /// Ctor
        /// </summary>
        private XmlUtil()
        {
        }
        #endregion

        #region Xml Tools
        #region GetOrCreateNode
        /// <summary>
        /// Gets or Creates a node
        /// </summary>
        /// <param name="document">The appSettings doc</param>
        /// <param name="root">the root parent node.</param>
        /// <param name="node">the node to get or create</param>
        /// <returns>The generated node</returns>
        public static XmlNode GetOrCreateNode(XmlDocument document, XmlNode root, string node)
        {
            // The node name is used as a relative XPath step, so only direct children match; a
            // name with XPath syntax in it changes what is selected.
            XmlNodeList node_ = root.SelectNodes("./" + node);
            if (node_.Count == 0)
            {
                // AppendChild returns the appended node, so the new empty element is returned and
                // placed after any existing children.
                return root.AppendChild(document.CreateElement(node));
            }
            else
            {
                // With several matching children, only the first is returned; the rest are left as
                // they are.
                return node_[0];
            }
        }
        #endregion GetOrCreateNode
        #region ClearOrCreateNode
        /// <summary>
        /// Clears or creates a node
        /// </summary>
        /// <param name="document">The appSettings Doc</param>
        /// <param name="root">The root node containing the node</param>
        /// <param name="node">The node to clear and/or create</param>
        /// <returns>The node</returns>
        public static XmlNode ClearOrCreateNode(XmlDocument document, XmlNode root, string node)
        {
            XmlNodeList node_ = root.SelectNodes("./" + node);
            if (node_.Count == 0)
            {
                return root.AppendChild(document.CreateElement(node));
            }
            else
            {
                // Removes children from last to first so each index stays valid while the list
                // shrinks; attributes of the node are kept, only its children go.
                for (int i = node_[0].ChildNodes.Count - 1; i >= 0; i--)
                {
                    node_[0].RemoveChild(node_[0].ChildNodes[i]);
                }
                return node_[0];
            }
        }
        #endregion ClearOrCreateNode
        #region GetOrCreateAndSetAttribute
        /// <summary>
        /// Gets or creates an attribute and sets its value
        /// </summary>
        /// <param name="document">The document</param>
        /// <param name="root">The root node containing the attribute</param>
        /// <param name="name">The name of the attribute</param>
        /// <param name="value">The value of the attribute</param>
        /// <returns></returns>
        public static XmlAttribute GetOrCreateAndSetAttribute(XmlDocument document, XmlNode root, string name, string value)
        {
            // Looks the attribute up by qualified name; an existing one is overwritten in place,
            // keeping its position among the node's attributes.
            XmlAttribute attribute = root.Attributes[name];
            if (attribute == null)
            {
                attribute = document.CreateAttribute(name);
                root.Attributes.Append(attribute);
            }
            attribute.Value = value;
            return attribute;
        }
        #endregion GetOrCreateAndSetAttribute
        #region CreateAndSetAttribute
        /// <summary>
        /// Creates an attribute and sets its value
        /// </summary>
        /// <param name="document">The document</param>
        /// <param name="root">The root node containing the attribute</param>
        /// <param name="name">The name of the attribute</param>
        /// <param name="value">The value of the attribute</param>
        /// <returns></returns>
        public static XmlAttribute CreateAndSetAttribute(XmlDocument document, XmlNode root, string name, string value)
        {
            // Append replaces any attribute of the same name already on the node, so this never
            // leaves two attributes with one name.
            XmlAttribute attribute = document.CreateAttribute(name);
            attribute.Value = value;
            root.Attributes.Append(attribute);
            return attribute;
        }
        #endregion CreateAndSetAttribute
        #endregion Xml Tools
    }
}
