/*
 * Rule that, when applied to a database table, attaches a foreign key to ToTableName built from
 * user-chosen attribute pairs, unless a key with the same generated id is already there. The pairs
 * live in a ForeignKeyAttributes collection, which is saved to and read from XML and shown in a
 * property grid through AttributesDescriptor. ForeignKeyAttributesEditor opens the static
 * PropertyEditor to edit them. InitializeProperties must run before ObjectToProperties or
 * PropertiesToObject, because those read the properties collection it builds.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Jalnora.ReverseEngineering.Config.Util;

using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Core.Rules
{
	/// <summary>
	/// Adds to the table ObjName a foreign key to ToTableName that the database doesn't declare,
	/// pairing attributes of the table with the key attributes of ToTableName.
	/// </summary>
	public partial class AddRelationRule : Rule
	{
		/// <summary>
		/// Static, so one editor serves every instance of the rule; EditValue does nothing while it
		/// is null.
		/// </summary>
		private static IPropertyEditor propertyEditor;

		private string toTableName = "";
		private ForeignKeyAttributes attributes = new ForeignKeyAttributes();

		public AddRelationRule()
		{
			ruleScope = (int)ReverseConfiguration.RuleScopes.TABLE;
		}

		/// <summary>
		/// Dialog the property grid opens to edit the attribute pairs.
		/// </summary>
		public static IPropertyEditor PropertyEditor
		{
			get { return propertyEditor; }
			set { propertyEditor = value; }
		}

		public string ToTableName
		{
			get { return toTableName; }
			set { toTableName = value; }
		}

		public ForeignKeyAttributes Attributes
		{
			get { return attributes; }
		}

		/// <summary>
		/// One attribute pair: an attribute of the table and the key attribute it points at.
		/// </summary>
		public class ForeignKey
		{
			public string fromAttName;
			public string toAttName;

			public ForeignKey(string fromAtt, string toAtt)
			{
				fromAttName = fromAtt;
				toAttName = toAtt;
			}
		}

		[Editor(typeof(ForeignKeyAttributesEditor), typeof(UITypeEditor))]
		public class ForeignKeyAttributes : CollectionBase
		{
			public void Add(ForeignKey fk)
			{
				List.Add(fk);
			}

			public ForeignKey this[int index]
			{
				get { return (ForeignKey)List[index]; }
			}

			/// <summary>
			/// Joins the pairs with commas: pairs (A, X) and (B, Y) give "A -&gt; X, B -&gt; Y",
			/// and an empty collection gives an empty string.
			/// </summary>
			public override string ToString()
			{
				string s = "";
				foreach (ForeignKey fk in List)
					s = s + (s.Equals("") ? "" : ", ") + fk.fromAttName + " -> " + fk.toAttName;
				return s;
			}
		}

		/// <summary>
		/// Opens the rule's PropertyEditor on the attributes property.
		/// </summary>
		public class ForeignKeyAttributesEditor : UITypeEditor
		{
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.Modal;
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				// The same collection object is handed back, so the grid sees only changes made to
				// it in place.
				if (propertyEditor != null)
					propertyEditor.EditProperty(null);
				return value;
			}
		}

		public override bool MatchObjectName()
		{
			return true;
		}

		/// <summary>
		/// Adds the key to the table once; the key's id names the rule's two tables.
		/// </summary>
		public override void Apply(object obj, string tblName)
		{
			DBTable table = obj as DBTable;
			// Objects that are not tables, or that fail the rule's conditions, are left untouched.
			if (table == null || !IsOKWithConditions(obj, tblName))
				return;
			// For example, objName ORDERS and toTableName CUSTOMERS give REL_ORDERS_CUSTOMERS; if
			// that id is already on the table, a repeated Apply adds nothing.
			string fkId = "REL_" + objName + "_" + toTableName;
			foreach (DBForeignKey existing in table.ForeignKeys)
			{
				if (existing.DBFKId.Equals(fkId))
					return;
			}
			DBForeignKey fk = new DBForeignKey(fkId, toTableName);
			// Each pair is registered on the key before the key joins the table; with no pairs the
			// loop is skipped and the key is still added.
			foreach (ForeignKey pair in attributes)
				table.AttributeAsFK(fk, pair.fromAttName, pair.toAttName);
			table.ForeignKeys.Add(fk);
		}

		public override void Undo(object obj, string tblName)
		{
		}

		public override string ToString()
		{
			return "Add relation from \"" + objName + "\" to \"" + toTableName + "\" (" + attributes.ToString() + ")";
		}

		/// <summary>
		/// Writes ObjectName, ToTableName and an Attributes list of From/To elements, which is the
		/// layout FromXml reads back.
		/// </summary>
		public override void ToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("AddRelationRule");
			writer.WriteElementString("ObjectName", objName);
			writer.WriteElementString("ToTableName", toTableName);
			writer.WriteStartElement("Attributes");
			foreach (ForeignKey fk in attributes)
			{
				writer.WriteStartElement("Attribute");
				writer.WriteElementString("From", fk.fromAttName);
				writer.WriteElementString("To", fk.toAttName);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		public override void FromXml(XmlTextReader reader)
		{
			// Holds the last From seen, and each To pairs with it. From must therefore come before
			// its To, and a To with no earlier From pairs with an empty name.
			string from = "";
			// Reads until this rule's closing element; pairs are appended to the existing
			// collection, which is not cleared first.
			while (reader.Read())
				if (reader.NodeType.Equals(XmlNodeType.Element))
				{
					string name = reader.Name;
					if (name.Equals("ObjectName"))
						objName = reader.ReadString();
					if (name.Equals("ToTableName"))
						toTableName = reader.ReadString();
					if (name.Equals("From"))
						from = reader.ReadString();
					if (name.Equals("To"))
						attributes.Add(new ForeignKey(from, reader.ReadString()));
				}
				else if (reader.NodeType.Equals(XmlNodeType.EndElement) && reader.Name.Equals("AddRelationRule"))
					break;
		}

		public override void InitializeProperties()
		{
			properties = new CustomPropertyCollection();
			properties.Add(new CustomProperty("FromTableName", "From table", "Enter the name of the table that holds the relation attributes", "Rule Information", "", false, true));
			properties.Add(new CustomProperty("ToTableName", "To table", "Enter the name of the table the relation points at", "Rule Information", "", false, true));
			// The property's value is the field's own collection instance, and the custom
			// descriptor gives the grid its ForeignKeyAttributes type.
			CustomProperty attsProp = new CustomProperty("Attributes", "Attributes", "Pair the attributes of the From table with the key attributes of the To table", "Rule Information", attributes, false, true);
			attsProp.Descriptor = new AttributesDescriptor(attsProp);
			properties.Add(attsProp);
		}

		public override void ObjectToProperties()
		{
			properties.GetProperty("FromTableName").Value = objName;
			properties.GetProperty("ToTableName").Value = toTableName;
			properties.GetProperty("Attributes").Value = attributes;
		}

		public override void PropertiesToObject()
		{
			// Attributes is not copied back, because the property was given the field's collection
			// itself; a null Value in either text property throws here.
			objName = properties.GetProperty("FromTableName").Value.ToString();
			toTableName = properties.GetProperty("ToTableName").Value.ToString();
		}

		public override void RefreshProperties()
		{
		}
	}
}
