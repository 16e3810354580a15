using System.Xml;

namespace Jalnora.Common.Xml
{
	/// <summary>
	/// Reads the child elements of the current node.
	/// </summary>
	public class XmlDocumentHelper
	{
		private XmlNode currentNode;

		public XmlDocumentHelper(XmlNode node)
		{
			currentNode = node;
		}

		public XmlNode CurrentNode
		{
			get { return currentNode; }
			set { currentNode = value; }
		}

		/// <summary>
		/// The text of the first child element of that name; false, leaving value as it was, when
		/// there is none.
		/// </summary>
		public bool ReadElementString(string name, ref string value)
		{
			if (currentNode == null)
				return false;
			XmlNode child = currentNode.SelectSingleNode(name);
			if (child == null)
				return false;
			value = child.InnerText;
			return true;
		}
	}
}
