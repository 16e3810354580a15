using System;
using System.ComponentModel;
using Jalnora.Template.Helper;
using Vallevan.AddIns.Definition;
using Vallevan.AddIns.Helper;

namespace Vsip.CalviZo.UIAdapters
{
	/// <summary>
	/// An output project as the editors and the Properties window show it; changes are raised with
	/// PropertyChanged.
	/// </summary>
	public class Project
	{
		private OutputProject project;
		private string basePath = "";

		public Project(OutputProject project)
		{
			this.project = project;
		}

		public event EventHandler PropertyChanged;
		public event EventHandler LanguageIdChanged;

		private void OnPropertyChanged()
		{
			if (PropertyChanged != null)
				PropertyChanged(this, EventArgs.Empty);
		}

		[Browsable(false)]
		public OutputProject InnerProject
		{
			get { return project; }
		}

		public string Id
		{
			get { return project.Id; }
			set
			{
				project.Id = value;
				OnPropertyChanged();
			}
		}

		public ProjectType Type
		{
			get { return project.Type; }
			set
			{
				project.Type = value;
				OnPropertyChanged();
			}
		}

		public LanguageId Language
		{
			get { return project.DefaultLanguage; }
			set
			{
				project.DefaultLanguage = value;
				if (LanguageIdChanged != null)
					LanguageIdChanged(this, EventArgs.Empty);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The folder of the add-in definition.
		/// </summary>
		[Browsable(false)]
		public string BasePath
		{
			get { return basePath; }
			set { basePath = value; }
		}

		/// <summary>
		/// The folder the project's template paths are relative to: the definition's folder.
		/// </summary>
		[Browsable(false)]
		public string ProjectBasePath
		{
			get { return basePath; }
		}
	}
}
