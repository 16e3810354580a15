/*
 * A read-only view of a project: its file path, built output path, name and underlying object.
 */
namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// IProject interface
	/// </summary>
	public interface IProject
	{
		object GetObject();
		string ProjectFilePath{ get; }
		string ProjectOutputFilePath{ get;}
		string ProjectName{ get; }
	}
}
