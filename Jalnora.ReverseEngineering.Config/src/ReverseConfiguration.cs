namespace Jalnora.ReverseEngineering.Config
{
	public class ReverseConfiguration
	{
		/// <summary>
		/// Kinds of object a rule applies to; the values are the ones rules save in their files.
		/// </summary>
		public enum RuleScopes {ATTRIBUTE = 0, INDEX = 1, TABLE = 2, ANY = 3}
	}
}
