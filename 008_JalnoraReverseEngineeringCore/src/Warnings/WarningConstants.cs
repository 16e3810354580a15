namespace Jalnora.ReverseEngineering.Core.Warnings
{
	/// <summary>
	/// Levels given to the warnings the analysis raises.
	/// </summary>
	public class WarningConstants
	{
		public const int IGNORE = (int)Warning.LEVEL.MIN;
		public const int CHOOSEPRIMARYKEY = (int)Warning.LEVEL.MEDIUM;
	}
}
