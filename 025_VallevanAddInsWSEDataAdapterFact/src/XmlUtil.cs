using System.Xml;

namespace Vallevan.AddIns.WSEDataAdapterFactory.Designers
{
	public class XmlUtil
	{
		private XmlUtil()
		{
		}

		//Metodo que retorna un nodo que puede o no existir, y si no existe crea el nodo en el ultimo nivel donde el nodo padre esta contenido es root
		public static XmlNode GetOrCreateNode(XmlDocument document, XmlNode root, string node)
		{
			// The node name goes straight into an XPath expression, so it must be a plain child
			// element name; only the first match is used.
			XmlNodeList found = root.SelectNodes("./" + node);

			if (found.Count == 0)
				return root.AppendChild(document.CreateElement(node));
			else
				return found[0];
		}

		//Metodo que retorna un nodo que puede o no existir (vaciando sus hijos), y si no existe crea el nodo en el ultimo nivel donde el nodo padre esta contenido es root
		public static XmlNode ClearOrCreateNode(XmlDocument document, XmlNode root, string node)
		{
			XmlNodeList found = root.SelectNodes("./" + node);

			if (found.Count == 0)
				return root.AppendChild(document.CreateElement(node));
			else
			{
				// Removes children last to first so the live ChildNodes list stays valid while
				// shrinking; attributes of the node are kept.
				for (int i = found[0].ChildNodes.Count - 1; i >= 0; i--)
					found[0].RemoveChild(found[0].ChildNodes[i]);
				return found[0];
			}
		}


		public static XmlAttribute GetOrCreateAndSetAttribute(XmlDocument document, XmlNode root, string name, string value)
		{
			// Reuses an existing attribute, so repeated calls overwrite the value instead of
			// duplicating it.
			XmlAttribute found = root.Attributes[name];

			if (found == null)
			{
				found = document.CreateAttribute(name);
				root.Attributes.Append(found);
			}
			found.Value = value;

			return found;
		}

		/// <summary>
		/// Always creates a new attribute; if one with that name exists, appending replaces it
		/// rather than adding a second.
		/// </summary>
		public static XmlAttribute CreateAndSetAttribute(XmlDocument document, XmlNode root, string name, string value)
		{
			XmlAttribute found = document.CreateAttribute(name);

			found.Value = value;
			root.Attributes.Append(found);

			return found;
		}
	}
}
