using System.Collections;
using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Core.Warnings
{
	/// <summary>
	/// Makes the chosen attributes the primary key of a table that has none, and analyzes again.
	/// </summary>
	public class ChoosePrimaryKeyFix : WarningFix
	{
		private ArrayList pkAttributes = new ArrayList();

		public ChoosePrimaryKeyFix()
		{
		}

		public ChoosePrimaryKeyFix(string objName) : base(objName)
		{
		}

		/// <summary>
		/// Database names of the attributes to make the key.
		/// </summary>
		public ArrayList PKAttributes
		{
			get { return pkAttributes; }
		}

		public override string FixName
		{
			get { return "Choose Primary Key"; }
			set { }
		}

		public override void Apply()
		{
			DBObject dbo = DVGSystemClass.Instance.GetSelectedObject(objectName);
			if (dbo != null && pkAttributes.Count > 0)
			{
				foreach (string attName in pkAttributes)
				{
					DBAttribute att = dbo.GetAttribute(attName);
					if (att != null)
						att.IsPrimaryKey = true;
				}
				DVGSystemClass.Instance.ReAnalyze();
			}
		}
	}
}
