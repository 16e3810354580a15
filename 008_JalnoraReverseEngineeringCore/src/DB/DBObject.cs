using Jalnora.ReverseEngineering.Config.Util;
using Jalnora.ReverseEngineering.Core.Actions;
using Jalnora.ReverseEngineering.Core.Warnings;

namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// Table or view read from the database metadata or from the knowledge base. ExternalName is
	/// the name in the database; Name is the name the analysis gives it, changed by rules.
	/// </summary>
	public abstract class DBObject
	{
		private string name = "";
		private string externalName = "";
		private string schema = "";
		private string recordFormat = "";
		private bool avoidChangesInAnalysis = false;
		private bool loadedFormKB = false;
		private DBAttributeCollection attributes = new DBAttributeCollection();
		private ActionCollection actions = new ActionCollection();
		private WarningCollection warnings = new WarningCollection();

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string ExternalName
		{
			get { return externalName; }
			set { externalName = value; }
		}

		/// <summary>
		/// The name the analysis gave the object: its Name once the analysis has run.
		/// </summary>
		public string AnalysisKeyName
		{
			get { return name; }
		}

		public string Schema
		{
			get { return schema; }
			set { schema = value; }
		}

		public string RecordFormat
		{
			get { return recordFormat; }
			set { recordFormat = value; }
		}

		public bool AvoidChangesInAnalysis
		{
			get { return avoidChangesInAnalysis; }
			set { avoidChangesInAnalysis = value; }
		}

		public bool LoadedFormKB
		{
			get { return loadedFormKB; }
			set { loadedFormKB = value; }
		}

		public DBAttributeCollection Attributes
		{
			get { return attributes; }
			set { attributes = value; }
		}

		public ActionCollection Actions
		{
			get { return actions; }
			set { actions = value; }
		}

		public WarningCollection Warnings
		{
			get { return warnings; }
			set { warnings = value; }
		}

		public abstract bool IsTable();

		public abstract bool IsView();

		/// <summary>
		/// The attribute with that database name, in any letter case; null when there is none.
		/// </summary>
		public DBAttribute GetAttribute(string attExternalName)
		{
			foreach (DBAttribute att in attributes)
			{
				if (StringUtil.EqualsIgnoreCase(att.ExternalName, attExternalName))
					return att;
			}
			return null;
		}

		public override string ToString()
		{
			return externalName;
		}
	}
}
