/*
 * Main is the wrapper-generator add-in: it reports fixed metadata (C#, class projects, name,
 * category, icon) and opens the wrapper wizard. Execute pulls the data-adapter, dataset and
 * Vallevan projects out of the settings as EnvDTE Project objects and passes them on to
 * ExecuteBatch. ExecuteBatch shows a modal BusinessFrameworkWrapperer dialog. Errors the wizard
 * raises are shown in a message box rather than thrown.
 */
using System;
using System.Windows.Forms;
using EnvDTE;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.Metadata;
using Jalnora.Template.Helper;
namespace Vallevan.AddIns.WrapperGenerator
{
	public class Main: IVallevanAddInConfiguration , IAddInsInterface, IAction
	{
		#region IAddInsInterface Members
		public LanguageId Languages
		{
			get
			{
				return LanguageId.CSharp;
			}
		}
		public ProjectType ProjectTypes
		{
			get{return ProjectType.Class;}
		}


		public void Execute(IProjectManager projectManager,Vallevan.AddIns.AddInsInterface.Settings settings)
		{

            // DataAdaptersProject and VallevanProject are not null-checked, so Execute requires
            // both to be configured.
            Project sourceProject = (Project)settings.DataAdaptersProject.GetObject();
            // The dataset project is optional; when DataSetsProject is unset, null is passed on as
            // the dataset project.
            Project sourceProjectDataSet = settings.DataSetsProject != null ? (Project)settings.DataSetsProject.GetObject() : null;
            // The casts and GetObject calls run outside ExecuteBatch's try block, so their
            // exceptions reach the caller instead of the message box.
            ExecuteBatch((_DTE)projectManager.Dte, sourceProject, settings.BusinessFramework, settings.AddInsInfo, sourceProjectDataSet, (Project)settings.VallevanProject.GetObject());
        }

        /// <summary>
        /// vallevanProject is accepted but not passed to the wrapper; only the data-adapter and
        /// dataset projects reach the wizard.
        /// </summary>
        public void ExecuteBatch(_DTE dte, Project sourceProject, BusinessFramework businessFramework, AddInsInfo config, Project sourceProjectDataSet, Project vallevanProject)
        {
            try
            {
                BusinessFrameworkWrapperer wrap = new BusinessFrameworkWrapperer(dte, sourceProject, businessFramework, config, sourceProjectDataSet);
                // ShowDialog blocks until the user closes the wizard, so ExecuteBatch returns only
                // after generation is finished or cancelled.
                wrap.ShowDialog();
            }
            catch (Exception error)
            {
                // Every exception from building or running the wizard ends here, so the caller
                // sees a normal return even after a failure.
                MessageBox.Show(error.Message + error.StackTrace);
            }
        }

        /// <summary>
        /// PostExecuteBatch does nothing, so there is no post-processing step after ExecuteBatch.
        /// </summary>
        public void PostExecuteBatch(_DTE dte, Project sourceProject, AddInsInfo config, Project sourceProjectDataSet, Project vallevanProject)
        {
        }
		#endregion


        #region IVallevanAddCommand Members

        public string Description
		{
			get
			{
				return "Web Services Wrapper generator";
			}
		}

		public string Name
		{
			get
			{
				return "WebServices2";
			}
		}

		
		

		#endregion

		#region IVallevanAddCommand Members


		public IVallevanAddInConfiguration AddinConfiguration
		{
			get
			{
				// Each read creates a fresh Main rather than returning this instance, so callers
				// never share configuration state through it.
				return new Main();
			}
		}

		#endregion

		#region Main Members
		public string IconResourceName
		{
			get
			{
				return "Vallevan.AddIns.WebServicesGen.webservices.ico";
			}
		}
		#endregion 
		#region IVallevanAddCommand Members


		public string CategoryName
		{
			get
			{
                return "Distributed Applications";
			}
		}

		#endregion

        #region IAddInsInterface Members

        public bool OnlySelectPath
        {
            get { return false; }
        }

        public string HelpUrl
        {
            get { return ""; }
        }

        #endregion

        #region IVallevanAddCommand Members

        public bool SupportsSmartDevices
        {
            get { return false; }
        }

        #endregion
    }
}
