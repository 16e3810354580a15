namespace Vallevan.BusinessLogic.Objects
{
	/// <summary>
	/// Distinguishes a file reference from a project reference.
	/// </summary>
	public enum ReferenceType
	{
		File,
		Project
	}
}
