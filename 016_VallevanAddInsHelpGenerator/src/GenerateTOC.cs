using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using Microsoft.Win32;

namespace Vallevan.AddIns.HelpGenerator
{
	/// <summary>
	/// This class is used to generate the table of content of the help file
	/// </summary>
	public class GenerateTOC
	{
		private XmlTextWriter tocFileWriter;
		private XmlTextWriter tocIndexFileWriter;
		private StreamWriter htmlProjectHelpFile;
		private string tocPath;
		private string tocName;
		private string tocExtension = ".hhc";
		private string tocIndexExtension = ".hhk";
		private string tocProjectExtension = ".hhp";
		static string compilerProgramName;

		/// <summary>
		/// Paths must to be gave in arguments of the constructor :
		/// Sample : >generateTOC(fileLocationInfo.Path, "Project_Help")
		/// </summary>
		/// <param name="myTocPath">Path of the hhc file</param>
		/// <param name="myTocName"> Name of the hhc file </param>
		public GenerateTOC(string myTocPath, string myTocName) 
		{
			tocName = myTocName;
			tocPath = myTocPath;

			// Initialisation of the TOC file
			tocFileWriter = new XmlTextWriter(Path.Combine(tocPath, tocName)+tocExtension, System.Text.Encoding.Default);

			// Initialisation of the PROJECT file
			htmlProjectHelpFile = new StreamWriter(Path.Combine(tocPath, tocName)+tocProjectExtension, false, System.Text.Encoding.Default);
		}

		/// <summary>
		/// Allow to reset the htmlProjectHelpFile
		/// </summary>
		public void NewProjectHelpFile()
		{
			// Replaces the writer without closing the old one, so call it only after
			// CloseProjectHelpFile.
			htmlProjectHelpFile = new StreamWriter(Path.Combine(tocPath, tocName)+tocProjectExtension, false, System.Text.Encoding.Default);
		}

		/// <summary>
		/// First line added to the hhp file : no parameter are needed : 
		/// </summary>
		public void StartProjectHelpFile()
		{
			// Writing the list of files in the project file.
			htmlProjectHelpFile.Write("[FILES]\n");
		}

		/// <summary>
		/// Allow to add a line of the [Files] part of the file.
		/// </summary>
		/// <param name="fileName"> PATH FILE NAME</param>
		public void InsertFileProjectHelpFile(string fileName)
		{
			htmlProjectHelpFile.Write(fileName +"\n");
		}

		/// <summary>
		/// This method writes the options and windows sections and closes the project file
		/// </summary>
		public void CloseProjectHelpFile()
		{
			// Writing the options of the project file.
			htmlProjectHelpFile.Write("\n[OPTIONS]\nAuto Index=Yes\nCompatibility=1.1 or later\nCompiled file=" + tocName + ".chm\nDefault Window=MsdnHelp\nDefault topic=Default.html\nDisplay compile progress=No\nError log file=" + tocName + ".log\nFull-text search=Yes\nIndex file=" + tocName + tocIndexExtension + "\nLanguage=0x409 English (United States)\nContents file=" + tocName + tocExtension + "\n");

			// Window definition "MsdnHelp" must match the Default Window option above.
			htmlProjectHelpFile.Write("\n[WINDOWS]\nMsdnHelp=\"" + tocName + " Help\",\"" + tocName + tocExtension + "\",\"" + tocName + tocIndexExtension + "\",,,,,,,0x63520,220,0x383e,[86,51,872,558],,,,,,,0" + "\n\n[INFOTYPES]" + "\n");

			htmlProjectHelpFile.Close();
		}

		/// <summary>
		/// First line added to the TOC or nested TOC
		/// Thanks to the added tags each element will have a foldable +/- aspect
		/// No parameter are needed : 
		/// </summary>
		public void StartTOC() 
		{
			// StartTOC and StartTOCMenu write the same UL element; each needs a matching
			// CloseTOCMenu or CloseTOC.
			tocFileWriter.WriteStartElement("UL");
		}

		/// <summary>
		/// Add a new TOC for the each new class
		/// No parameter are needed : 
		/// </summary>
		public void StartTOCMenu() 
		{
			tocFileWriter.WriteStartElement("UL");
		}

