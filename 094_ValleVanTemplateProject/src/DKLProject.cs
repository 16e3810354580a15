namespace VallevanExt
{
	/// <summary>
	/// The automation object of a template project: the business framework it generates from.
	/// </summary>
	public interface DKLProject
	{
		string FrameworkPath { get; }
	}
}
