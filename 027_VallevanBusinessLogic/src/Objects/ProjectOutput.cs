/*
 * Collects, for one output project, the generated files and assembly references that
 * ProjectManager later writes into a project file. AddFiles walks a knowledge base's objects and
 * adds per-object files for each table or domain according to ContentType. It then appends extra
 * sources listed in an XML file under the target model's folder. AddReferences reads reference
 * names from two XML files in that same folder. Name and ContentType must be set before these
 * loaders run, and Path, Name and Extension before ProjectPath is read, because every path is
 * built from them.
 */
using System;
using System.IO;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Collections;
using System.Xml;

namespace Vallevan.BusinessLogic.Objects
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("88896D8E-0301-441d-B0B7-EBDFCEC1633E")]
	public class ProjectOutput : IProjectOutput
	{
		private const string FIXREFERENCES = "DKLREF.XML";
		private const string VARREFERENCES = "AREFERENCES.XML";
		private const string ASOURCES = "ASOURCES.XML";
		/// <summary>
		/// Nothing in this class clears either list, so calling AddFiles or AddReferences again
		/// appends the entries a second time.
		/// </summary>
		InteropArray m_Files = new InteropArray();
		InteropArray m_References = new InteropArray();

		string m_Name;
		string m_Path;
		string m_Extension;
		string m_FilesExtension;
		string m_TemplatePath;
		/// <summary>
		/// Holds DataSets, the enum's first member, until ContentType is set.
		/// </summary>
		ContentType m_ProjectType;

		public ProjectOutput()
		{
		}

		#region IProjectOutput Members

		public string TemplatePath
		{
			get { return m_TemplatePath; }
			set { m_TemplatePath = value; }
		}

		public string DefaultFilesExtension
		{
			get
			{
				return m_FilesExtension; }
			set{ m_FilesExtension = value; }
		}		
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public Vallevan.BusinessLogic.Objects.IInteropArray Files
		{
			get { return m_Files; }
		}

		public Vallevan.BusinessLogic.Objects.IInteropArray References
		{
			get { return m_References; }
		}

		public string Path
		{
			get { return m_Path; }
			set { m_Path = value; }
		}

		public string Extension
		{
			get { return m_Extension; }
			set { m_Extension = value; }
		}

		public ContentType ContentType
		{
			get
			{
				return m_ProjectType;
			}
			set
			{
				m_ProjectType = value;
			}
		}
		public string ProjectPath
		{
			get
			{
				// E.g. Path C:\m, Name Data and Extension csproj give C:\m\Data\Data.csproj, so
				// the project file sits in a folder of its own name.
				return System.IO.Path.Combine(m_Path, m_Name, String.Format("{0}.{1}", m_Name, m_Extension));
			}
		}

		/// <summary>
		/// Assumes kb is a VallevanProject; any other KnowledgeBase leaves prj null and throws on
		/// the next line.
		/// </summary>
		public void AddFiles(KnowledgeBase kb)
		{
			Vallevan.BusinessLogic.Project.VallevanProject prj = kb as Vallevan.BusinessLogic.Project.VallevanProject;
			GxObjectCollection objs = kb.Objects;
			// Only the template's FilesExtension is used here; the template's Platform has no
			// effect on it.
			Vallevan.BusinessLogic.Objects.TemplateProject p = prj.TemplateProject;

			foreach (GxObject obj in objs)
			{
				// Objects of any other class contribute no per-object files.
				if (obj.GxClass == GXClass.Table || obj.GxClass == GXClass.Domain)
				{
					AddGeneratedFiles(obj, p.FilesExtension);
				}
			}
			// Sources come from the target model's folder, not from this object's Path.
			AddSources(prj.TargetModel.FullPath, p.FilesExtension);
		}

		public void AddReferences(string modelFullPath)
		{
			// The two files are read in turn, so names from the second follow those of the first;
			// either file may be absent.
			AddReferences(FIXREFERENCES, modelFullPath);
			AddReferences(VARREFERENCES, modelFullPath);
		}


		private void AddReferences(string fileName, string basePath)
		{
			string projectBasePath = System.IO.Path.Combine(basePath, this.Name);
			string refFileName = System.IO.Path.Combine(projectBasePath, fileName);
			if (!System.IO.File.Exists(refFileName))
			{
				return;
			}
			XmlDocument refXML = new XmlDocument();
			refXML.Load(refFileName);
			// '//Reference' matches at any depth; entries without a Name child are skipped, and
			// the Name text is stored as it stands.
			XmlNodeList refNodes = refXML.SelectNodes("//Reference");
			foreach (XmlNode referenceNode in refNodes)
			{
				XmlNode refName = referenceNode.SelectSingleNode("Name");
				if (refName != null)
				{
					m_References.Add(refName.InnerText);
				}
			}
		}
		private void AddSources(string modelFullPath, string defaultExtension)
		{
			string projectBasePath = System.IO.Path.Combine(modelFullPath, this.Name);
			string sourcesFileName = System.IO.Path.Combine(projectBasePath, ASOURCES);
			if (!System.IO.File.Exists(sourcesFileName))
			{
				return;
			}
			XmlDocument refXML = new XmlDocument();
			refXML.Load(sourcesFileName);
			// Object elements without a FileName child are skipped; a missing Type child counts as
			// an empty type.
			XmlNodeList sourcesNodes = refXML.SelectNodes("//Object");
			foreach (XmlNode sourceNode in sourcesNodes)
			{
				XmlNode sourceFile = sourceNode.SelectSingleNode("FileName");
				if (sourceFile != null)
				{
					XmlNode sourceType = sourceNode.SelectSingleNode("Type");
					string type = "";
					if (sourceType != null)
					{
						type = sourceType.InnerText;
					}
					// Type text equal to the files extension under a case-sensitive compare makes
					// the file CSharpCode, and anything else makes it Resource. E.g. with
					// extension "cs", Type "cs" gives code, while "resx", "CS" or a missing Type
					// give a resource. The folder is always empty.
					GeneratedFile f = new GeneratedFile(sourceFile.InnerText, "", (string.Compare(type, defaultExtension) == 0 ? GeneratedFileType.CSharpCode : GeneratedFileType.Resource), defaultExtension);
					m_Files.Add(f);
				}
			}
		}
		public void AddGeneratedFile(string name, string folder, int type, string extension)
		{
			// Names whose part before the extension is empty, such as "" or ".cs", are dropped.
			if (System.IO.Path.GetFileNameWithoutExtension(name).Length == 0)
				return;

			// The integer is cast without a range check, so it must be a member's position, from 0
			// for DataSet to 6 for IDataAdapter.
			GeneratedFileType t = (GeneratedFileType)type;            
			GeneratedFile f = new GeneratedFile(name, folder, t, extension);
			m_Files.Add(f);
		}
		private void AddGeneratedFiles(GxObject obj, string extension)
		{			
			// All four entries share the object's name and output folder and differ only in type;
			// only those that ContentType selects are added.
			GeneratedFile sd = new GeneratedFile(obj.Name, obj.GetOutputFolder(), GeneratedFileType.SchemaDiagram, extension);
			GeneratedFile ds = new GeneratedFile(obj.Name, obj.GetOutputFolder(), GeneratedFileType.DataSet, extension);
			GeneratedFile da = new GeneratedFile(obj.Name, obj.GetOutputFolder(), GeneratedFileType.DataAdapter, extension);
			GeneratedFile idda = new GeneratedFile(obj.Name, obj.GetOutputFolder(), GeneratedFileType.IDataAdapter, extension);
			// DataSetsAndAdapters adds four files, DataSets adds three (no DataAdapter) and
			// DataAdapters adds only the adapter; the cases add them in different orders.
			if (ContentType == ContentType.DataSetsAndAdapters)
			{
				m_Files.Add(ds);
				m_Files.Add(da);
				m_Files.Add(idda);
				m_Files.Add(sd);
			}
			if (ContentType == ContentType.DataSets)
			{
				m_Files.Add(ds);
				m_Files.Add(sd);
				m_Files.Add(idda);
			}
			if (ContentType == ContentType.DataAdapters)
			{
				m_Files.Add(da);
			}
		}	
		#endregion
	}
}
