namespace Jalnora.Enums
{
	/// <summary>
	/// Selects how a specification run behaves.
	/// </summary>
	public enum GXSpecificationType
	{
		Full = 0,
		Check = 1,
		Force = 2,
		ViewLastNavigation = 3,
	}

	public enum GXSpecifierVersion
	{
		/// <summary>
		/// The values are numeric codes, not ordinals.
		/// </summary>
		Version8 = 8000,
		Yi = 8500,
	}
}
