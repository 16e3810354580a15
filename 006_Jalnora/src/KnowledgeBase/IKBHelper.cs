/*
 * Maps a GXClass value to a class name string and a prefix string.
 */
#region Using directives


using Jalnora.KnowledgeBase.Objects;

#endregion

namespace Jalnora.KnowledgeBase
{
	public interface IKbHelper
	{
		string GetObjectClassName(GXClass objClass);
		string GetObjectClassPrefix(GXClass gxClass);
	}
}
