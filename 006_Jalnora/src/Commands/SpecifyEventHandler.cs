/*
 * Delegate signature for callbacks that take an integer kind and a message.
 */
namespace Jalnora.Commands
{
	public delegate void SpecifyEventHandler(int kind, string message);
}
