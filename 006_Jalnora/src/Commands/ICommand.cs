/*
 * Command contract: Do runs and reports success; composites collect child commands.
 */
#region Using directives


#endregion

namespace Jalnora.Commands
{
	public interface ICommand
	{
		string Info { get; set; }
		bool Do();
	}

	public interface ICompositeCommand : ICommand
	{
		void Add(ICommand cmd);
	}
}
