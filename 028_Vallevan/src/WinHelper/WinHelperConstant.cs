namespace Vallevan.WinHelper
{
	/// <summary>
	/// Sizes used to lay out generated controls and grid columns from attribute lengths.
	/// </summary>
	public class WinHelperConstant
	{
		/// <summary>
		/// Widest control or column, in characters.
		/// </summary>
		public const int MaximumControlWidth = 50;

		/// <summary>
		/// Pixels per character in a form control.
		/// </summary>
		public const int CharacterLength = 7;

		/// <summary>
		/// Pixels per character in a grid column.
		/// </summary>
		public const int CharacterUltraGridLength = 8;
	}
}
