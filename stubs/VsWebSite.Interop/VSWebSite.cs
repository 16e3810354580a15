// Stand-in for Visual Studio's web site automation interop (VsWebSite.Interop): the web site project
// object and its assembly references; only the members this project calls. Visual Studio implements
// them; the Visual Studio stand-in opens no web sites.
using System.Collections;
using EnvDTE;

namespace VsWebSite
{
	public interface VSWebSite
	{
		AssemblyReferences References { get; }
	}

	public interface AssemblyReferences : IEnumerable
	{
		AssemblyReference AddFromFile(string bstrPath);
		AssemblyReference AddFromGAC(string bstrAssemblyName);
		void AddFromProject(Project pProj);
	}

	public interface AssemblyReference
	{
		string FullPath { get; }
	}
}
