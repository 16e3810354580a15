/*
 * Pairs a numeric code with message text; the warning and error subclasses add nothing, so only
 * the runtime type tells the two severities apart.
 */
namespace Jalnora.TemplateEngine
{
	/// <summary>
	/// Summary description for TemplateMessage.
	/// </summary>
	public class Message
	{
		public int code;
		public string text;

		public Message(int code,string text)
		{
			this.code = code;
			this.text = text;
		}
	}

	public class WarningMessage:Message
	{
		public WarningMessage(int code ,string text):base(code,text)
		{}
	}

	public class ErrorMessage:Message
	{
		public ErrorMessage(int code ,string text):base(code,text)
		{}
	}
}
