/*
 * COM-visible: register output projects, then create their project files for a build
 * configuration.
 */
using System.Runtime.InteropServices;
using Vallevan.BusinessLogic.Objects;

namespace Vallevan.BusinessLogic.Project
{
	[ComVisible(true)]
	public interface IOutputProjectManager
	{
		void AddProjectOutput(IProjectOutput projectOutput);
		bool CreateOutputProjects(string configuration);
	}
}
