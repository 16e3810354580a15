using Microsoft.VisualStudio.Shell.Interop;
using Vallevan.AddIns.Definition;
namespace Vallevan.ToolWindows
{
	///<summary>
	///VallevanToolWindow factory interface.
	///</summary>
	public interface IDKLToolWindowFactory 
	{
		///<summary>
		///Creates the tool window.
		///</summary>
		///<param name="service">Service that the tool window represents.</param>
		///<returns>Tool window.</returns>
		IVsWindowPane CreateToolWindow(Services.IDKLService service);
	}

	///<summary>
	///VallevanToolWindow interface.
	///</summary>
	public interface IDKLToolWindow 
	{
		///<summary>
		///Tool window title.
		///</summary>
		string Title { get; }
	}
}
