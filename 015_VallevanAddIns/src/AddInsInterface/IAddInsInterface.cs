/*
 * Declares what an add-in implements: a batch step and a post-batch step, both handed the Visual
 * Studio automation object, a source project, a dataset project, a Vallevan project and add-in
 * info. It also declares read-only properties describing the add-in: its name, description, icon,
 * category, help and configuration.
 */
using System;
using EnvDTE;
using Vallevan.Metadata;
using System.Windows.Forms;

namespace Vallevan.AddIns.AddInsInterface
{
	public interface IAddInsInterface    
	{
		void ExecuteBatch (EnvDTE._DTE applicationObject,EnvDTE.Project sourceProject,Vallevan.Metadata.BusinessFramework businessFramework, Vallevan.AddIns.Helper.AddInsInfo addInsInfo, EnvDTE.Project sourceProjectDataSet, EnvDTE.Project vallevanProject);			
		/// <summary>
		/// Unlike ExecuteBatch, this step receives no BusinessFramework argument.
		/// </summary>
		void PostExecuteBatch(EnvDTE._DTE applicationObject, EnvDTE.Project sourceProject, Vallevan.AddIns.Helper.AddInsInfo addInsInfo, EnvDTE.Project sourceProjectDataSet, EnvDTE.Project vallevanProject);
		String Description
		{
			get;
		}
		String Name
		{
			get;
		}
		Vallevan.AddIns.Helper.IVallevanAddInConfiguration AddinConfiguration
		{
			get;
		}
		string IconResourceName
		{
			get;
		}
		string CategoryName
		{
			get;
		}
		bool OnlySelectPath
		{
			get;
		}
		string HelpUrl
		{
			get;
		}
		bool SupportsSmartDevices
		{
			get;
		}

	}
}
