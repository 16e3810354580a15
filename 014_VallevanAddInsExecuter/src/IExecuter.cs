using EnvDTE;

namespace Vallevan.AddIns.Executer
{
    /// <summary>
    /// Addins Executer interface
    /// </summary>
    public interface IExecuter
    {
        /// <summary>
        /// Execute an addin's class from a external source
        /// </summary>
        /// <param name="dte">Visual Studio's Domain</param>
        /// <param name="addinFullPath">Assembly's Full Path</param>
        /// <param name="addinClassName">Class Full Name</param>
        void ExecuteDirect(_DTE dte, string addinFullPath, string addinClassName);

        /// <summary>
        /// Execute the addins from a Wizard step
        /// </summary>
        /// <param name="dte">Visual Studio's Domain</param>
        /// <param name="dataAdapterProject">Data Adapter Project name</param>
        /// <param name="dataSetProject">DataSet project name</param>
        /// <param name="multiProject">MultiProject Flag</param>
        /// <param name="vallevanProjectName">ValleVan Project Name</param>
        void ExecuteAddIns(_DTE dte, string dataAdapterProject, string dataSetProject, bool multiProject, string vallevanProjectName);

        /// <summary>
        /// Execute template project from a Wizard step
        /// </summary>
        /// <param name="dte">Visual Studio's Domain</param>
        /// <param name="dataAdapterProject">Data Adapter Project name</param>
        /// <param name="DataSetProject">DataSet project name</param>
        /// <param name="multiProject">MultiProject Flag</param>
        /// <param name="vallevanProjectName">ValleVan Project Name</param>
        /// <param name="AddInsDefinitionFile">Add In's definition file</param>
        /// <param name="parameters">Parameters generated in the wizard step</param>
        void ExecuteAddInsTemplateProject(_DTE dte, string dataAdapterProject, string DataSetProject, bool multiProject, string vallevanProjectName, string AddInsDefinitionFile, string parameters);
    }
}
