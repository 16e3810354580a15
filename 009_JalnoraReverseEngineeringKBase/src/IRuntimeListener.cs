/*
 * Callback contract that receives progress text pushed by MyKnowledgeBase.NotifyListeners.
 */
namespace Jalnora.ReverseEngineering.KBase
{
	public interface IRuntimeListener
	{
		void UpdateMessage(string message);
	}
}
