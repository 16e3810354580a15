// Stand-in for the ObjectXPathNavigator sample (Microsoft.MSDN): one node of the object graph; only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Microsoft.MSDN
{
	/// <summary>
	/// An object seen as an XML node: simple members become attributes, other members and the
	/// items of a collection become child elements; a simple value becomes a text node.
	/// </summary>
	public class ObjectXPathNode
	{
		private readonly XPathNodeType nodeType;
		private readonly string name;
		private readonly object boundObject;
		private readonly ObjectXPathNode parent;
		private readonly int index;
		private List<ObjectXPathNode> children;
		private List<ObjectXPathNode> attributes;

		internal ObjectXPathNode(XPathNodeType nodeType, string name, object boundObject, ObjectXPathNode parent, int index)
		{
			this.nodeType = nodeType;
			this.name = name;
			this.boundObject = boundObject;
			this.parent = parent;
			this.index = index;
		}

		public object BoundObject
		{
			get { return boundObject; }
		}

		internal XPathNodeType NodeType { get { return nodeType; } }
		internal string Name { get { return name; } }
		internal ObjectXPathNode Parent { get { return parent; } }
		internal int Index { get { return index; } }

		internal static ObjectXPathNode CreateRoot(object obj, XmlNameTable nameTable)
		{
			ObjectXPathNode root = new ObjectXPathNode(XPathNodeType.Root, "", obj, null, 0);
			root.children = new List<ObjectXPathNode>();
			if (obj != null)
				root.children.Add(new ObjectXPathNode(XPathNodeType.Element, nameTable.Add(ElementName(obj.GetType())), obj, root, 0));
			root.attributes = new List<ObjectXPathNode>();
			return root;
		}

		internal List<ObjectXPathNode> GetChildren(XmlNameTable nameTable)
		{
			if (children == null)
				Expand(nameTable);
			return children;
		}

		internal List<ObjectXPathNode> GetAttributes(XmlNameTable nameTable)
		{
			if (attributes == null)
				Expand(nameTable);
			return attributes;
		}

		internal string GetValue(XmlNameTable nameTable)
		{
			if (nodeType == XPathNodeType.Attribute || nodeType == XPathNodeType.Text)
				return (string)boundObject;
			StringBuilder text = new StringBuilder();
			foreach (ObjectXPathNode child in GetChildren(nameTable))
				text.Append(child.GetValue(nameTable));
			return text.ToString();
		}

		private void Expand(XmlNameTable nameTable)
		{
			children = new List<ObjectXPathNode>();
			attributes = new List<ObjectXPathNode>();
			if (nodeType != XPathNodeType.Element || boundObject == null)
				return;

			if (IsSimple(boundObject.GetType()))
			{
				children.Add(new ObjectXPathNode(XPathNodeType.Text, "", ToText(boundObject), this, 0));
			}
			else if (boundObject is IDictionary)
			{
				foreach (DictionaryEntry entry in (IDictionary)boundObject)
					AddElement(nameTable, XmlConvert.EncodeLocalName(entry.Key.ToString()), entry.Value);
			}
			else if (boundObject is IEnumerable)
			{
				foreach (object item in (IEnumerable)boundObject)
				{
					if (item != null)
						AddElement(nameTable, ElementName(item.GetType()), item);
				}
			}
			else
			{
				foreach (MemberInfo member in boundObject.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
				{
					object value;
					if (!TryGetValue(member, out value) || value == null)
						continue;
					if (IsSimple(value.GetType()))
						attributes.Add(new ObjectXPathNode(XPathNodeType.Attribute, nameTable.Add(member.Name), ToText(value), this, attributes.Count));
					else
						AddElement(nameTable, member.Name, value);
				}
			}
		}

		private void AddElement(XmlNameTable nameTable, string elementName, object value)
		{
			children.Add(new ObjectXPathNode(XPathNodeType.Element, nameTable.Add(elementName), value, this, children.Count));
		}

		private bool TryGetValue(MemberInfo member, out object value)
		{
			value = null;
			try
			{
				PropertyInfo property = member as PropertyInfo;
				if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
				{
					value = property.GetValue(boundObject, null);
					return true;
				}
				FieldInfo field = member as FieldInfo;
				if (field != null)
				{
					value = field.GetValue(boundObject);
					return true;
				}
			}
			catch (TargetInvocationException)
			{
			}
			return false;
		}

		private static bool IsSimple(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(Guid) || type == typeof(Type);
		}

		private static string ToText(object value)
		{
			if (value is bool)
				return (bool)value ? "true" : "false";
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static string ElementName(Type type)
		{
			if (type.IsArray)
				return "ArrayOf" + ElementName(type.GetElementType());
			string typeName = type.Name;
			int tick = typeName.IndexOf('`');
			if (tick >= 0)
				typeName = typeName.Substring(0, tick);
			return XmlConvert.EncodeLocalName(typeName);
		}
	}
}
