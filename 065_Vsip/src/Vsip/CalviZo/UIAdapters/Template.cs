using System.ComponentModel;
using System.IO;
using Vallevan.AddIns.Definition;

namespace Vsip.CalviZo.UIAdapters
{
	/// <summary>
	/// A template of an output project as the editors and the Properties window show it.
	/// </summary>
	public class Template
	{
		private TemplateReference template;
		private Project project;

		public Template(TemplateReference template, Project project)
		{
			this.template = template;
			this.project = project;
		}

		[Browsable(false)]
		public TemplateReference InnerTemplate
		{
			get { return template; }
		}

		/// <summary>
		/// The template file's name without its extension.
		/// </summary>
		public string TemplateName
		{
			get { return Path.GetFileNameWithoutExtension(template.TemplateFile ?? ""); }
		}

		public string TemplateFile
		{
			get { return template.TemplateFile; }
			set { template.TemplateFile = value; }
		}

		public string OutputFile
		{
			get { return template.OutputFile; }
			set { template.OutputFile = value; }
		}

		public string OutputFolder
		{
			get { return template.OutputFolder; }
			set { template.OutputFolder = value; }
		}

		public bool Overwrite
		{
			get { return template.Overwrite; }
			set { template.Overwrite = value; }
		}
	}
}
