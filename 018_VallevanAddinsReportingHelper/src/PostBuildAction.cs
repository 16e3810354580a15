/*
 * Looks up the project named by the "WinApp" setting, loads it into a new ProjectManagerVS bound
 * to that project's DTE, and adds to it a reference to the project held by the given manager.
 */
using EnvDTE;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.AddInsInterface;
using Jalnora.Helper;

namespace Vallevan.Addins.ReportingHelper
{
    class PostBuildAction: IAction
    {
        #region IAction Members

        public void Execute(IProjectManager projectManager, Settings settings)
        {
            PropertyTable properties = settings.PropertyBag;
            // A null "WinApp" value throws here, because ToString is called directly.
            string winApp = properties["WinApp"].ToString();

            Project proj = DTEHelper.GetProjectByName((_DTE)projectManager.Dte, winApp);

            ProjectManagerVS pmHand = new ProjectManagerVS();
            pmHand.Dte = proj.DTE;
            pmHand.GetProjectByName(winApp);

            pmHand.AddProjectReference(projectManager.IProject);
        }

    
        #endregion
    }
}
