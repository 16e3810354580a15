#region Using directives

using System;

#endregion

namespace Jalnora.KnowledgeBase.Properties
{
	/// <summary>
	/// Delegate para el handler de evento PropertyChanged que se produce cuando
	/// se cambia el valor de una propiedad.
	/// </summary>
	public delegate void PropertyChangedEventHandler(string name, string value);
}
