/*
 * Turns a user's answer to a type warning into a change type rule and reruns the analysis so the
 * new type takes effect.
 */
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.Rules;

namespace Jalnora.ReverseEngineering.Core.Warnings
{
	/// <summary>
	/// Gives an attribute another knowledge base type, through a change type rule, and analyzes
	/// again.
	/// </summary>
	public class ChangeTypeFix : WarningFix
	{
		private string attributeName = "";
		private string newType = "";

		public ChangeTypeFix()
		{
		}

		public ChangeTypeFix(string objName, string attName) : base(objName)
		{
			attributeName = attName;
		}

		public string AttributeName
		{
			get { return attributeName; }
			set { attributeName = value; }
		}

		public string NewType
		{
			get { return newType; }
			set { newType = value; }
		}

		public override string FixName
		{
			get { return "Change Type"; }
			set { }
		}

		public override void Apply()
		{
			DBObject dbo = DVGSystemClass.Instance.GetSelectedObject(objectName);
			if (dbo == null || newType.Equals(""))
				return;
			DBAttribute att = dbo.GetAttribute(attributeName);
			if (att == null)
				return;
			// The rule matches only this attribute in this table exactly, with the current type as
			// OldType and lengths left empty, so the length and decimals are kept; it is added
			// before ReAnalyze so the rerun applies it.
			ChangeTypeRule rule = (ChangeTypeRule)Rule.NewRule(Rule.CHANGE_TYPE);
			rule.ObjName = attributeName;
			rule.TableName = dbo.ExternalName;
			rule.OldType = att.Type.Name;
			rule.NewType = newType;
			DVGSystemClass.Instance.AddRule(rule);
			DVGSystemClass.Instance.ReAnalyze();
		}
	}
}
