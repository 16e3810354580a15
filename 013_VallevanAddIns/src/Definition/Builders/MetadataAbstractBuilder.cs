/*
 * Declares the three steps MetadataDirector calls in order: set the main object, build its
 * metadata, build related metadata.
 */
namespace Vallevan.AddIns.Definition.Builders
{
	public abstract class MetadataAbstractBuilder
	{
		public abstract void SetMainObject(string name, string cls, string where);

		public abstract void BuildMainMetadata(System.Collections.ArrayList addins);

		public abstract void BuildRelatedMetadata();
		
		protected MetadataAbstractBuilder()
		{
		}
	}
}
