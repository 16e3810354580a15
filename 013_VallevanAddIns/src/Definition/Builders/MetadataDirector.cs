/*
 * Drives a metadata builder through its steps in a fixed order, because BuildMainMetadata relies
 * on the object and class that SetMainObject stores first.
 */
using System.Collections;

namespace Vallevan.AddIns.Definition.Builders
{
	/// <summary>
	/// Summary description for MetadataDirector.
	/// </summary>
	public class MetadataDirector
	{
		

		public MetadataDirector()
		{			
			
		}

		public void Construct(string objectName, string cls, string where, ArrayList addins, MetadataAbstractBuilder builder)
		{
			builder.SetMainObject(objectName, cls, where);
			builder.BuildMainMetadata(addins);
			builder.BuildRelatedMetadata();
		}

	}
}
