/*
 * Extends the non-generic IList with GxObject-typed overloads so callers handle objects without
 * casts; the new indexer hides IList's object-typed one.
 */
#region Using directives


using Jalnora.KnowledgeBase.Objects;

#endregion

namespace Jalnora.KnowledgeBase.Collections
{
	/// <summary>
	/// Coleccion de objetos
	/// </summary>
	public interface IGxObjectCollection : System.Collections.IList
	{
		int IndexOf(GxObject model);
		int Add(GxObject model);
		new GxObject this[int index] { get; set; }
		void Insert(int index, GxObject model);
		void Remove(GxObject model);
		bool Contains(GxObject model);
	}
}
