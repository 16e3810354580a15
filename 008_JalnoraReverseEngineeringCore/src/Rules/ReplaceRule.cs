/*
 * Defines a rule that replaces one literal piece of text with another inside the names of matching
 * database objects. Apply edits attribute, foreign-key attribute, index, table and view names once
 * IsOKWithConditions accepts the object. DoReplace applies the same replacement to the text of a
 * regular-expression match. The XML and property methods handle the same element names and display
 * strings as RenameRule, plus ToReplace and ReplaceWith.
 */
using System;
using System.Xml;
using System.Reflection;
using System.ComponentModel;
using System.Text.RegularExpressions;

using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;

using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Core.Rules
{
	/// <summary>
	/// Summary description for ReplaceRule.
	/// </summary>
	public class ReplaceRule : Rule
	{
		private string toReplace;
		private string replaceWith;

		public ReplaceRule()
		{
			toReplace = "";
			replaceWith = "";
		}

		#region Properties

		public string ToReplace
		{
			get { return toReplace; }
			set { toReplace = value; }
		}

		public string ReplaceWith
		{
			get { return replaceWith; }
			set { replaceWith = value; }
		}

		#endregion

		/// <summary>
		/// Returns false, whereas RenameRule returns true.
		/// </summary>
		public override bool MatchObjectName()
		{
			return false;
		}

		/// <summary>
		/// String.Replace replaces every ordinal occurrence. Example: toReplace "tbl_" with
		/// replaceWith "" turns "tbl_customer" into "customer". toReplace must be a non-empty
		/// string by the time a matched object gets here, because Replace rejects null and empty
		/// search text.
		/// </summary>
		public override void Apply(object obj, string tblName)
		{
			if (IsOKWithConditions(obj, tblName))
				if (obj.GetType().Equals(typeof(DBAttribute)) || obj.GetType().Equals(typeof(DBFKAttribute)))
				{
					((DBAttribute)obj).Name = ((DBAttribute)obj).Name.Replace(toReplace, replaceWith);
				}
				else if (obj.GetType().Equals(typeof(DBIndex)))
					((DBIndex)obj).Name = ((DBIndex)obj).Name.Replace(toReplace, replaceWith);
				else if (obj.GetType().Equals(typeof(DBTable)) || obj.GetType().Equals(typeof(DBView)))
					((DBObject)obj).Name = ((DBObject)obj).Name.Replace(toReplace, replaceWith);
		}

		/// <summary>
		/// Has the shape of a MatchEvaluator, so Regex.Replace can call it for each match, and only
		/// the matched text is changed. Example: for the match "old_id", toReplace "old" and
		/// replaceWith "new" give "new_id".
		/// </summary>
		public string DoReplace(Match m)
		{
			return m.ToString().Replace(toReplace, replaceWith);
		}

		public override void Undo(object obj, string tblName)
		{
		}

		/// <summary>
		/// The ANY scope adds no suffix. Example: "_" replaced with "" under scope INDEX with a
		/// blank tableName gives: Replace ocurrences of "_" with "" in indexes.
		/// </summary>
		public override string ToString()
		{
			string s = "Replace ocurrences of \"" + this.toReplace + "\" with \"" + replaceWith + "\"";
			if (ruleScope == (int)ReverseConfiguration.RuleScopes.ATTRIBUTE)
				s = s + " in attributes";
			else if (ruleScope == (int)ReverseConfiguration.RuleScopes.INDEX)
				s = s + " in indexes";
			else if (ruleScope == (int)ReverseConfiguration.RuleScopes.TABLE)
				s = s + " in tables";
			// Uses the same condition as RenameRule: the table part is added only for a non-blank
			// table name, exact matching and a scope other than TABLE. tableName must not be null.
			if (!tableName.Trim().Equals("") && this.matching == Rule.ScopeMatching.EXACT_MATCH &&
				ruleScope != (int)ReverseConfiguration.RuleScopes.TABLE)
				s = s + " in table \"" + tableName + "\"";
			return s;
		}

		public override void ToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("ReplaceRule");
			writer.WriteElementString("ObjectName", objName);
			writer.WriteElementString("TableName", tableName);
			// Saves Matching as 1 for exact matching and 2 otherwise. FromXml maps 1 back to exact
			// matching and every other number to regular-expression matching.
			writer.WriteElementString("Matching", matching == Rule.ScopeMatching.EXACT_MATCH ? "1" : "2");
			writer.WriteElementString("Scope", ruleScope.ToString());
			writer.WriteElementString("ToReplace", toReplace);
			writer.WriteElementString("ReplaceWith", replaceWith);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads child elements until the closing ReplaceRule element and skips unknown ones. A
		/// Matching or Scope value that is not numeric makes int.Parse throw.
		/// </summary>
		public override void FromXml(XmlTextReader reader)
		{
			while (reader.Read())
				if (reader.NodeType.Equals(XmlNodeType.Element))
				{
					string name = reader.Name;
					if (name.Equals("ObjectName"))
						this.objName = reader.ReadString();
					if (name.Equals("TableName"))
						this.tableName = reader.ReadString();
					if (name.Equals("Matching"))
						this.matching = int.Parse(reader.ReadString()) == 1 ? Rule.ScopeMatching.EXACT_MATCH : Rule.ScopeMatching.REGULAR_EXPRESION;
					if (name.Equals("Scope"))
						this.ruleScope = int.Parse(reader.ReadString());
					if (name.Equals("ToReplace"))
						this.toReplace = reader.ReadString();
					if (name.Equals("ReplaceWith"))
						this.replaceWith = reader.ReadString();
				}
				else if (reader.NodeType.Equals(XmlNodeType.EndElement))
				{
					string name = reader.Name;
					if (name.Equals("ReplaceRule"))
						break;
				}
		}

		/// <summary>
		/// The properties are added in display order: ToReplace, ReplaceWith, RuleScope, ObjName,
		/// TableName. The Rule constructor adds the "Matching" property after them.
		/// </summary>
		public override void InitializeProperties()
		{

			CustomProperty myProp = null;
			properties = new CustomPropertyCollection();
			myProp = new CustomProperty("ToReplace", "To replace",
				"Enter the text you want to replace",
				"Rule Information", "", false, true);
			properties.Add(myProp);
			myProp = new CustomProperty("ReplaceWith", "Replace with",
				"Enter the text you want to replace with", "Rule Information", "", false, true);
			properties.Add(myProp);
			myProp = new CustomProperty("RuleScope", "Object type",
				"Choose the object type you want the rule to be applied to", "Rule Scope", "", false, true);
			myProp.Converter = new ScopeConverter();
			properties.Add(myProp);
			myProp = new CustomProperty("ObjName", "Object name",
				"Enter the name of the Table, Attribute or Index you want to do the replace",
				"Rule Scope", "", false, true);
			properties.Add(myProp);
			myProp = new CustomProperty("TableName", "Table name",
				"Enter the name of the table you want the rule to be applied in. If no name is entered, " +
				"the rule will be applied in all tables",
				"Rule Scope", "", false, true);
			properties.Add(myProp);
		}

		/// <summary>
		/// A scope outside the four listed leaves the RuleScope display value unchanged.
		/// </summary>
		public override void ObjectToProperties()
		{
			properties.GetProperty("ToReplace").Value = toReplace;
			properties.GetProperty("ReplaceWith").Value = replaceWith;
			properties.GetProperty("ObjName").Value = objName;
			properties.GetProperty("TableName").Value = tableName;
			if (this.matching == Rule.ScopeMatching.EXACT_MATCH)
				properties.GetProperty("Matching").Value = "Exact matching";
			else if (this.matching == Rule.ScopeMatching.REGULAR_EXPRESION)
				properties.GetProperty("Matching").Value = "Regular expression";
			if (ruleScope == (int)ReverseConfiguration.RuleScopes.ANY)
				properties.GetProperty("RuleScope").Value = "Any";
			else if (ruleScope == (int)ReverseConfiguration.RuleScopes.ATTRIBUTE)
				properties.GetProperty("RuleScope").Value = "Attribute";
			else if (ruleScope == (int)ReverseConfiguration.RuleScopes.INDEX)
				properties.GetProperty("RuleScope").Value = "Index";
			else if (ruleScope == (int)ReverseConfiguration.RuleScopes.TABLE)
				properties.GetProperty("RuleScope").Value = "Table";
		}

		public override void PropertiesToObject()
		{
			toReplace = (string)properties.GetProperty("ToReplace").Value;
			// Assigns through the ReplaceWith property, which has the same effect as setting the
			// replaceWith field directly.
			ReplaceWith = (string)properties.GetProperty("ReplaceWith").Value;
			objName = (string)properties.GetProperty("ObjName").Value;
			tableName = (string)properties.GetProperty("TableName").Value;
			// Matching and RuleScope must hold non-null strings. Unrecognized text leaves matching
			// or ruleScope as it was.
			string matchVal = (string)(properties.GetProperty("Matching").Value);
			if (matchVal.Equals("Exact matching"))
				matching = Rule.ScopeMatching.EXACT_MATCH;
			else if (matchVal.Equals("Regular expression"))
				matching = Rule.ScopeMatching.REGULAR_EXPRESION;
			string val = (string)properties.GetProperty("RuleScope").Value;
			if (val.Equals("Any"))
				ruleScope = (int)ReverseConfiguration.RuleScopes.ANY;
			else if (val.Equals("Attribute"))
				ruleScope = (int)ReverseConfiguration.RuleScopes.ATTRIBUTE;
			else if (val.Equals("Index"))
				ruleScope = (int)ReverseConfiguration.RuleScopes.INDEX;
			else if (val.Equals("Table"))
				ruleScope = (int)ReverseConfiguration.RuleScopes.TABLE;
		}

		/// <summary>
		/// Hides only TableName for the Table scope. Unlike in RenameRule, Matching stays visible.
		/// </summary>
		public override void RefreshProperties()
		{
			properties.GetProperty("TableName").Visible = true;
			string val = (string)properties.GetProperty("RuleScope").Value;
			if (val.Equals("Table"))
			{
				properties.GetProperty("TableName").Visible = false;
			}

		}
	}
}
