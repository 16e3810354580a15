/*
 * Internal callback contract for messages given as three strings, or an integer plus a
 * description.
 */
namespace Jalnora.Commands
{
	internal interface IListener
	{
		void NotifyMessage(string name, string desc, string type);
		void NotifyMessageEx (int name, string desc);
	}
}
