namespace Jalnora.ReverseEngineering.Core.Prolog
{
	/// <summary>
	/// Engine that answers the analysis' questions: a command is run, then its response ("YES",
	/// "NO" or "BIND") and the values bound to its variables are read.
	/// </summary>
	public abstract class PrologRuntime
	{
		public abstract void ExecuteCommand(string command);

		public abstract string GetResponse();

		public abstract bool MoreBindings();

		public abstract string GetBinding(string bindName);

		public abstract void LoadSource(string path);

		/// <summary>
		/// Forgets what earlier analyses asserted.
		/// </summary>
		public abstract void Reset();

		public abstract void LoadDefaultFiles();
	}
}
