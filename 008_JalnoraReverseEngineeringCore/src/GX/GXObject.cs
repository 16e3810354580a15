using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Jalnora.ReverseEngineering.Core.Warnings;

namespace Jalnora.ReverseEngineering.Core.GX
{
	/// <summary>
	/// Object of the knowledge base model built by the analysis (or read from the knowledge
	/// base): transaction, table, data view, subtype group or report.
	/// </summary>
	public abstract class GXObject
	{
		protected int id;
		private string name = "";
		private string description = "";
		private bool loadedFormKB = false;
		private WarningCollection warnings = new WarningCollection();

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public bool LoadedFormKB
		{
			get { return loadedFormKB; }
			set { loadedFormKB = value; }
		}

		public WarningCollection Warnings
		{
			get { return warnings; }
			set { warnings = value; }
		}

		public bool HasWarnings
		{
			get { return warnings.Count > 0; }
			set { }
		}

		/// <summary>
		/// True when a warning of the highest level, an error, is attached.
		/// </summary>
		public bool HasMaxLevelWarning()
		{
			foreach (Warning warning in warnings)
			{
				if (warning.Level == (int)Warning.LEVEL.MAX)
					return true;
			}
			return false;
		}

		public abstract bool IsTransaction();

		public abstract bool IsDataView();

		public abstract bool IsTable();

		public abstract bool IsSubTypeGroup();

		public abstract bool IsReport();

		/// <summary>
		/// Prefix that tells the kind of object in keys and report file names.
		/// </summary>
		public abstract string ObjPreffix { get; set; }

		/// <summary>
		/// Writes the object as XML, the input of the object report.
		/// </summary>
		public void Serialize(string fileName)
		{
			Type[] extraTypes = new Type[] {typeof(AttributeOrder), typeof(GXSubordAttribute), typeof(ChoosePrimaryKeyFix),
				typeof(ChangeTypeFix), typeof(SelectObjectFix)};
			XmlSerializer serializer = new XmlSerializer(GetType(), extraTypes);
			using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
			{
				serializer.Serialize(writer, this);
			}
		}

		public override string ToString()
		{
			return name;
		}
	}
}
