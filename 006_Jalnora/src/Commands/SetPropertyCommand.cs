/*
 * Builds a statement that sets one model property. It either writes the property into a model file
 * and issues UPDATE MODEL with that file, or sets it directly with UPDATE PROPERTY.
 */
using System.Text;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	public class SetPropertyCommand : KnowledgeBaseCommand
	{
		int m_ModelId;
		string m_Name;
		string m_Value;

		const string DataSourceProperty = "DataSource";
		const string ATT_LEN = "ATTNAME_LEN";
		const string OBJ_LEN = "OBJNAME_LEN";
		const string TBL_LEN = "TBLNAME_LEN";

		public SetPropertyCommand(Jalnora.KnowledgeBase.KnowledgeBase kb,  string name, string value, int modelId, string gmpFile) : base(kb)
		{
			m_ModelId = modelId;
			m_Name = name;
			m_Value = value;
			// A null or empty gmpFile leaves no file reader, which forces the UPDATE PROPERTY
			// form.
			if (gmpFile != null && gmpFile.Length > 0)
				UpdateFile = gmpFile;
		}
		public string UpdateFile
		{
			set{m_ModelIniReader = new Jalnora.Interop.IniReader(value);}
		}

        public bool PredefinedProperty
        {
            get{return string.Compare(DataSourceProperty, m_Name) == 0;}
        }

		/// <summary>
		/// False only for the three name-length properties, which therefore always go through
		/// UPDATE PROPERTY.
		/// </summary>
		private bool NeedUseFile()
		{
			return string.Compare(m_Name, ATT_LEN) != 0 && string.Compare(m_Name, OBJ_LEN) != 0 && string.Compare(m_Name, TBL_LEN) != 0; ;
		}

		private static string[] m_StandardProperties = new string[]{""};
		private Jalnora.Interop.IniReader m_ModelIniReader;


		public override bool OnBeforeDo()
		{
            return true;
		}

		protected override string CommandText
		{
			get
			{
				// Reading this getter writes to the model file as a side effect; Do reads it once
				// per run.
				if (NeedUseFile() && m_ModelIniReader != null)
				{
                    m_ModelIniReader.Write((PredefinedProperty)?"Model 000":"Preferences 000", m_Name, m_Value);
                    if (m_Name == DataSourceProperty)
                        m_ModelIniReader.Write("DSs0000", "DatSto0001", m_Value);

					StringBuilder str = new StringBuilder();
					str.AppendFormat("UPDATE MODEL {0} @\"{1}\"", m_ModelId, m_ModelIniReader.Filename);
					return str.ToString();
				}
				else
				{
					StringBuilder str = new StringBuilder();
					// ATTNAME_LEN with "30" for model 3 gives UPDATE PROPERTY SET
					// Property.ATTNAME_LEN="30" WHERE MDLID=3.
					str.AppendFormat("UPDATE PROPERTY SET Property.{0}=\"{1}\" WHERE MDLID={2}", m_Name, m_Value, m_ModelId);
					return str.ToString();
				}
			}
		}
	}
}
