using System;

namespace Jalnora.KnowledgeBase.Properties
{
	/// <summary>
	/// Delegate para el handler de evento PropertyModify que se produce cuando
	/// se cambia el valor de una propiedad.
	/// </summary>
	public delegate void PropertyModifyEventHandler(PropertyEventArgs args);
}
