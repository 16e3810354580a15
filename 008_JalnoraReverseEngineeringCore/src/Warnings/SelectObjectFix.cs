/*
 * Apply adds the named object to the selection and reanalyzes. FixName always returns "Add Table",
 * and its setter ignores the value.
 */
using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Core.Warnings
{
	public class SelectObjectFix : WarningFix
	{
		public SelectObjectFix()
		{
		}

		public SelectObjectFix(string objName) : base(objName)
		{
		}

		public override string FixName
		{
			get
			{
				return "Add Table";
			}
			set
			{}
		}

		public override void Apply()
		{
			DBObject dbo = DVGSystemClass.Instance.GetSelectedObject(objectName);
			// If the object is already selected, the selection is left as it is and ReAnalyze is
			// not called.
			if (dbo == null)
			{
				dbo = DVGSystemClass.Instance.GetDBObject(objectName);
				DVGSystemClass.Instance.SelectedObjects.Add(dbo);
				DVGSystemClass.Instance.ReAnalyze();
			}
		}
	}
}
