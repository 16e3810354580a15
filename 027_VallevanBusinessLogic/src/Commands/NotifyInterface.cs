/*
 * Declares an event that hands a string message to each subscribed handler.
 */
namespace Vallevan.BusinessLogic.Commands
{
	public delegate void NotifyMessageHandler(string message);
	public interface INotify
	{
		event NotifyMessageHandler NewMessage;
	}
}
