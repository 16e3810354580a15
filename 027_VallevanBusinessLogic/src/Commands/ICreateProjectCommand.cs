namespace Vallevan.BusinessLogic.Commands
{
	/// <summary>
	/// Command that creates a new project and its knowledge base.
	/// </summary>
	public interface ICreateProjectCommand
	{
	}
}
