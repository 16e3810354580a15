// Stand-in for the ObjectXPathNavigator sample (Microsoft.MSDN): an XPathNavigator over an object graph; only the members this project calls.
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace Microsoft.MSDN
{
	public class ObjectXPathNavigator : XPathNavigator
	{
		private readonly XmlNameTable nameTable;
		private ObjectXPathNode current;

		public ObjectXPathNavigator(object obj)
		{
			nameTable = new NameTable();
			current = ObjectXPathNode.CreateRoot(obj, nameTable);
		}

		private ObjectXPathNavigator(ObjectXPathNavigator other)
		{
			nameTable = other.nameTable;
			current = other.current;
		}

		/// <summary>
		/// The node the navigator stands on; its BoundObject is the object (or text) behind it.
		/// </summary>
		public ObjectXPathNode CurrentObject
		{
			get { return current; }
		}

		public override XPathNavigator Clone()
		{
			return new ObjectXPathNavigator(this);
		}

		public override bool IsSamePosition(XPathNavigator other)
		{
			ObjectXPathNavigator nav = other as ObjectXPathNavigator;
			return nav != null && nav.current == current;
		}

		public override bool MoveTo(XPathNavigator other)
		{
			ObjectXPathNavigator nav = other as ObjectXPathNavigator;
			if (nav == null || nav.nameTable != nameTable)
				return false;
			current = nav.current;
			return true;
		}

		public override bool MoveToFirstAttribute()
		{
			if (current.NodeType != XPathNodeType.Element)
				return false;
			return MoveToIndex(current.GetAttributes(nameTable), 0);
		}

		public override bool MoveToNextAttribute()
		{
			if (current.NodeType != XPathNodeType.Attribute)
				return false;
			return MoveToIndex(current.Parent.GetAttributes(nameTable), current.Index + 1);
		}

		public override bool MoveToFirstChild()
		{
			if (current.NodeType != XPathNodeType.Element && current.NodeType != XPathNodeType.Root)
				return false;
			return MoveToIndex(current.GetChildren(nameTable), 0);
		}

		public override bool MoveToNext()
		{
			if (current.Parent == null || current.NodeType == XPathNodeType.Attribute)
				return false;
			return MoveToIndex(current.Parent.GetChildren(nameTable), current.Index + 1);
		}

		public override bool MoveToPrevious()
		{
			if (current.Parent == null || current.NodeType == XPathNodeType.Attribute)
				return false;
			return MoveToIndex(current.Parent.GetChildren(nameTable), current.Index - 1);
		}

		public override bool MoveToParent()
		{
			if (current.Parent == null)
				return false;
			current = current.Parent;
			return true;
		}

		private bool MoveToIndex(List<ObjectXPathNode> nodes, int index)
		{
			if (index < 0 || index >= nodes.Count)
				return false;
			current = nodes[index];
			return true;
		}

		public override bool MoveToFirstNamespace(XPathNamespaceScope namespaceScope)
		{
			return false;
		}

		public override bool MoveToNextNamespace(XPathNamespaceScope namespaceScope)
		{
			return false;
		}

		public override bool MoveToId(string id)
		{
			return false;
		}

		public override XmlNameTable NameTable { get { return nameTable; } }
		public override XPathNodeType NodeType { get { return current.NodeType; } }
		public override string LocalName { get { return current.Name; } }
		public override string Name { get { return current.Name; } }
		public override string NamespaceURI { get { return string.Empty; } }
		public override string Prefix { get { return string.Empty; } }
		public override string BaseURI { get { return string.Empty; } }
		public override string Value { get { return current.GetValue(nameTable); } }

		public override bool IsEmptyElement
		{
			get { return current.NodeType == XPathNodeType.Element && current.GetChildren(nameTable).Count == 0; }
		}
	}
}
