/*
 * Extends the non-generic IList with GxModel-typed overloads so callers handle models without
 * casts; the new indexer hides IList's object-typed one.
 */
#region Using directives


using Jalnora.KnowledgeBase.Objects;

#endregion

namespace Jalnora.KnowledgeBase.Collections
{
	/// <summary>
	/// Coleccion de modelos
	/// </summary>
	public interface IGxModelCollection : System.Collections.IList
	{
		int IndexOf(GxModel model);
		int Add(GxModel model);
		new GxModel this[int index] { get; set; }
		void Insert(int index, GxModel model);
		void Remove(GxModel model);
		bool Contains(GxModel model);
	}
}
