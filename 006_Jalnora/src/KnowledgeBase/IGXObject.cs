/*
 * Read-only identity of a knowledge-base object: numeric id, name and class.
 */
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase
{
	public interface IGxObject
	{
		int Id { get; }
		string Name { get; }
		GXClass GxClass { get; }
	}
}
