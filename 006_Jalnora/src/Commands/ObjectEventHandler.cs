namespace Jalnora.Commands
{
	/// <summary>
	/// Receives an object's name, type and description.
	/// </summary>
	public delegate void ObjectEventHandler(string name, string type, string desc);
}
