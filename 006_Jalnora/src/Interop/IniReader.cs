using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Jalnora.Interop
{
	/// <summary>
	/// Writes keys of an ini file ("[Section]" lines followed by "Key=Value" lines). A missing
	/// section or key is added; a missing file is created.
	/// </summary>
	public class IniReader
	{
		private string m_Filename;

		public IniReader(string filename)
		{
			m_Filename = filename;
		}

		public string Filename
		{
			get { return m_Filename; }
		}

		public void Write(string section, string key, string value)
		{
			List<string> lines = new List<string>();
			if (File.Exists(m_Filename))
				lines.AddRange(File.ReadAllLines(m_Filename, Encoding.Default));

			int sectionLine = lines.FindIndex(delegate(string l) { return string.Compare(l.Trim(), "[" + section + "]", true) == 0; });
			if (sectionLine < 0)
			{
				lines.Add("[" + section + "]");
				lines.Add(key + "=" + value);
			}
			else
			{
				int insertAt = sectionLine + 1;
				for (int i = sectionLine + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
				{
					int eq = lines[i].IndexOf('=');
					if (eq > 0 && string.Compare(lines[i].Substring(0, eq).Trim(), key, true) == 0)
					{
						lines[i] = key + "=" + value;
						insertAt = -1;
						break;
					}
					if (lines[i].Trim().Length > 0)
						insertAt = i + 1;
				}
				if (insertAt >= 0)
					lines.Insert(insertAt, key + "=" + value);
			}
			File.WriteAllLines(m_Filename, lines.ToArray(), Encoding.Default);
		}
	}
}
