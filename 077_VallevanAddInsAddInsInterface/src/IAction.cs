namespace Vallevan.AddIns.AddInsInterface
{
    using Vallevan.AddIns.Helper;


	/// <summary>
	/// Interface that all the plugins must implement
	/// </summary>
	public interface IAction
	{
		/// <summary>
		/// Used to execute the plugin logic
		/// </summary>
		/// <param name="projectManager">for instantiating IProject objects</param>
		/// <param name="settings">all the information to be passed to the plugin from the workbench</param>
		void Execute(IProjectManager projectManager, Settings settings);
	}
}
