/*
 * Declares what a project editor offers: loading and saving a project document, creating a project
 * from a template, setting build properties, adding references and files, and locating paths.
 * Projects are passed in and handed back as IProject, and Dte is an untyped slot for a host
 * object.
 */
namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// IProjectManager interface
	/// </summary>
	public interface IProjectManager
	{
		object Dte{get;set;}
		IProject IProject{get;}
		/// <summary>
		/// In the file-based implementation, the edit methods work on the document this loads, so
		/// it has to run first.
		/// </summary>
		void LoadDoc(string ProjectFilePath);
		void SaveDoc();
		void SaveDoc(string projectFilePath);
		void GetOrCreateProjectByName(string name, string path, bool startup,
			string templatePath,string extension, string filesExtension, bool isSmartDevices);
		
		void SetPostBuildEvent(string postBuildEvent);
		void SetPreBuildEvent(string preBuildEvent);
		void SetRootNamespace(string rootNamespace);
		void SetStartupObject(string objectName);
		void SetStartPage(string startPage);
		void SetAssemblyName(string name);
		void SetAssemblyKeyFile(string keyFile);
		void RemoveSourceControl();
		void SetProperty( string name,string value);
		void AddReference(string reference);
		void AddReference(string reference,string hintPath);
		void AddProjectReference(IProject referenceProject);
		/// <summary>
		/// OutputFolder is relative to the project folder, and an empty string means the project
		/// folder itself, as in the file-based implementation.
		/// </summary>
		void AddFromFileToProject(string pathFileNameExtension,string OutputFolder);
		void AddFromFileToProject(string pathFileNameExtension,string OutputFolder,string BuildAction,
			string DependentUpon);
		void AddFromFileToProject(string pathFileNameExtension,string OutputFolder,string BuildAction,
			string DependentUpon, string copyToOutput, string customTool);
		void DeleteItem(string fileName);
		void AddFromFileToProjectAndRemoveOld(string pathFileNameExtension,string OutputFolder,
			string fileName);
		void AddFromFileToProjectAndRemoveOld(string pathFileNameExtension,string OutputFolder,string fileName,
			string copyToOutput,string customTool,string buildAction);
		/// <summary>
		/// The argument is matched against an item's Include value as it is written in the project,
		/// e.g. Forms\Main.cs.
		/// </summary>
		bool ExistsItemByName(string filePathExtension);
		string GetVallevanBinPath(IProject project);
		void BuildProject(IProject project);
		void AddProjectToToolBox(IProject project);
		string GetProjectPath(IProject project);
		string GetProjectFullName(IProject project);
		void AddFilesToProject(string fromDirectory, string toFolder);
	}
}
