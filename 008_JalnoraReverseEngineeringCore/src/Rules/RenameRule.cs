/*
 * Defines a rule that sets the name of a matching database object to a fixed new name. Apply
 * renames attributes, foreign-key attributes, indexes, tables and views once IsOKWithConditions
 * accepts the object. ToXml and FromXml save and restore the rule's fields. ObjectToProperties and
 * PropertiesToObject copy the same fields to and from the display strings of a property
 * collection, which InitializeProperties must build before they run. RefreshProperties hides the
 * table and matching fields for table-scoped rules.
 */
using System;
using System.Xml;
using System.Reflection;
using System.ComponentModel;

using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;

using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Core.Rules
{
  /// <summary>
  /// Summary description for RenameRule.
  /// </summary>
  public class RenameRule : Rule
  {
    private string newName;

    public RenameRule()
    {
      newName = "";
    }

    #region Properties

    public string NewName
    {
      get { return newName; }
      set { newName = value; }
    }

    #endregion


    /// <summary>
    /// Returns true, whereas ReplaceRule returns false.
    /// </summary>
    public override bool MatchObjectName()
    {
      return true;
    }

    /// <summary>
    /// Compares the exact runtime type, so an object whose type is not one of the five listed is
    /// left unchanged even when IsOKWithConditions returns true.
    /// </summary>
    public override void Apply(object obj, string tblName)
    {
      if (IsOKWithConditions(obj, tblName))
        if (obj.GetType().Equals(typeof(DBAttribute)) || obj.GetType().Equals(typeof(DBFKAttribute)))
          ((DBAttribute)obj).Name = this.newName;
        else if (obj.GetType().Equals(typeof(DBIndex)))
          ((DBIndex)obj).Name = this.newName;
        else if (obj.GetType().Equals(typeof(DBTable)) || obj.GetType().Equals(typeof(DBView)))
          ((DBObject)obj).Name = this.newName;

    }

    public override void Undo(object obj, string tblName)
    {
    }

    /// <summary>
    /// Builds a display sentence from the scope. Example: scope ATTRIBUTE, objName "cust_id",
    /// newName "CustomerId", tableName "ORDERS" and exact matching give: Rename the attribute
    /// "cust_id" to "CustomerId" in table "ORDERS".
    /// </summary>
    public override string ToString()
    {
      string s = "Rename ";

      if (ruleScope == (int)ReverseConfiguration.RuleScopes.ANY)
        s = s + "ocurrences of \"" + objName + "\" to \"" + newName + "\"";
      else if (ruleScope == (int)ReverseConfiguration.RuleScopes.ATTRIBUTE)
        s = s + "the attribute \"" + objName + "\" to \"" + newName + "\"";
      else if (ruleScope == (int)ReverseConfiguration.RuleScopes.INDEX)
        s = s + "the index \"" + objName + "\" to \"" + newName + "\"";
      else if (ruleScope == (int)ReverseConfiguration.RuleScopes.TABLE)
        s = s + "the table \"" + objName + "\" to \"" + newName + "\"";
      // Adds the table part only when the table name is not blank, matching is exact and the scope
      // is not TABLE. tableName must not be null here, because Trim is called on it.
      if (!tableName.Trim().Equals("") && this.matching == Rule.ScopeMatching.EXACT_MATCH &&
        ruleScope != (int)ReverseConfiguration.RuleScopes.TABLE)
        s = s + " in table \"" + tableName + "\"";
      return s;
    }

    public override void ToXml(XmlTextWriter writer)
    {
      writer.WriteStartElement("RenameRule");
      writer.WriteElementString("ObjectName", objName);
      writer.WriteElementString("TableName", tableName);
      // Stores 1 for exact matching and 2 for any other value. FromXml maps 1 back to exact
      // matching and every other number to regular-expression matching.
      writer.WriteElementString("Matching", matching == Rule.ScopeMatching.EXACT_MATCH ? "1" : "2");
      writer.WriteElementString("Scope", ruleScope.ToString());
      writer.WriteElementString("NewName", newName);
      writer.WriteEndElement();
    }

    /// <summary>
    /// Reads forward from the current position until the closing RenameRule element. It assigns
    /// each known child element and skips the others. A Matching or Scope value that is not numeric
    /// makes int.Parse throw.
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
          if (name.Equals("NewName"))
            this.newName = reader.ReadString();
        }
        else if (reader.NodeType.Equals(XmlNodeType.EndElement))
        {
          string name = reader.Name;
          if (name.Equals("RenameRule"))
            break;
        }
    }

    /// <summary>
    /// Replaces any earlier collection. The property ids set here are the keys the other property
    /// methods look up, so renaming an id means changing those lookups as well.
    /// </summary>
    public override void InitializeProperties()
    {
      CustomProperty myProp = null;
      properties = new CustomPropertyCollection();
      // The "Matching" property that ObjectToProperties, PropertiesToObject and RefreshProperties
      // look up is added by the Rule constructor after this list.
      myProp = new CustomProperty("ObjName", "Name",
        "Enter the name of the Table, Attribute or Index you want to rename",
        "Rule Information", "", false, true);
      properties.Add(myProp);
      myProp = new CustomProperty("NewName", "New name",
        "Enter the new name", "Rule Information", "", false, true);
      properties.Add(myProp);
      myProp = new CustomProperty("RuleScope", "Object type",
        "Choose the object type you want the rule to be applied to", "Rule Scope", "", false, true);
      myProp.Converter = new ScopeConverter();
      properties.Add(myProp);
      myProp = new CustomProperty("TableName", "Table name",
        "Enter the name of the table you want the rule to be applied in. If no name is entered, " +
        "the rule will be applied in all tables", "Rule Scope", "", false, true);
      properties.Add(myProp);
    }

    public override void ObjectToProperties()
    {
      properties.GetProperty("ObjName").Value = objName;
      properties.GetProperty("NewName").Value = newName;
      properties.GetProperty("TableName").Value = tableName;
      // Turns the enum value and the scope integer into the display strings that
      // PropertiesToObject parses back. A scope outside the four listed leaves the RuleScope value
      // as it was.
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
      objName = (string)properties.GetProperty("ObjName").Value;
      newName = (string)properties.GetProperty("NewName").Value;
      tableName = (string)properties.GetProperty("TableName").Value;
      // Matching and RuleScope must hold non-null strings, because Equals is called on them. Text
      // that matches none of the listed strings leaves matching or ruleScope unchanged.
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
    /// Makes both fields visible first and then hides them for the Table scope, so switching from
    /// Table back to Attribute shows them again.
    /// </summary>
    public override void RefreshProperties()
    {
      properties.GetProperty("TableName").Visible = true;
      properties.GetProperty("Matching").Visible = true;
      string val = (string)properties.GetProperty("RuleScope").Value;
      if (val.Equals("Table"))
      {
        properties.GetProperty("TableName").Visible = false;
        properties.GetProperty("Matching").Visible = false;
      }
    }
  }
}
