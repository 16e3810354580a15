using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;

namespace Vallevan.AddIns.HelpGenerator
{
	/// <summary>
	/// This class is used to make the ndoc file which will be used to compile the help 
	/// inside the doc folder of each solution
	/// </summary>
	public class GenerateNDocFile
	{
		private XmlTextWriter ndocFileWriter;
		private string tocPath;
		private string tocName;
		private string nDocExtension = ".ndoc";
		private StatusBar status;
		
		/// <summary>
		/// Paths must to be gave in arguments of the constructor :
		/// Sample : >generateNDocFile(fileLocationInfo.Path, "Project_Help", statusBar)
		/// </summary>
		/// <param name="myTocPath">Path of the hhc file</param>
		/// <param name="myTocName"> Name of the hhc file </param>
		/// <param name="myStatus">Status bar where the progress messages are shown</param> 
		public GenerateNDocFile(string myTocPath, string myTocName, StatusBar myStatus) 
		{
			tocName = myTocName;
			tocPath = myTocPath;
			status = myStatus;
			// A null encoding makes the writer emit UTF-8 with no encoding declaration; the file
			// stays open until CloseNDoc.
			ndocFileWriter = new XmlTextWriter(Path.Combine(tocPath, tocName) + nDocExtension, null);
		}

		/// <summary>
		/// Callers must pair each Start with its Close in order: StartNDoc, StartNDocAssemblies,
		/// assemblies, CloseNDocAssemblies, documenters, CloseNDoc; otherwise elements nest
		/// wrongly.
		/// </summary>
		public void StartNDoc() 
		{
			ndocFileWriter.WriteStartElement("project");
		}

		public void StartNDocAssemblies() 
		{
			ndocFileWriter.WriteStartElement("assemblies");
		}

		public void InsertNDocAssembly(string assPath, string xmlPath)
		{
			ndocFileWriter.WriteStartElement("assembly");
			ndocFileWriter.WriteAttributeString("location", assPath);
			ndocFileWriter.WriteAttributeString("documentation", xmlPath);
			ndocFileWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes one MSDN documenter with fixed settings; only output folder, help name, compiler
		/// path and title vary.
		/// </summary>
		public void InsertNDocdocumenters(string destDir, string docName, string compilerPath, string title)
		{
			ndocFileWriter.WriteStartElement("documenters");
			ndocFileWriter.WriteStartElement("documenter");
			// name of the documenter element
			ndocFileWriter.WriteAttributeString("name", "MSDN");
			InsertNDocProperty("OutputDirectory", destDir);
			InsertNDocProperty("HtmlHelpName", docName);
			InsertNDocProperty("HtmlHelpCompilerFilename", compilerPath);
			InsertNDocProperty("IncludeFavorites", "False");
			InsertNDocProperty("Title", title);
			InsertNDocProperty("SplitTOCs", "False");
			InsertNDocProperty("DefaulTOC", "");
			InsertNDocProperty("ShowVisualBasic", "True");
			InsertNDocProperty("ShowMissingSummaries", "False");
			InsertNDocProperty("ShowMissingRemarks", "False");
			InsertNDocProperty("ShowMissingParams", "False");
			InsertNDocProperty("ShowMissingReturns", "False");
			InsertNDocProperty("ShowMissingValues", "False");
			InsertNDocProperty("DocumentInternals", "False");
			InsertNDocProperty("DocumentProtected", "False");
			InsertNDocProperty("DocumentPrivates", "False");
			InsertNDocProperty("DocumentEmptyNamespaces", "False");
			InsertNDocProperty("IncludeAssemblyVersion", "False");
			InsertNDocProperty("CopyrightText", "");
			InsertNDocProperty("CopyrightHref", "");
			ndocFileWriter.WriteEndElement();
			ndocFileWriter.WriteEndElement();
		}

		private void InsertNDocProperty(string name, string strValue)
		{
			ndocFileWriter.WriteStartElement("property");
			ndocFileWriter.WriteAttributeString("name", name);
			ndocFileWriter.WriteAttributeString("value", strValue);
			ndocFileWriter.WriteEndElement();
		}

		public void CloseNDocAssemblies() 
		{
			ndocFileWriter.WriteEndElement();
		}

		public void CloseNDoc()
		{
			// Closes the project element and flushes the file; the project file is incomplete
			// until this runs.
			ndocFileWriter.WriteEndElement();
			ndocFileWriter.Close();
		}

		/// <summary>
		/// This method will execute ndoc and generate documentation for the assembly passed in parameter
		/// If no documentation is generated a error message will be displayed
		/// </summary>
		/// <param name="nDocConsolePath">Path of the NDoc Console File : Enable to execute ndoc.exe</param>
		/// <param name="nDocProjectFile">Path and name of the ndoc file to execute</param>
		public void CompileNDocProject(string nDocConsolePath, string nDocProjectFile) 
		{	
			Process compileProcess = new Process();
			try
			{
				// erase file before execute the new documentation file
				try
				{
					// tocPath and tocName are joined without a separator, unlike the Path.Combine
					// calls elsewhere, so tocPath must end with a separator for this to find the
					// file.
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
				compileInfo.FileName = nDocConsolePath;
				compileInfo.Arguments="-project=\"" + nDocProjectFile + "\"";
				compileInfo.ErrorDialog = false;
				compileInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

				// Hide window and redirect the output messages
				compileInfo.WindowStyle=ProcessWindowStyle.Hidden;
				compileInfo.RedirectStandardOutput=true;
				// Redirecting standard output requires UseShellExecute to be false.
				compileInfo.UseShellExecute=false;
				compileInfo.CreateNoWindow=true;

				// Load compilerProcess.
				compileProcess.StartInfo = compileInfo;

				try
				{
					compileProcess.Start();
				}
				catch(Exception ex)
				{
					throw new Exception(ex.Message, ex);
				}

				// Readline from output while the process is running.
				while(!compileProcess.HasExited)
				{
					// No read_to_end as it doesn't catch if the microsoft api is not installed
					string stringOut=compileProcess.StandardOutput.ReadLine();

					DisplayMessage("NDoc: " + stringOut);

					// If it has false we have to display it.
					if(stringOut!=null && stringOut.StartsWith("Error:"))
					{
						// Reads the rest of the output so the thrown message carries the whole
						// error text, not only its first line.
						stringOut+=compileProcess.StandardOutput.ReadToEnd();
						throw new Exception("NDoc: " + stringOut);
					}
				}

				// Ensures the process has fully ended before Close releases its handle.
				compileProcess.WaitForExit();
			}
			catch(Exception ex)
			{
				// Every failure is rewrapped with the same message so callers see one exception
				// type with the cause kept inside.
				throw new Exception(ex.Message, ex);
			}
			finally
			{
				compileProcess.Close();
			}
		}	

		public void DisplayMessage(string msg)
		{
			status.Text = msg;
		}
	}
}
