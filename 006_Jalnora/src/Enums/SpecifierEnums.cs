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
		/// <summary>
		/// Specifies every object again, whether changed or not, as Force does.
		/// </summary>
		Complete = Force,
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
