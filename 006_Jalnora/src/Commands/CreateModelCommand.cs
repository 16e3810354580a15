/*
 * Builds a CREATE MODEL statement that uses the model name both as the model and as its
 * ApplicationPath, with TemplatePath as the @ file.
 */
using System.IO;
using System.Text;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	public class CreateModelCommand : KnowledgeBaseCommand
	{
		string m_ModelName;
		int m_ModelId = 2;
		string m_TemplateFile = "";
		public CreateModelCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, string modelName, int iModelId) : base(kb)
		{
			m_ModelName = modelName;
			m_ModelId = iModelId;
			Info = "Creating " + modelName;
		}

		public string ModelPath
		{
			get{return Path.Combine(m_kb.Path, m_ModelName);}
		}
		public string TemplatePath
		{
			get{return m_TemplateFile;}
			set{m_TemplateFile = value;}
		}

		protected override string CommandText
		{
			get
			{
				StringBuilder str = new StringBuilder();				
				// Name "Test" with template "t.gmp" gives CREATE MODEL "Test" @"t.gmp" With
				// (ApplicationPath="Test"); an unset template leaves @"".
				str.AppendFormat("CREATE MODEL \"{0}\" @\"{1}\" With (ApplicationPath=\"{2}\")", m_ModelName, TemplatePath, m_ModelName);
				return str.ToString();
			}
		}

	}
}
