using System.Resources;

namespace Jalnora.ReverseEngineering.Config.Util.Resources
{
	/// <summary>
	/// Texts shown to the user, by key, with their {0}... places filled from the arguments.
	/// </summary>
	public class Messages
	{
		private static ResourceManager resources = new ResourceManager("Jalnora.ReverseEngineering.Config.Util.Resources.Messages", typeof(Messages).Assembly);

		public static string Get(string key, params object[] args)
		{
			string text = resources.GetString(key);
			if (text == null)
				return key;
			return args.Length == 0 ? text : string.Format(text, args);
		}
	}
}