		/// <summary>
		/// Add a element of the TOC : The link between the title and the file is done here
		/// The param element is free to use
		/// 2 parameters are needed
		/// Sample : >InsertTOCElement("DominoServices Class Diagram", "DominoServices.htm#cdViewDominoServices");
		/// </summary>
		/// <param name="title"> Title visisble in the left tree view </param>
		/// <param name="fileName"> Name of the file to call with the title but
		/// can point a specific spot like shown in the sample : add #+the spot</param>
		public void InsertTOCElement(string title, string fileName)
		{
			// Begin a new Table of content
			tocFileWriter.WriteStartElement("LI");
			// OBJECT markups define pieces of content embedded in the main document.
			tocFileWriter.WriteStartElement("OBJECT");
			tocFileWriter.WriteAttributeString("type", "text/sitemap");
			// Param markup
			tocFileWriter.WriteStartElement("param");
			tocFileWriter.WriteAttributeString("name", "Name");
			tocFileWriter.WriteAttributeString("value", title);
			tocFileWriter.WriteEndElement();
			// second Param markup
			tocFileWriter.WriteStartElement("param");
			tocFileWriter.WriteAttributeString("name", "Local");
			tocFileWriter.WriteAttributeString("value", fileName);
			tocFileWriter.WriteEndElement();
			// End the OBJECt markup
			tocFileWriter.WriteEndElement();
			//Close this new Table of Content
			tocFileWriter.WriteEndElement();
			
		}

		/// <summary>
		/// Last line added to the new TOC class menu
		/// No parameter are needed : 
		/// </summary>
		public void CloseTOCMenu() 
		{
			tocFileWriter.WriteEndElement();
		}

		/// <summary>
		/// Last line added to the main TOC
		/// No parameter are needed : 
		/// </summary>
		public void CloseTOC()
		{
			tocFileWriter.WriteEndElement();
			tocFileWriter.Close();
		}

		/// <summary>
		/// This method is necessary so the hhp file and the hhc file
		/// can be compatible when the compilation is done.
		/// Even if it is a empty file to work correctly this method
		/// create a file tocName.hhk in tocPath folder which is called in the hhp file
		/// </summary>
		public void WriteEmptyIndexFile()
		{
			// Used instead of StartIndexFile when there are no entries, so the .hhk named in the
			// project file still exists.
			tocIndexFileWriter = new XmlTextWriter(Path.Combine(tocPath, tocName)+tocIndexExtension, null);
			tocIndexFileWriter.WriteStartElement("HTML");
			tocIndexFileWriter.WriteStartElement("BODY");
			tocIndexFileWriter.WriteComment(" empty ");
			tocIndexFileWriter.WriteEndElement();
			tocIndexFileWriter.WriteEndElement();
			tocIndexFileWriter.Close();
		}

		/// <summary>
		/// Writing in the tocIndexFileWriter is a little different from the TOC
		/// A file with all indexed words will be build from it. 
		/// When a indexed word is clicked the explorer help will display
		/// the 2 other file paget with a searched element / keyword
		/// First line added to the IndexFile
		/// No parameter are needed : 
		/// </summary>
		public void StartIndexFile() 
		{
			// Opens HTML, BODY and UL; CloseIndexFile closes exactly these three, so every
			// StartIndexMenu needs its CloseIndexMenu first.
			tocIndexFileWriter = new XmlTextWriter(Path.Combine(tocPath, tocName)+tocIndexExtension, null);
			tocIndexFileWriter.WriteStartElement("HTML");
			tocIndexFileWriter.WriteStartElement("HEAD");
			tocIndexFileWriter.WriteComment(" index ");
			tocIndexFileWriter.WriteEndElement();
			tocIndexFileWriter.WriteStartElement("BODY");
			tocIndexFileWriter.WriteStartElement("UL");
		}

		/// <summary>
		/// Add a element of the index file : The link between the title and the file is done here
		/// The param element is free to use
		/// 2 parameters are needed
		/// Sample : >InsertIndexElement("DominoServices Class Diagram", "DominoServices.htm#cdViewDominoServices");
		/// </summary>
		/// <param name="title"> Word ton index may all be distinct or all identic
		/// in case of identic word the word will repeted like if it is distinct</param>
		/// <param name="fileName"> The link is the same as the TOC</param>
		public void InsertIndexElement(string title, string fileName)
		{
				// Begin a new Index
				tocIndexFileWriter.WriteStartElement("LI");
				tocIndexFileWriter.WriteStartElement("OBJECT");
				tocIndexFileWriter.WriteAttributeString("type", "text/sitemap");

				tocIndexFileWriter.WriteStartElement("param");
				tocIndexFileWriter.WriteAttributeString("name", "Name");
				tocIndexFileWriter.WriteAttributeString("value", title);
				tocIndexFileWriter.WriteEndElement();

				tocIndexFileWriter.WriteStartElement("param");
				tocIndexFileWriter.WriteAttributeString("name", "Local");
				tocIndexFileWriter.WriteAttributeString("value", fileName);
				tocIndexFileWriter.WriteEndElement();
				// End the OBJECt markup
				tocIndexFileWriter.WriteEndElement();
				// End this Table of Index
				tocIndexFileWriter.WriteEndElement();
		}

