/*
 * Writes a Prolog source file line by line. The constructor creates the named file or overwrites
 * an existing one, and CloseFile must be called to flush and release it.
 */
using System.IO;

namespace Jalnora.ReverseEngineering.Core.Prolog
{
	/// <summary>
	/// Summary description for PrologSource.
	/// </summary>
	public class PrologSource
	{
		string name;
		StreamWriter writer;

		public string Name {
			get
			{
				return name;
			}
		}

		public PrologSource(string fileName)
		{
			name = fileName;
			writer = File.CreateText(fileName);
		}

		public void WriteLine(string newLine)
		{
			writer.WriteLine(newLine);
		}

		public void CloseFile()
		{
			writer.Close();
		}
	}
}
