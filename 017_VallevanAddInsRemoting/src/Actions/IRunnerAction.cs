using EnvDTE;
using Vallevan.AddIns.AddInsInterface;

namespace ValleVan.AddIns.TemplateProject.Runner.Interface
{
    /// <summary>
    /// An action the template project runner starts with the Visual Studio automation object, the
    /// run's settings and the Vallevan project.
    /// </summary>
    public interface IRunnerAction
    {
        void ExecuteRunner(_DTE applicationObject, Settings settings, Project vallevanProject);
    }
}
