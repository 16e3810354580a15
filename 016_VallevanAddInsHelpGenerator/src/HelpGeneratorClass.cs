using System;
using EnvDTE;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;
using Vallevan.Metadata;

namespace Vallevan.AddIns.HelpGenerator
{
	/// <summary>
	/// Add-in entry point: opens the help generator over the business framework, with the help
	/// written under the selected project's folder and the pages taken from the add-ins data
	/// folder.
	/// </summary>
	public class HelpGeneratorClass : IAddInsInterface
	{
		public void ExecuteBatch(_DTE applicationObject, Project sourceProject, BusinessFramework businessFramework, AddInsInfo addInsInfo, Project sourceProjectDataSet, Project vallevanProject)
		{
			string destPath = DTEHelper.GetProjectPath(sourceProject);
			string sourcePath = new FileUtil().AddInsDataDirectory + @"templates\Help\";
			new Form1(businessFramework, vallevanProject, destPath, sourcePath).ShowDialog();
		}

		public void PostExecuteBatch(_DTE applicationObject, Project sourceProject, AddInsInfo addInsInfo, Project sourceProjectDataSet, Project vallevanProject)
		{
		}

		public string Description
		{
			get { return "Help file generator"; }
		}

		public string Name
		{
			get { return "HelpGenerator"; }
		}

		public IVallevanAddInConfiguration AddinConfiguration
		{
			get { return new AddInWinConfiguration(); }
		}

		public string IconResourceName
		{
			get { return ""; }
		}

		public string CategoryName
		{
			get { return "Documentation"; }
		}

		public bool OnlySelectPath
		{
			get { return true; }
		}

		public string HelpUrl
		{
			get { return ""; }
		}

		public bool SupportsSmartDevices
		{
			get { return false; }
		}
	}
}
