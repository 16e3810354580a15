// Replacement for the Polar.Zip library (Polar.Zip.ZipArchive), handing on to System.IO.Compression; only the members this project calls.
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace Polar.Zip
{
	public class ZipArchive
	{
		/// <summary>
		/// Extracts into destPath the entries of zipFile whose names match the wildcard filter
		/// ("*" any text, "?" one character), replacing files already there.
		/// </summary>
		public static void QuickUnZip(string zipFile, string destPath, string filter)
		{
			Regex pattern = new Regex("^" + Regex.Escape(filter).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
			using (System.IO.Compression.ZipArchive zip = ZipFile.OpenRead(zipFile))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					if (entry.Name.Length > 0 && pattern.IsMatch(entry.Name))
						entry.ExtractToFile(Path.Combine(destPath, entry.Name), true);
				}
			}
		}
	}
}