		/// <summary>
		/// Easy way to follow index menu
		/// No parameter are needed : 
		/// </summary>
		public void StartIndexMenu()
		{
			tocIndexFileWriter.WriteStartElement("UL");
		}

		/// <summary>
		/// Easy way to follow index menu
		/// No parameter are needed : 
		/// </summary>
		public void CloseIndexMenu()
		{
			tocIndexFileWriter.WriteEndElement();
		}

		/// <summary>
		/// The the end of the HTML Index file
		/// No parameter are needed : 
		/// </summary>
		public void CloseIndexFile()
		{
			tocIndexFileWriter.WriteEndElement();
			tocIndexFileWriter.WriteEndElement();
			tocIndexFileWriter.WriteEndElement();
			tocIndexFileWriter.Close();
		}

		/// <summary>
		/// Method to compile the help chm file in one project
		/// </summary>
		public void CompileHelpProject() 
		{	
			Process compileProcess = new Process();
			try
			{
				// erase file before execute the new documentation file
				try
				{
					string helpPath = tocPath + tocName + ".chm";
					if(File.Exists(helpPath))
						File.Delete(helpPath);
				}
				catch(Exception ex)
				{
					throw new Exception("The compiled HTML Help file is probably open.", ex);
				}

				// Setup the compiler process start info 
				ProcessStartInfo compileInfo = new ProcessStartInfo();
				compileInfo.FileName = CompilerProgramPath();
				// Same join without a separator as the delete step, so tocPath needs a trailing
				// separator here too.
				compileInfo.Arguments="\"" + Path.GetFullPath(tocPath + tocName + tocProjectExtension) + "\"";
				compileInfo.ErrorDialog = false;
				compileInfo.WorkingDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
				compileInfo.WindowStyle = ProcessWindowStyle.Hidden;

				// Load compilerProcess.
				compileProcess.StartInfo = compileInfo;

				try
				{
					compileProcess.Start();
				}
				catch(Exception ex)
				{
					string errorMsg = String.Format("The HTML Help compiler '{0}' was not found.", CompilerProgramPath());
					throw new Exception(errorMsg, ex);
				}

				// 600000 milliseconds is the 10 minutes named in the message.
				if(!compileProcess.WaitForExit(600000))
				{
					throw new Exception("Compile did not complete after 10 minutes and was aborted");
				}

				// A zero exit code is treated as failure here, so a run that returns 0 always ends
				// in this exception.
				if(compileProcess.ExitCode == 0)
				{
					throw new Exception("Help compiler returned an error code of " + compileProcess.ExitCode.ToString());
				}
			}
			finally
			{
				compileProcess.Close();
			}
		}

		public static string CompilerProgramPath() 
		{
			// The cached path is reused only while the file still exists; otherwise the search
			// starts again.
			if(compilerProgramName != null && File.Exists(compilerProgramName)) 
			{
				return compilerProgramName;
			}

			compilerProgramName = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),"HTML Help Workshop\\hhc.exe");

			if(File.Exists(compilerProgramName))
				return compilerProgramName;

			RegistryKey fileRegKey = Registry.ClassesRoot.OpenSubKey("hhc.file"); 
			if(fileRegKey != null) 
			{
				fileRegKey = fileRegKey.OpenSubKey("DefaultIcon");
				if(fileRegKey != null) 
				{
					object regValue = fileRegKey.GetValue(null);
					if(regValue != null)
					{
						string iconPath = (string)regValue;
						if(iconPath.Length > 0) 
						{
							// The DefaultIcon value has the form "path,index"; the part before the
							// first comma is the file whose folder is searched for hhc.exe.
							iconPath = iconPath.Split(',')[0];
							iconPath = Path.GetDirectoryName(iconPath);
							compilerProgramName = Path.Combine(iconPath, "hhc.exe");
						}
					}
				}
			}

			// If the registry lookup gave nothing, this checks the Program Files path again and
			// then throws.
			if(File.Exists(compilerProgramName))
				return compilerProgramName;

			throw new Exception("Unable to find the HTML Help Compiler. Please verify that the HTML Help Workshop has been installed.");
		}
	}
}
