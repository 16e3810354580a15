/*
 * Changes the data type of attributes during analysis and stores that change as a user rule. Apply
 * first checks the rule's scope through IsOKWithConditions. It then compares the attribute's
 * current type name, and optionally its length and decimals, with the Old values, and puts in a
 * new DBDataType built from the New values. The six settings are kept as strings so the property
 * grid can edit them directly. ObjectToProperties and PropertiesToObject copy them to and from the
 * grid, ToXml and FromXml save and load them, and ToString describes them.
 */
using System.Xml;

using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Jalnora.ReverseEngineering.Config.Util;

using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Core.Rules
{
	/// <summary>
	/// Gives the attributes of type OldType (and, when given, of length OldLength and decimals
	/// OldDecimals) the type NewType; a new length or decimals left empty keeps the old one.
	/// </summary>
	public class ChangeTypeRule : Rule
	{
		/// <summary>
		/// An empty or blank length or decimals means any value when matching and keep the current
		/// value when changing.
		/// </summary>
		private string oldType = "";
		private string oldLength = "";
		private string oldDecimals = "";
		private string newType = "";
		private string newLength = "";
		private string newDecimals = "";

		public ChangeTypeRule()
		{
			// Because the scope is attributes, IsOKWithConditions rejects indexes, tables and
			// views for this rule.
			ruleScope = (int)ReverseConfiguration.RuleScopes.ATTRIBUTE;
		}

		#region Properties
		public string OldType
		{
			get { return oldType; }
			set { oldType = value; }
		}

		public string OldLength
		{
			get { return oldLength; }
			set { oldLength = value; }
		}

		public string OldDecimals
		{
			get { return oldDecimals; }
			set { oldDecimals = value; }
		}

		public string NewType
		{
			get { return newType; }
			set { newType = value; }
		}

		public string NewLength
		{
			get { return newLength; }
			set { newLength = value; }
		}

		public string NewDecimals
		{
			get { return newDecimals; }
			set { newDecimals = value; }
		}
		#endregion

		public override bool MatchObjectName()
		{
			// Returning false lets an empty attribute name pick every attribute, and with regular
			// expression matching the pattern only has to occur somewhere in the name.
			return false;
		}

		public override void Apply(object obj, string tblName)
		{
			DBAttribute att = obj as DBAttribute;
			if (att == null || !IsOKWithConditions(obj, tblName))
				return;
			// The type name is compared ignoring case, after trimming OldType, so "VARCHAR "
			// matches an attribute of type varchar.
			if (!StringUtil.EqualsIgnoreCase(att.Type.Name, oldType.Trim()))
				return;
			// Length and decimals only narrow the match when given; a value that is not a whole
			// number makes long.Parse or int.Parse throw a FormatException here.
			if (!oldLength.Trim().Equals("") && att.Type.Length != long.Parse(oldLength))
				return;
			if (!oldDecimals.Trim().Equals("") && att.Type.Decimals != int.Parse(oldDecimals))
				return;
			// A new DBDataType replaces the attribute's type rather than editing it; for example
			// NewType "VarChar" with NewLength empty turns a varchar of length 40 into VarChar of
			// length 40 with its old decimals.
			DBDataType type = new DBDataType();
			type.Name = newType.Trim();
			type.Length = newLength.Trim().Equals("") ? att.Type.Length : long.Parse(newLength);
			type.Decimals = newDecimals.Trim().Equals("") ? att.Type.Decimals : int.Parse(newDecimals);
			att.Type = type;
		}

		public override void Undo(object obj, string tblName)
		{
		}

		public override string ToString()
		{
			// Example: OldType "char", OldLength "10", NewType "Character" and NewLength "20" give
			// "Change type char(10) to Character(20)", followed by the attribute and table when
			// they are set.
			string s = "Change type " + oldType + Size(oldLength, oldDecimals) + " to " + newType + Size(newLength, newDecimals);
			if (!objName.Trim().Equals(""))
				s = s + " of \"" + objName + "\"";
			if (!tableName.Trim().Equals(""))
				s = s + " in table \"" + tableName + "\"";
			return s;
		}

		private static string Size(string length, string decimals)
		{
			// Decimals are shown only together with a length, so a blank length hides them.
			if (length.Trim().Equals(""))
				return "";
			if (decimals.Trim().Equals(""))
				return "(" + length + ")";
			return "(" + length + "," + decimals + ")";
		}

		public override void ToXml(XmlTextWriter writer)
		{
			// Matching is saved as "1" for exact and "2" for regular expression, the codes FromXml
			// reads back.
			writer.WriteStartElement("ChangeTypeRule");
			writer.WriteElementString("ObjectName", objName);
			writer.WriteElementString("TableName", tableName);
			writer.WriteElementString("Matching", matching == Rule.ScopeMatching.EXACT_MATCH ? "1" : "2");
			writer.WriteElementString("OldType", oldType);
			writer.WriteElementString("OldLength", oldLength);
			writer.WriteElementString("OldDecimals", oldDecimals);
			writer.WriteElementString("NewType", newType);
			writer.WriteElementString("NewLength", newLength);
			writer.WriteElementString("NewDecimals", newDecimals);
			writer.WriteEndElement();
		}

		public override void FromXml(XmlTextReader reader)
		{
			// Reads child elements until the closing ChangeTypeRule tag; an absent element leaves
			// its field unchanged, and a Matching number other than 1 loads as regular expression.
			while (reader.Read())
				if (reader.NodeType.Equals(XmlNodeType.Element))
				{
					string name = reader.Name;
					if (name.Equals("ObjectName"))
						objName = reader.ReadString();
					if (name.Equals("TableName"))
						tableName = reader.ReadString();
					if (name.Equals("Matching"))
						matching = int.Parse(reader.ReadString()) == 1 ? Rule.ScopeMatching.EXACT_MATCH : Rule.ScopeMatching.REGULAR_EXPRESION;
					if (name.Equals("OldType"))
						oldType = reader.ReadString();
					if (name.Equals("OldLength"))
						oldLength = reader.ReadString();
					if (name.Equals("OldDecimals"))
						oldDecimals = reader.ReadString();
					if (name.Equals("NewType"))
						newType = reader.ReadString();
					if (name.Equals("NewLength"))
						newLength = reader.ReadString();
					if (name.Equals("NewDecimals"))
						newDecimals = reader.ReadString();
				}
				else if (reader.NodeType.Equals(XmlNodeType.EndElement) && reader.Name.Equals("ChangeTypeRule"))
					break;
		}

		public override void InitializeProperties()
		{
			// Called from the Rule constructor before it appends the Matching property, so this
			// list holds only the rule's own properties, named as ObjectToProperties and
			// PropertiesToObject look them up.
			properties = new CustomPropertyCollection();
			properties.Add(new CustomProperty("OldType", "Old type", "Enter the database type to change", "Rule Information", "", false, true));
			properties.Add(new CustomProperty("OldLength", "Old length", "Enter the length of the type to change, or leave it empty for any length", "Rule Information", "", false, true));
			properties.Add(new CustomProperty("OldDecimals", "Old decimals", "Enter the decimals of the type to change, or leave it empty for any", "Rule Information", "", false, true));
			properties.Add(new CustomProperty("NewType", "New type", "Enter the new type", "Rule Information", "", false, true));
			properties.Add(new CustomProperty("NewLength", "New length", "Enter the new length, or leave it empty to keep the old one", "Rule Information", "", false, true));
			properties.Add(new CustomProperty("NewDecimals", "New decimals", "Enter the new decimals, or leave them empty to keep the old ones", "Rule Information", "", false, true));
			properties.Add(new CustomProperty("ObjName", "Attribute name", "Enter the name of the attribute, or leave it empty for every attribute", "Rule Scope", "", false, true));
			properties.Add(new CustomProperty("TableName", "Table name", "Enter the name of the table you want the rule to be applied in. If no name is entered, the rule will be applied in all tables", "Rule Scope", "", false, true));
		}

		public override void ObjectToProperties()
		{
			properties.GetProperty("OldType").Value = oldType;
			properties.GetProperty("OldLength").Value = oldLength;
			properties.GetProperty("OldDecimals").Value = oldDecimals;
			properties.GetProperty("NewType").Value = newType;
			properties.GetProperty("NewLength").Value = newLength;
			properties.GetProperty("NewDecimals").Value = newDecimals;
			properties.GetProperty("ObjName").Value = objName;
			properties.GetProperty("TableName").Value = tableName;
			// These texts are the values of MatchingConverter; PropertiesToObject reads any text
			// but "Regular expression" as exact matching.
			properties.GetProperty("Matching").Value = matching == Rule.ScopeMatching.EXACT_MATCH ? "Exact matching" : "Regular expression";
		}

		public override void PropertiesToObject()
		{
			oldType = properties.GetProperty("OldType").Value.ToString();
			oldLength = properties.GetProperty("OldLength").Value.ToString();
			oldDecimals = properties.GetProperty("OldDecimals").Value.ToString();
			newType = properties.GetProperty("NewType").Value.ToString();
			newLength = properties.GetProperty("NewLength").Value.ToString();
			newDecimals = properties.GetProperty("NewDecimals").Value.ToString();
			objName = properties.GetProperty("ObjName").Value.ToString();
			tableName = properties.GetProperty("TableName").Value.ToString();
			matching = properties.GetProperty("Matching").Value.ToString().Equals("Regular expression") ? Rule.ScopeMatching.REGULAR_EXPRESION : Rule.ScopeMatching.EXACT_MATCH;
		}

		public override void RefreshProperties()
		{
		}
	}
}
