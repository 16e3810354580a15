/*
 * Returns the directory of the assembly that defines the instance's runtime type, ending with a
 * backslash.
 */
using System.IO;

namespace Vallevan.Metadata.SerializedInfo
{
	public class MetadataFileInfo
	{
		public MetadataFileInfo()
		{
		}

		public string GetMetadataDirectory()
		{
			return Path.GetDirectoryName(this.GetType().Assembly.Location) + "\\";			
		}
	}
}
