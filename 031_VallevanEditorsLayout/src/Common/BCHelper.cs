/*
 * Turns an XML description of a nested Level tree into Level and AttributeItem objects. GetBC
 * parses the XML and loads every attribute of the named object from the knowledge base accessor
 * into a case-insensitive dictionary. LoadLevel and LoadAttribute then walk the tree recursively,
 * sharing that dictionary and the resolver. Each attribute's metadata is copied from the matching
 * knowledge base attribute, and Key and Kind are read from the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Vallevan.AbstractRepresentation;
using Vallevan.AbstractRepresentation.BC;
using Interop.Vallevan;
using Jalnora.Common.Properties;
using Jalnora.Common.Xml;

namespace Vallevan.Editors.Layout.Common
{
	class BCHelper
	{
		#region Public Methods
		public static Level GetBC(string name, string representation, IGxKnowledgeBaseAccesor resolver)
		{
			XmlDocument document = new XmlDocument();
			// With no resolver, the parser does not fetch external DTDs or entities that the XML
			// refers to.
			document.XmlResolver = null;
			try
			{
				document.LoadXml(representation);
				//Es la ruta raiz del database design translation
				XmlNode rootLevel = document.SelectSingleNode("/Level");
				XmlDocumentHelper doc = new XmlDocumentHelper(rootLevel);
				string rootName = "";
				doc.ReadElementString("Name", ref rootName);
				# region Parche	
				// The name argument always wins over the Name element, so the attribute query
				// below uses the caller's object name.
				if (rootName != name)
					rootName = name;
				# endregion
				// Lookups ignore case, so an XML name "CustomerId" matches a stored "CUSTOMERID".
				Dictionary<string, IGxComAttribute> attributesEntities = new Dictionary<string, IGxComAttribute>(StringComparer.InvariantCultureIgnoreCase);
				IGxComIterator iterAttribsForObject;
				try
				{
					// If the query throws, it is retried with 101 and then 2 as the last argument;
					// a third failure reaches the outer catch and GetBC returns null.
					iterAttribsForObject = resolver.GetIterAttsForObject("*", rootName, 0);
				}
				catch
				{
					try
					{
						iterAttribsForObject = resolver.GetIterAttsForObject("*", rootName, 101);
					}
					catch
					{
						iterAttribsForObject = resolver.GetIterAttsForObject("*", rootName, 2);
					}
				}
				while (iterAttribsForObject.Next() > 0)
				{
					IGxComAttribute currentAttribute = iterAttribsForObject.Current as IGxComAttribute;
					if (currentAttribute != null)
						attributesEntities[currentAttribute.Name] = currentAttribute;
				}

				Level dedomainRoot = LoadLevel(rootLevel, attributesEntities, resolver, true);
				dedomainRoot.IsRoot = true;
				return dedomainRoot;
			}
			catch {}
			return null;
		}

		private static Level LoadLevel(XmlNode node, Dictionary<string, IGxComAttribute> attributes, IGxKnowledgeBaseAccesor resolver, bool isRoot)
		{
			XmlDocumentHelper nodeDocument = new XmlDocumentHelper(node);
			string attName = "";
			nodeDocument.ReadElementString("Name", ref attName);
			Level att = new Level(attName);
			// The union XPath returns Attribute and Level children in document order, so Items
			// keeps the XML ordering.
			XmlNodeList childs = node.SelectNodes("Attribute|Level");
			foreach (XmlNode child in childs)
			{
				if (child.Name == "Attribute")
				{
					AttributeItem attItem = LoadAttribute(child, attributes, resolver);
					att.Items.Add(attItem);
				}
				else if (child.Name == "Level")
				{
					Level level = LoadLevel(child, attributes, resolver, false);
					att.Items.Add(level);
				}
			}
			return att;
		}

		private static AttributeItem LoadAttribute(XmlNode child, Dictionary<string, IGxComAttribute> attributes, IGxKnowledgeBaseAccesor resolver)
		{
			//Cargo los datos del XML
			XmlDocumentHelper nodeDocument = new XmlDocumentHelper(child);
			string attName = "";
			nodeDocument.ReadElementString("Name", ref attName);
			AttributeItem att = new AttributeItem(attName);
			
			IGxComAttribute currentAttribute;
			// Attributes missing from the root object's map are looked up by name one at a time.
			if (!attributes.TryGetValue(attName, out currentAttribute))
				currentAttribute = resolver.GetAttributeByName(attName);
			
			//Si lo encontre cargo los datos obtenidos
			if (currentAttribute != null)
			{
				// The local description is used when it is not empty; otherwise the general
				// description is used.
				att.Description = currentAttribute.LocalDescription.Length > 0 ? currentAttribute.LocalDescription : currentAttribute.Description;
				att.Decimals = currentAttribute.Decimals;
				att.DataType = (GxDataType)currentAttribute.Type;
				att.Length = currentAttribute.Length;
				att.IsEnumeration = currentAttribute.IsEnum;
				att.MimeType = currentAttribute.MimeType;
				att.Autonumber = currentAttribute.AutoNumber;
				att.Autogenerate = currentAttribute.Autogenerate;
				att.Formula = currentAttribute.Formula.Length > 0;
				att.Supertype = currentAttribute.Supertype;
			}
			//Cargo los datos del xml
			string attKey = "";
			if (nodeDocument.ReadElementString("Key", ref attKey))
				att.Key = true;

			string xnode = string.Empty;
			#region Kind
			att.Kind = AttributeKind.None;
			// An absent or unparseable Kind leaves the None default.
			if (nodeDocument.ReadElementString("Kind", ref xnode))
				try
				{
					att.Kind = (AttributeKind)Enum.Parse(typeof(AttributeKind), xnode);
				}
				catch { }
			#endregion
			return att;
		}
		#endregion
	}
}
