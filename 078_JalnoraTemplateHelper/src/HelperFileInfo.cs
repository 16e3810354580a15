/*
 * Returns the folder containing the assembly that defines this type, backslash-terminated so file
 * names can be appended.
 */
namespace Jalnora.Template.Helper
{
	using System.IO;

	public class HelperFileInfo
	{
		public string GetHelperDirectory()
		{
			return Path.GetDirectoryName(GetType().Assembly.Location) + "\\";
		}
	}
}
