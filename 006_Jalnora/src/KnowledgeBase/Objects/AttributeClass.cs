#region Using directives


#endregion

namespace Jalnora.KnowledgeBase.Objects
{
	/// <summary>
	/// Clases de atributo.
	/// </summary>
	internal enum AttributeClass
	{
		/// <summary>
		/// Atributo primario (definido en una tabla).
		/// </summary>
		Primary = 1,
		/// <summary>
		/// Atributo secundario (redundante a un atributo primario).
		/// </summary>
		Secondary = 2,
		/// <summary>
		/// Atributo inferido (no definido en una tabla, con nombre de tabla única).
		/// </summary>
		Inferred = 3,
		/// <summary>
		/// Atributo con Formula Vertical
		/// </summary>
		FormulaVertical = 4,
		/// <summary>
		/// Atributo con Formula Horizontal
		/// </summary>
		FormulaHorizontal = 5
	}
}
