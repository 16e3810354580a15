using System;
using System.IO;
using System.Windows.Forms;

namespace Vallevan.AddIns.HelpGenerator
{
	/// This class is used to make a dynamic indiced contents for the help file
	public class CombineTocs
	{
		private string tocPath;
		private string tocName1;
		private string tocName2;
		private string tocExtension = ".hhc";

		/// <summary>
		/// 2 names must be insert into these class :
		/// Sample : >CombineTocs(fileLocationInfo.Path, "Project_Help", "documentation") 
		/// </summary>
		/// <param name="myTocPath">Path of the hhc file</param>
		/// <param name="myTocName1">Name of the hhc file that receives the merged content</param>
		/// <param name="myTocName2">Name of the hhc file which will be merged into the other one</param>
		public CombineTocs(string myTocPath, string myTocName1, string myTocName2) 
		{
			tocName1 = myTocName1;
			tocName2 = myTocName2;
			tocPath = myTocPath;

			StreamReader input;
			string totalFile;

			// Read fully and closed before the output writer opens the same path, because that
			// writer truncates the file.
			input = new StreamReader(Path.Combine(tocPath, tocName1)+tocExtension);
			totalFile = input.ReadToEnd();
			input.Close();

			// load the ms documentation as the Ms documetation is not saved on the same place
			// a try cathc must be done.
			try
			{
				input = new StreamReader(Path.Combine(tocPath, tocName2)+tocExtension);
			} 
			catch (Exception)
			{
				// The Ms documentation is not in the good path do it manualy.
				// load the file on the good path.
				DirectoryInfo docDir = new DirectoryInfo(Path.Combine(tocPath, @"doc\ndoc_msdn_temp\"));
				// When the temporary folder is missing, nothing is moved and the read below throws
				// to the caller.
				if(docDir.Exists)
					foreach(FileInfo docFile in docDir.GetFiles())
						docFile.MoveTo(Path.Combine(tocPath, docFile.Name));

				// The fallback reads a fixed file name "Documentation", not tocName2, so it only
				// works when the moved files include Documentation.hhc.
				input = new StreamReader(Path.Combine(tocPath, @"Documentation")+tocExtension);
			}
			// The items of the second contents file's outer list are put at the end of the first
			// file's outer list, so the result is one contents tree.
			string secondFile = input.ReadToEnd();
			input.Close();
			int itemsStart = secondFile.IndexOf('>', secondFile.IndexOf("<UL", StringComparison.OrdinalIgnoreCase)) + 1;
			int itemsEnd = secondFile.LastIndexOf("</UL>", StringComparison.OrdinalIgnoreCase);
			totalFile = totalFile.Insert(totalFile.LastIndexOf("</UL>", StringComparison.OrdinalIgnoreCase), secondFile.Substring(itemsStart, itemsEnd - itemsStart));

			StreamWriter output = new StreamWriter(Path.Combine(tocPath, tocName1)+tocExtension);
			output.Write(totalFile);
			output.Close();
		}
	}
}
