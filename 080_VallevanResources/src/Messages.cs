namespace Vallevan.Resources
{
	/// <summary>
	/// The messages of the Vallevan programs (Messages.resx), read by key through ResourcesManager.
	/// </summary>
	public class Messages
	{
	}
}
