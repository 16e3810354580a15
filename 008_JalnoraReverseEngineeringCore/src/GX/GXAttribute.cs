/*
 * Holds one attribute of the knowledge base model as plain state: its name, source column,
 * description, data type, key, null and autonumber flags and the LoadedFormKB flag, all set and
 * read through properties with no checks.
 */
namespace Jalnora.ReverseEngineering.Core.GX
{
	/// <summary>
	/// Attribute of the knowledge base model, as it stands in one table, view or level.
	/// </summary>
	public class GXAttribute
	{
		private string name = "";
		private string externalName = "";
		private string description = "";
		/// <summary>
		/// Each attribute gets its own GXDataType, so DataType is not null unless a caller sets it
		/// so.
		/// </summary>
		private GXDataType dataType = new GXDataType();
		private bool isPrimaryKey = false;
		private bool isForeignKey = false;
		private bool allowNulls = false;
		private bool autonumber = false;
		private bool loadedFormKB = false;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Name of the column the attribute comes from.
		/// </summary>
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

		public GXDataType DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}

		public bool IsPrimaryKey
		{
			get { return isPrimaryKey; }
			set { isPrimaryKey = value; }
		}

		public bool IsForeignKey
		{
			get { return isForeignKey; }
			set { isForeignKey = value; }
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

		public bool LoadedFormKB
		{
			get { return loadedFormKB; }
			set { loadedFormKB = value; }
		}

		/// <summary>
		/// Returns the name, so anything showing the attribute through ToString shows its name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}
}
