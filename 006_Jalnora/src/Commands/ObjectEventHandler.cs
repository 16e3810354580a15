namespace Jalnora.Commands
{
	/// <summary>
	/// Receives an object's name, description and type.
	/// </summary>
	public delegate void ObjectEventHandler(string name, string desc, string type);
}
