namespace Vallevan.Security.DeveloperConsole
{
    /// <summary>
    /// Holds no state; the constructor does nothing.
    /// </summary>
    public class DeveloperConsoleController
	{
		/// <summary>
		/// class constructor
		/// </summary>
		public DeveloperConsoleController()
		{
		}		
    }
}
