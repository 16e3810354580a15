using System.Collections;

namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// Column of a table or view. ExternalName is the column name; Name is the name rules give it,
	/// and AnalysisKeyName the attribute name the analysis chose for it.
	/// </summary>
	public class DBAttribute
	{
		private string name = "";
		private string externalName = "";
		private string description = "";
		private string columnHeading = "";
		private string columnText = "";
		private string analysisKeyName = "";
		private DBDataType type = new DBDataType();
		private bool isPrimaryKey = false;
		private bool forcedPrimaryKey = false;
		private bool allowNulls = false;
		private bool autonumber = false;
		private bool enumerated = false;
		private ArrayList enumValues = new ArrayList();
		private int position = 0;
		private bool loadedFormKB = false;

		public DBAttribute()
		{
		}

		/// <summary>
		/// Copy of another attribute's values.
		/// </summary>
		public DBAttribute(DBAttribute att)
		{
			name = att.name;
			externalName = att.externalName;
			description = att.description;
			columnHeading = att.columnHeading;
			columnText = att.columnText;
			analysisKeyName = att.analysisKeyName;
			type = att.type;
			isPrimaryKey = att.isPrimaryKey;
			forcedPrimaryKey = att.forcedPrimaryKey;
			allowNulls = att.allowNulls;
			autonumber = att.autonumber;
			enumerated = att.enumerated;
			enumValues = new ArrayList(att.enumValues);
			position = att.position;
			loadedFormKB = att.loadedFormKB;
		}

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

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public string ColumnHeading
		{
			get { return columnHeading; }
			set { columnHeading = value; }
		}

		public string ColumnText
		{
			get { return columnText; }
			set { columnText = value; }
		}

		public string AnalysisKeyName
		{
			get { return analysisKeyName; }
			set { analysisKeyName = value; }
		}

		public DBDataType Type
		{
			get { return type; }
			set { type = value; }
		}

		public bool IsPrimaryKey
		{
			get { return isPrimaryKey; }
			set { isPrimaryKey = value; }
		}

		/// <summary>
		/// Set when the analysis made the attribute part of the key; the database has no such key.
		/// </summary>
		public bool ForcedPrimaryKey
		{
			get { return forcedPrimaryKey; }
			set { forcedPrimaryKey = value; }
		}

		public bool AllowNulls
		{
			get { return allowNulls; }
			set { allowNulls = value; }
		}

		public bool Autonumber
		{
			get { return autonumber; }
			set { autonumber = value; }
		}

		public bool Enumerated
		{
			get { return enumerated; }
			set { enumerated = value; }
		}

		public ArrayList EnumValues
		{
			get { return enumValues; }
			set { enumValues = value; }
		}

		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		public bool LoadedFormKB
		{
			get { return loadedFormKB; }
			set { loadedFormKB = value; }
		}

		/// <summary>
		/// True only for a DBFKAttribute; the setter ignores its value.
		/// </summary>
		public virtual bool IsForeignKey
		{
			get { return false; }
			set { }
		}

		public override string ToString()
		{
			return externalName;
		}
	}
}
