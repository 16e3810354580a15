using System.Text.RegularExpressions;
using System.Xml;

using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Jalnora.ReverseEngineering.Config.Util;

using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Core.Rules
{
	/// <summary>
	/// A change the user asks the analysis to make to the database objects before it names them.
	/// ObjName and TableName pick the objects, by exact name or by regular expression; RuleScope
	/// picks the kind of object.
	/// </summary>
	public abstract class Rule : UIBindableObject
	{
		public const int RENAME = 1;
		public const int REPLACE = 2;
		public const int CHANGE_TYPE = 3;
		public const int ADD_RELATION = 4;

		public enum ScopeMatching {EXACT_MATCH, REGULAR_EXPRESION};

		protected string objName = "";
		protected string tableName = "";
		protected ScopeMatching matching = ScopeMatching.EXACT_MATCH;
		protected int ruleScope = (int)ReverseConfiguration.RuleScopes.ANY;

		/// <summary>
		/// Builds the subclass's properties, then adds the "Matching" property every rule has.
		/// </summary>
		protected Rule()
		{
			InitializeProperties();
			CustomProperty matchingProp = new CustomProperty("Matching", "Matching",
				"Choose whether the names are compared exactly or as a regular expression",
				"Rule Scope", "Exact matching", false, true);
			matchingProp.Converter = new MatchingConverter();
			properties.Add(matchingProp);
		}

		/// <summary>
		/// 1 rename, 2 replace, 3 change type, 4 add relation; any other number gives null.
		/// </summary>
		public static Rule NewRule(int ruleType)
		{
			switch (ruleType)
			{
				case RENAME:
					return new RenameRule();
				case REPLACE:
					return new ReplaceRule();
				case CHANGE_TYPE:
					return new ChangeTypeRule();
				case ADD_RELATION:
					return new AddRelationRule();
				default:
					return null;
			}
		}

		#region Properties
		public string ObjName
		{
			get { return objName; }
			set { objName = value; }
		}

		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		public ScopeMatching Matching
		{
			get { return matching; }
			set { matching = value; }
		}

		/// <summary>
		/// A ReverseConfiguration.RuleScopes value.
		/// </summary>
		public int RuleScope
		{
			get { return ruleScope; }
			set { ruleScope = value; }
		}
		#endregion

		/// <summary>
		/// True when the rule's name must match the whole object name; false when it only picks
		/// the objects the rule works inside.
		/// </summary>
		public abstract bool MatchObjectName();

		public abstract void Apply(object obj, string tblName);

		public abstract void Undo(object obj, string tblName);

		public abstract void ToXml(XmlTextWriter writer);

		public abstract void FromXml(XmlTextReader reader);

		/// <summary>
		/// Whether the rule applies to obj, an attribute, index, table or view of the table
		/// tblName: the kind of object must be in the rule's scope, the table must be the rule's
		/// table (when one is given and matching is exact), and the object's database name must
		/// match the rule's name. An empty name picks every object, except for rules that match
		/// the whole name.
		/// </summary>
		protected bool IsOKWithConditions(object obj, string tblName)
		{
			int scope;
			string name;
			if (obj is DBAttribute)
			{
				scope = (int)ReverseConfiguration.RuleScopes.ATTRIBUTE;
				name = ((DBAttribute)obj).ExternalName;
			}
			else if (obj is DBIndex)
			{
				scope = (int)ReverseConfiguration.RuleScopes.INDEX;
				name = ((DBIndex)obj).ExternalName;
			}
			else if (obj is DBObject)
			{
				scope = (int)ReverseConfiguration.RuleScopes.TABLE;
				name = ((DBObject)obj).ExternalName;
			}
			else
				return false;

			if (ruleScope != (int)ReverseConfiguration.RuleScopes.ANY && ruleScope != scope)
				return false;

			if (scope != (int)ReverseConfiguration.RuleScopes.TABLE && matching == ScopeMatching.EXACT_MATCH
				&& !tableName.Trim().Equals("") && !StringUtil.EqualsIgnoreCase(tableName.Trim(), tblName))
				return false;

			if (objName.Trim().Equals(""))
				return !MatchObjectName();

			if (matching == ScopeMatching.EXACT_MATCH)
				return StringUtil.EqualsIgnoreCase(objName.Trim(), name);
			if (MatchObjectName())
				return Regex.IsMatch(name, "^(?:" + objName + ")$", RegexOptions.IgnoreCase);
			return Regex.IsMatch(name, objName, RegexOptions.IgnoreCase);
		}

		public class ScopeConverter : CustomStringConverter
		{
			public ScopeConverter()
			{
				this.valuesArray = new string[] {"Any", "Attribute", "Index", "Table"};
			}
		}

		public class MatchingConverter : CustomStringConverter
		{
			public MatchingConverter()
			{
				this.valuesArray = new string[] {"Exact matching", "Regular expression"};
			}
		}
	}
}
