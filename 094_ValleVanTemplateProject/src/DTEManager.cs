using EnvDTE;

namespace ValleVan.TemplateProject
{
	/// <summary>
	/// The environment's automation object, from the package's site.
	/// </summary>
	public class DTEManager
	{
		public static DTE DTE
		{
			get { return (DTE)TemplateProject.Package.GetUIService(typeof(DTE)); }
		}
	}
}
