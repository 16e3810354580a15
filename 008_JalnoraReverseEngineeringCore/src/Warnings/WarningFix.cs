namespace Jalnora.ReverseEngineering.Core.Warnings
{
	/// <summary>
	/// A change the user can apply to the object a warning is about.
	/// </summary>
	public abstract class WarningFix
	{
		protected string objectName;

		public WarningFix()
		{
			objectName = "";
		}

		public WarningFix(string objName)
		{
			objectName = objName;
		}

		/// <summary>
		/// Database name of the object the fix changes.
		/// </summary>
		public string ObjectName
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public abstract string FixName { get; set; }

		public abstract void Apply();
	}
}
