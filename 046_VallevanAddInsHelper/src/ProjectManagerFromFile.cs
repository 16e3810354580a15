/*
 * Edits an MSBuild project file as an XML document held in memory. A project is either created
 * from a template or loaded from disk, changed through the property, reference and item methods,
 * and written back with SaveDoc. XML edits stay in memory until a save, except that adding an
 * assembly reference saves at once, and adding a file copies it on disk straight away. m_Doc,
 * m_ProjectFilePath and m_ProjectPath are shared by every edit, so LoadDoc or
 * GetOrCreateProjectByName must run first. New elements are created in MSBUILD_NAMESPACE so that
 * the msbuild-prefixed XPath queries find them later.
 */
using System;
using System.IO;


namespace Vallevan.AddIns.Helper
{
	[Serializable]
	public class ProjectManagerFromFile : IProjectManager
	{
		public const string MSBUILD_NAMESPACE = "http://schemas.microsoft.com/developer/msbuild/2003";
		private object dte=null;
		// The loaded document stays in this domain; a copy in another domain has none.
		[NonSerialized]
		private System.Xml.XmlNamespaceManager m_NamespaceManager=null;
		private string m_ProjectFilePath;
		/// <summary>
		/// The built assembly path. It is assigned only by GetOrCreateProjectByName and handed out
		/// through the IProject snapshot.
		/// </summary>
		private string m_ProjectOutputFilePath;
		/// <summary>
		/// The project folder, with a trailing separator. Files are copied into it, and
		/// OutputFolder values are joined onto it.
		/// </summary>
		private string m_ProjectPath;
		[NonSerialized]
		private System.Xml.XmlDocument m_Doc=null;

		public ProjectManagerFromFile()
		{

		}
		/// <summary>
		/// Created on first use and bound to the loaded document's name table. It returns null
		/// while no document is loaded, and it is not rebuilt when LoadDoc loads another document.
		/// </summary>
		public System.Xml.XmlNamespaceManager NamespaceManager
		{
			get
			{
				if(m_NamespaceManager==null)
				{
					if(m_Doc!=null)
					{
						m_NamespaceManager = new System.Xml.XmlNamespaceManager(m_Doc.NameTable);
						m_NamespaceManager.AddNamespace(
							"msbuild", MSBUILD_NAMESPACE);
					}
				}
				return m_NamespaceManager;
			}
		}
		#region IProjectManager Members

		public object Dte
		{
			
			get
			{
				return dte;
			}
			set
			{
				dte = value;
			}

		}
		

		/// <summary>
		/// Opens path\name\name.extension if that file exists, and otherwise builds it from the
		/// template in templatePath\VS. For example, name Foo, path C:\Src and extension csproj
		/// give C:\Src\Foo\Foo.csproj and the project folder C:\Src\Foo\.
		/// </summary>
		public void GetOrCreateProjectByName(string name,string path,
			bool startup,string templatePath,string extension,string filesExtension,bool isSmartDevices)
		{
			string projectFilePath = Path.Combine(Path.Combine(path,name),name)+"."+extension;
			m_ProjectPath = Path.GetDirectoryName(projectFilePath)+Path.DirectorySeparatorChar;
			if(File.Exists(projectFilePath))
			{
				m_ProjectFilePath=projectFilePath;
				LoadDoc(m_ProjectFilePath);
			}
			else
			{
				if(!Directory.Exists(m_ProjectPath))
				{
					Directory.CreateDirectory(m_ProjectPath);
				}
				string templateTypePath = 
					Path.Combine(templatePath,"VS");
				string projectTemplateFile="";
				// The first match is taken from the GetFiles array, so the template file must
				// exist. Smart-device projects use projectD.<extension> and all others use
				// project.<extension>.
				if(isSmartDevices)
				{
					projectTemplateFile = 
						Directory.GetFiles(templateTypePath,"projectD."+extension)[0];
				}
				else
				{
					projectTemplateFile = 
						Directory.GetFiles(templateTypePath,"project."+extension)[0];
				}

				m_ProjectFilePath=projectFilePath;
				m_Doc = new System.Xml.XmlDocument();
				m_Doc.Load(projectTemplateFile);
				// Writes the unchanged template to the new path first; the later SaveDoc
				// overwrites it with the added items and the assembly name.
				SaveDoc();
				// Every file in a sources subfolder is used when that folder exists; otherwise the
				// files in VS matching "*"+filesExtension are used, e.g. *.cs. Each one is copied
				// into the project folder and added as a Compile item with its bare file name.
				if(Directory.Exists(Path.Combine(templateTypePath,"sources")))
				{
					foreach (string file in Directory.GetFiles(Path.Combine(templateTypePath,"sources"),"*.*"))
					{
						AddFromFileToProject(file,"");
					}
				}
				else
				{
					foreach (string file in Directory.GetFiles(templateTypePath,"*"+filesExtension))
					{
						AddFromFileToProject(file,"");
					}
				}
				// SetProperty only changes an existing AssemblyName element, so the template must
				// contain one for the name to be applied.
				SetAssemblyName(name);
				SaveDoc();
				// Rereads the saved file, which replaces m_Doc and resets m_ProjectPath from the
				// file's folder.
				LoadDoc(m_ProjectFilePath);
			}
			// An empty configuration selects the first OutputPath in the document, whichever
			// PropertyGroup holds it.
			m_ProjectOutputFilePath = 
				GetProjectOutputFile(m_Doc,m_ProjectPath,"");	
	
		}

		public string GetProjectOutputFile(string configuration)
		{
			return GetProjectOutputFile(m_Doc,m_ProjectPath,configuration);
		}

		/// <summary>
		/// Joins projectPath, OutputPath and AssemblyName plus an extension. For example,
		/// AssemblyName Foo, OutputType WinExe, OutputPath bin\Debug\ and projectPath C:\Src\Foo\
		/// give C:\Src\Foo\bin\Debug\Foo.exe; any other OutputType value gives Foo.dll.
		/// </summary>
		public static string GetProjectOutputFile(System.Xml.XmlDocument projectDoc,string projectPath,string configuration)
		{
			//lets create namespace manager
			System.Xml.XmlNamespaceManager m_NamespaceManager=
				new System.Xml.XmlNamespaceManager(projectDoc.NameTable);
			m_NamespaceManager.AddNamespace("msbuild", MSBUILD_NAMESPACE);
			
			//Get output type and assembly
			System.Xml.XmlNode propertyGroup = 
				projectDoc.SelectSingleNode(
				"/msbuild:Project/msbuild:PropertyGroup",m_NamespaceManager);

			// AssemblyName and OutputType are read only from the first PropertyGroup, so the
			// document must have both of them there.
			System.Xml.XmlNode aux = 
				propertyGroup.SelectSingleNode("./msbuild:AssemblyName",m_NamespaceManager);
			string assemblyName = aux.InnerText;
			aux =propertyGroup.SelectSingleNode("./msbuild:OutputType",m_NamespaceManager);
			string assemblyType = aux.InnerText;
			
			System.Xml.XmlNode outputPath=null;
			// With a configuration given, the first PropertyGroup whose Condition contains that
			// text must exist and must hold an OutputPath; for example, Release matches a
			// Condition that mentions Release.
			if(configuration!="")
			{
				outputPath=projectDoc.SelectSingleNode(
					"/msbuild:Project/msbuild:PropertyGroup[contains(@Condition,'"+configuration+"')]",m_NamespaceManager);
				outputPath=outputPath.SelectSingleNode("./msbuild:OutputPath",m_NamespaceManager);
			}
			else
			{
				outputPath=projectDoc.SelectSingleNode(
					"/msbuild:Project/msbuild:PropertyGroup/msbuild:OutputPath",m_NamespaceManager);
			}
			string relativeOutputPath = outputPath.InnerText;
			//Get full path
			string extension=".dll";
			if(assemblyType=="WinExe")
			{
				extension=".exe";
			}

			return System.IO.Path.Combine(
				System.IO.Path.Combine(projectPath,relativeOutputPath),assemblyName+extension);
		}
		/// <summary>
		/// m_ProjectPath always ends with a directory separator, because later paths are joined onto it.
		/// </summary>
		public void LoadDoc(string ProjectFilePath)
		{
			m_ProjectFilePath = ProjectFilePath;
			m_ProjectPath = 
				new System.IO.FileInfo(ProjectFilePath).DirectoryName+Path.DirectorySeparatorChar;
			// A fresh XmlDocument replaces the old one, so any unsaved edits to the previous
			// document are lost.
			m_Doc = new System.Xml.XmlDocument();
			m_Doc.Load(m_ProjectFilePath);
		}
		/// <summary>
		/// Overwrites m_ProjectFilePath with the current document, indented and encoded with
		/// Encoding.Default. A document must already be loaded.
		/// </summary>
		public void SaveDoc()
		{
			System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(m_ProjectFilePath,
				System.Text.Encoding.Default);
			xmlWriter.Formatting = System.Xml.Formatting.Indented;
			m_Doc.Save(xmlWriter);
			xmlWriter.Close();
		}
		/// <summary>
		/// Writes to another path but keeps m_ProjectFilePath, so later SaveDoc() calls still go to
		/// the original file.
		/// </summary>
		public void SaveDoc(string projectFilePath)
		{
			System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(projectFilePath,
				System.Text.Encoding.Default);
			xmlWriter.Formatting = System.Xml.Formatting.Indented;
			m_Doc.Save(xmlWriter);
			xmlWriter.Close();
		}

		public void SetRootNamespace(string rootNamespace)
		{
			SetProperty("RootNamespace",rootNamespace);
		}

		public void SetPostBuildEvent(string postBuildEvent)
		{
			SetProperty("PostBuildEvent",postBuildEvent);
		}

		public void SetPreBuildEvent(string preBuildEvent)
		{
			SetProperty("PreBuildEvent",preBuildEvent);
		}

		public void SetAssemblyName(string assemblyName)
		{
			SetProperty("AssemblyName",assemblyName);
		}

		/// <summary>
		/// Makes sure that AssemblyOriginatorKeyFile and SignAssembly both exist, appending any
		/// missing one to the first PropertyGroup, and then sets both through SetProperty, which
		/// updates the first match anywhere. For example, key.snk on a project that has neither
		/// element adds AssemblyOriginatorKeyFile key.snk and SignAssembly true.
		/// </summary>
		public void SetAssemblyKeyFile(string keyFile)
		{
			System.Xml.XmlNode node =	m_Doc.SelectSingleNode(
				"/msbuild:Project/msbuild:PropertyGroup/msbuild:AssemblyOriginatorKeyFile",NamespaceManager);
			if(node ==null)
			{
				node = m_Doc.SelectSingleNode(
					"/msbuild:Project/msbuild:PropertyGroup",NamespaceManager);
				System.Xml.XmlNode nodekeyFile=
					m_Doc.CreateElement("AssemblyOriginatorKeyFile",MSBUILD_NAMESPACE);
				nodekeyFile.InnerText=keyFile;
				node.AppendChild(nodekeyFile);

			}
			SetProperty("AssemblyOriginatorKeyFile",keyFile);
			node = m_Doc.SelectSingleNode("/msbuild:Project/msbuild:PropertyGroup/msbuild:SignAssembly",NamespaceManager);
			if(node==null)
			{
				node = m_Doc.SelectSingleNode(
					"/msbuild:Project/msbuild:PropertyGroup",NamespaceManager);
				System.Xml.XmlNode nodekeyFile=
					m_Doc.CreateElement("SignAssembly",MSBUILD_NAMESPACE);
				nodekeyFile.InnerText="true";
				node.AppendChild(nodekeyFile);

			}
			SetProperty("SignAssembly","true");			
			
		}

		public void RemoveSourceControl()
		{
			RemoveNode("/msbuild:Project/msbuild:PropertyGroup/msbuild:SccProjectName");
			RemoveNode("/msbuild:Project/msbuild:PropertyGroup/msbuild:SccLocalPath");
			RemoveNode("/msbuild:Project/msbuild:PropertyGroup/msbuild:SccAuxPath");
			RemoveNode("/msbuild:Project/msbuild:PropertyGroup/msbuild:SccProvider");
			
		}

		/// <summary>
		/// A node that is not found, or that has no parent, is left alone, so a repeated call
		/// changes nothing.
		/// </summary>
		private void RemoveNode(string nodePath)
		{
			System.Xml.XmlNode node =	m_Doc.SelectSingleNode(nodePath,NamespaceManager);
			if(node !=null)
			{
				if(node.ParentNode!=null)
				{
					node.ParentNode.RemoveChild(node);
				}
			}
		}

		/// <summary>
		/// The getter parses the ProjectGuid text, which Guid accepts with or without braces; when
		/// the element is missing it returns a new random Guid on each read and does not store it.
		/// The setter writes the braced form into an existing element only.
		/// </summary>
		public System.Guid ProjectGuid
		{
			
			get
			{
				System.Xml.XmlNode node =	m_Doc.SelectSingleNode(
					"/msbuild:Project/msbuild:PropertyGroup/msbuild:ProjectGuid",NamespaceManager);
				if(node!=null)
				{
					return new Guid(node.InnerText);
				}
				return Guid.NewGuid();
			}
			set
			{
				System.Xml.XmlNode node =	m_Doc.SelectSingleNode(
					"/msbuild:Project/msbuild:PropertyGroup/msbuild:ProjectGuid",NamespaceManager);
				if(node!=null)
				{
					node.InnerText="{"+value.ToString()+"}";
				}
			}

		}
		

		/// <summary>
		/// Updates the first element with this name under any PropertyGroup. When there is none,
		/// nothing is added. name goes into the XPath as it is, so it must be a plain element name.
		/// </summary>
		public void SetProperty( string name,string value)
		{
			System.Xml.XmlNode node =	m_Doc.SelectSingleNode(
				"/msbuild:Project/msbuild:PropertyGroup/msbuild:"+name,NamespaceManager);
			if(node !=null)
			{
				node.InnerText=value;
			}
		}

		/// <summary>
		/// An existing file path becomes its own HintPath; for example, C:\lib\Foo.dll adds
		/// reference Foo with HintPath C:\lib\Foo.dll. Any other text is added without a HintPath.
		/// </summary>
		public void AddReference(string reference)
		{
			if (File.Exists(reference))
				AddReference(reference, reference);
			else
				AddReference(reference, null);

		}
		/// <summary>
		/// Reduces reference to a name. An existing file gives its file name without extension,
		/// text ending in .dll loses that suffix (Bar.dll becomes Bar), and anything else, such as
		/// System.Xml, is kept as it is. The node is added only when GetReferenceNode finds none,
		/// so a repeated call adds it once.
		/// </summary>
		public void AddReference(string reference,string hintPath)
		{
			//Reference can be assembly name or file path
			string assemblyName = reference;
			if(File.Exists(assemblyName))
			{
				assemblyName = Path.GetFileNameWithoutExtension(assemblyName);
			}
			else if(assemblyName.EndsWith(".dll"))
			{
				int index= assemblyName.LastIndexOf(".");
				if(index!=-1)
				{
					assemblyName=assemblyName.Substring(0,index);
				}
			}
			System.Xml.XmlNode projectReference = GetReferenceNode(assemblyName);
			if(projectReference == null)
			{
				AddReferenceNode(assemblyName,assemblyName,hintPath);
			}
		}
		/// <summary>
		/// Reduces an existing file path to its bare name, then removes the first matching
		/// Reference or ProjectReference from the in-memory document only.
		/// </summary>
		public void RemoveReference(string reference)
		{
			string assemblyName = reference;
			if(File.Exists(assemblyName))
			{
				assemblyName = Path.GetFileNameWithoutExtension(assemblyName);
			}
			System.Xml.XmlNode projectReference = GetReferenceNode(assemblyName);
			if(projectReference != null)
			{
				System.Xml.XmlNode parentRef = projectReference.ParentNode;
				parentRef.RemoveChild(projectReference);
			}
			
		}

		/// <summary>
		/// The lookup key is the project file name without extension; for example,
		/// C:\Src\Lib\Lib.csproj gives Lib. The Name element gets that short name only when the
		/// file exists, and the full path otherwise.
		/// </summary>
		public void AddProjectReference(IProject referenceProject)
		{
			string path = referenceProject.ProjectFilePath;
			string assemblyName = path;
			if(File.Exists(path))
			{
				assemblyName = Path.GetFileNameWithoutExtension(assemblyName);
			}
			System.Xml.XmlNode projectReference = GetReferenceNode(Path.GetFileNameWithoutExtension(path));
			if(projectReference == null)
			{
				AddProjectReferenceNode(referenceProject.ProjectFilePath,assemblyName);
			}
		}
		/// <summary>
		/// Each call wraps the new ProjectReference in its own ItemGroup, appended at the end of
		/// Project.
		/// </summary>
		private void AddProjectReferenceNode(string projectPath,string referenceName)
		{
			System.Xml.XmlNode nodeReference=
				m_Doc.CreateElement("ProjectReference",MSBUILD_NAMESPACE);
			System.Xml.XmlAttribute includeReference=
				m_Doc.CreateAttribute("Include");
			includeReference.Value=projectPath;
			nodeReference.Attributes.Append(includeReference);

			System.Xml.XmlNode nodeName = m_Doc.CreateElement("Name",MSBUILD_NAMESPACE);
			nodeName.InnerText = referenceName;
			nodeReference.AppendChild(nodeName);
			System.Xml.XmlNode nodeProject = 
				m_Doc.SelectSingleNode("/msbuild:Project",NamespaceManager);
			System.Xml.XmlNode nodeItemGroup = 
				m_Doc.CreateElement("ItemGroup",MSBUILD_NAMESPACE);
			nodeItemGroup.AppendChild(nodeReference);
			nodeProject.AppendChild(nodeItemGroup);
		}
		/// <summary>
		/// Tries four matches in order and returns the first hit: a Reference whose Include equals
		/// the name, then one whose Include starts with the name plus a comma (such as System.Xml,
		/// Version=...), then a ProjectReference whose Include contains name.csproj, then
		/// name.vbproj. The contains test also matches longer names, so Lib finds MyLib.csproj.
		/// </summary>
		private System.Xml.XmlNode GetReferenceNode(string referenceName)
		{
			System.Xml.XmlNode node =	m_Doc.SelectSingleNode("/msbuild:Project/msbuild:ItemGroup/msbuild:Reference[@Include='"+referenceName+"']",NamespaceManager);
			if(node == null)
			{
				node =	  m_Doc.SelectSingleNode("/msbuild:Project/msbuild:ItemGroup/msbuild:Reference[starts-with(@Include, '"+referenceName+",')]",NamespaceManager);
			}
			//Project reference
			if(node == null)
			{
				node =	m_Doc.SelectSingleNode("/msbuild:Project/msbuild:ItemGroup/msbuild:ProjectReference[contains(@Include,'"+referenceName+".csproj')]",NamespaceManager);
			}
			
			//Vb project reference
			if(node == null)
			{
				node =	m_Doc.SelectSingleNode("/msbuild:Project/msbuild:ItemGroup/msbuild:ProjectReference[contains(@Include,'"+referenceName+".vbproj')]",NamespaceManager);
			}
			return node;
			
		}
		/// <summary>
		/// Include and Name are both set to referenceName, and a HintPath is added only when one is
		/// given. The node joins the ItemGroup that holds the first existing Reference, or a new
		/// ItemGroup at the end of Project, and then the document is saved to disk.
		/// </summary>
		private void AddReferenceNode(string referenceName,string assemblyName,string hintPath)
		{
			System.Xml.XmlNode nodeReference=
				m_Doc.CreateElement("Reference",MSBUILD_NAMESPACE);
			System.Xml.XmlAttribute includeReference=
				m_Doc.CreateAttribute("Include");
			includeReference.Value=referenceName;
			nodeReference.Attributes.Append(includeReference);

			System.Xml.XmlNode nodeName = m_Doc.CreateElement("Name",MSBUILD_NAMESPACE);
			nodeName.InnerText = referenceName;
			nodeReference.AppendChild(nodeName);
			if (hintPath != null)
			{
				System.Xml.XmlNode nodeHintPath = m_Doc.CreateElement("HintPath",MSBUILD_NAMESPACE);
				nodeHintPath.InnerText = hintPath;

				nodeReference.AppendChild(nodeHintPath);
			}
			
			System.Xml.XmlNode nodeProject = 
				m_Doc.SelectSingleNode("/msbuild:Project/msbuild:ItemGroup/msbuild:Reference",NamespaceManager);
			if(nodeProject!=null)
				nodeProject.ParentNode.AppendChild(nodeReference);
			else
			{
				nodeProject = m_Doc.SelectSingleNode("/msbuild:Project",NamespaceManager);
				System.Xml.XmlNode nodeItemGroup = 
					m_Doc.CreateElement("ItemGroup",MSBUILD_NAMESPACE);
				nodeItemGroup.AppendChild(nodeReference);
				nodeProject.AppendChild(nodeItemGroup);
			}
			SaveDoc();
			
		}
		public void SetStartupObject(string objectName)
		{
			SetProperty("StartupObject",objectName);
		}
		
		public void SetStartPage(string startPage)
		{
		}
		

		#endregion
		#region IProject Members


		/// <summary>
		/// Builds a new FileProject from the current paths on each read, so it does not follow
		/// later changes to this manager.
		/// </summary>
		public IProject IProject
		{
			
			get
			{
				return new FileProject(m_ProjectFilePath,m_ProjectOutputFilePath);
			}
		}
		public void AddFromFileToProject(string pathFileNameExtension,string OutputFolder)
		{
			AddFromFileToProject(pathFileNameExtension,OutputFolder,"","");
		}
		/// <summary>
		/// Copies the file first, then adds an item whose Include is OutputFolder plus the file
		/// name. For example, Forms and C:\tmp\Main.cs give Forms\Main.cs, and an empty folder
		/// gives just Main.cs. If an item with that exact Include already exists, only the copy
		/// happens.
		/// </summary>
		public void AddFromFileToProject(string pathFileNameExtension,string OutputFolder,string BuildAction,string DependentUpon)
		{
			CopyNewFile(pathFileNameExtension,OutputFolder);

			string fileName = Path.Combine(OutputFolder,Path.GetFileName(pathFileNameExtension));
			System.Xml.XmlNode nodeFile = GetFileNode(fileName);
			if(nodeFile == null)
			{
				AddFileNode(fileName,BuildAction,DependentUpon); //Build action
			}
		}


		/// <summary>
		/// Runs the four-argument add, then adds children to the item found by Include, whether it
		/// is new or was already there. copyToOutput 1 adds CopyToOutputDirectory Always and 2 adds
		/// PreserveNewest, and any non-empty value also adds a Generator holding customTool. The
		/// children are appended without any check, so calling again for the same file adds them
		/// again.
		/// </summary>
		public void AddFromFileToProject(string pathFileNameExtension,string OutputFolder,string BuildAction,string DependentUpon, string copyToOutput,string customTool)
		{
			
			AddFromFileToProject(pathFileNameExtension,OutputFolder,BuildAction,DependentUpon);

			string fileName = Path.Combine(OutputFolder,Path.GetFileName(pathFileNameExtension));
			System.Xml.XmlNode nodeFile = GetFileNode(fileName);
			if(nodeFile != null)
			{

				if(copyToOutput=="1")
				{
					// <CopyToOutputDirectory>Always</CopyToOutputDirectory>
					System.Xml.XmlNode nodeCopyToOutput=
						m_Doc.CreateElement("CopyToOutputDirectory",MSBUILD_NAMESPACE);
					nodeCopyToOutput.InnerText="Always";
					nodeFile.AppendChild(nodeCopyToOutput);
				}
				if(copyToOutput=="2")
				{
					// <CopyToOutputDirectory>PreserveNewest</CopyToOutputDirectory>
					System.Xml.XmlNode nodeCopyToOutput=
						m_Doc.CreateElement("CopyToOutputDirectory",MSBUILD_NAMESPACE);
					nodeCopyToOutput.InnerText="PreserveNewest";
					nodeFile.AppendChild(nodeCopyToOutput);
				}
				if(copyToOutput!="")
				{
					//  <Generator>settings</Generator>
					System.Xml.XmlNode nodeGenerator=
						m_Doc.CreateElement("Generator",MSBUILD_NAMESPACE);
					nodeGenerator.InnerText= customTool;
					nodeFile.AppendChild(nodeGenerator);
				}
			}
		}

		public void AddFromFileToProjectAndRemoveOld(string pathFileNameExtension,string OutputFolder,
			string fileName,string copyToOutput,string customTool,string buildAction)
		{
			AddFromFileToProjectAndRemoveOld(pathFileNameExtension,OutputFolder,fileName);
		}

		/// <summary>
		/// The element name is the build action, and it is Compile when BuildAction is empty;
		/// EmbeddedResource also gets SubType Designer. The item joins the ItemGroup holding the
		/// first element of the same kind, or a new ItemGroup at the end of Project, so items of
		/// one kind stay together.
		/// </summary>
		private void AddFileNode(string fileName,string BuildAction,string DependentUpon)
		{
			string buildAction = "Compile";
			string attributeName = "Include";
			System.Xml.XmlAttribute includeAttribute=
				m_Doc.CreateAttribute(attributeName);
			includeAttribute.Value=fileName;
			if(BuildAction!="")
				buildAction = BuildAction;
			System.Xml.XmlNode nodeFile=
				m_Doc.CreateElement(buildAction,MSBUILD_NAMESPACE);
			nodeFile.Attributes.Append(includeAttribute);
			if(BuildAction =="EmbeddedResource")
			{
				System.Xml.XmlNode subType = m_Doc.CreateElement("SubType", MSBUILD_NAMESPACE);
				subType.InnerText="Designer";
				nodeFile.AppendChild(subType);
			}
			if(DependentUpon != "")
			{
				System.Xml.XmlNode nodeDependent=
					m_Doc.CreateElement("DependentUpon",MSBUILD_NAMESPACE);
				nodeDependent.InnerText=DependentUpon;
				nodeFile.AppendChild(nodeDependent);
			}
			System.Xml.XmlNode nodeItem =
				m_Doc.SelectSingleNode("/msbuild:Project/msbuild:ItemGroup/msbuild:"+buildAction,NamespaceManager);
			if(nodeItem !=null)
			{
				nodeItem.ParentNode.AppendChild(nodeFile);
			}
			else
			{
				nodeItem =
					m_Doc.SelectSingleNode("/msbuild:Project",NamespaceManager);

				System.Xml.XmlNode nodeItemGroup= m_Doc.CreateElement("ItemGroup",MSBUILD_NAMESPACE);
				nodeItemGroup.AppendChild(nodeFile);
				nodeItem.AppendChild(nodeItemGroup);
			}
		}

		/// <summary>
		/// With a non-empty OutputFolder, the file goes into that subfolder of the project folder,
		/// which is created if needed. The copy is skipped when the source's full path already
		/// equals the target, and copy errors are ignored. With an empty folder, the file goes into
		/// the project folder, the paths are compared as given, and copy errors propagate. An
		/// existing target is always overwritten.
		/// </summary>
		private void CopyNewFile(string pathFileNameExtension,string OutputFolder)
		{
			DirectoryInfo directoryOutput = null;
			if(OutputFolder!="")
			{
				string dir = System.IO.Path.Combine(m_ProjectPath,OutputFolder);
				if(Directory.Exists(dir))
				{
					directoryOutput = new DirectoryInfo(dir);
				}
				else
				{
					directoryOutput  = System.IO.Directory.CreateDirectory(dir);
				}
				
			}
			if(directoryOutput!=null)
			{
				if(System.IO.Path.GetFullPath(pathFileNameExtension).CompareTo(
					System.IO.Path.Combine(directoryOutput.FullName,System.IO.Path.GetFileName(pathFileNameExtension)))!=0)
				{
					try
					{
						System.IO.File.Copy(pathFileNameExtension,System.IO.Path.Combine(directoryOutput.FullName,System.IO.Path.GetFileName(pathFileNameExtension)),true);
					}
					catch{}
				}
			}
			else
			{
				//Same directory
				string fileName = System.IO.Path.Combine(m_ProjectPath,System.IO.Path.GetFileName(pathFileNameExtension));
				if(string.Compare(pathFileNameExtension ,fileName)!=0)
				{
					System.IO.File.Copy(pathFileNameExtension,fileName,true);
				}
			}
		}

		/// <summary>
		/// Removes the matching item from the in-memory document only; the file on disk stays.
		/// </summary>
		public void DeleteItem(string fileName)
		{
			System.Xml.XmlNode nodeFile = GetFileNode(fileName);
			if(nodeFile != null)
			{
				if(nodeFile.ParentNode!=null)
				{
					System.Xml.XmlNode nodeParent = nodeFile.ParentNode;
					nodeParent.RemoveChild(nodeFile);
				}
			}
		}
		/// <summary>
		/// When no item has fileName as its Include, the file is copied and added as a Compile
		/// item. Otherwise only the file is copied over the old one, and the item is left
		/// unchanged.
		/// </summary>
		public void AddFromFileToProjectAndRemoveOld(string pathFileNameExtension,string OutputFolder,string fileName)
		{
			System.Xml.XmlNode nodeFile = GetFileNode(fileName);
			if(nodeFile == null)
			{
				AddFromFileToProject(pathFileNameExtension,OutputFolder);
			}
			else
			{
				CopyNewFile(pathFileNameExtension,OutputFolder);
			}
		}

		/// <summary>
		/// Matches an element of any kind in any ItemGroup by exact Include text, so Forms/Main.cs
		/// or a different letter case counts as a different item. fileName sits inside a quoted
		/// XPath literal, so it must not contain a single quote.
		/// </summary>
		private System.Xml.XmlNode GetFileNode(string fileName)
		{
			return m_Doc.SelectSingleNode(
				"/msbuild:Project/msbuild:ItemGroup/*[@Include='"+fileName+"']",NamespaceManager);
			
		}

		public bool ExistsItemByName(string filePathExtension)
		{
			System.Xml.XmlNode nodeFile = GetFileNode(filePathExtension);
			if(nodeFile == null)
				return false;
			else
				return true; 
			
		}

		#endregion

		#region IProjectManager Members


		/// <summary>
		/// The project must be a FileProject, because it is cast directly. Returns the parent of
		/// the project folder plus bin; for example, C:\Src\Foo\Foo.csproj gives C:\Src\bin\.
		/// </summary>
		public string GetVallevanBinPath(IProject project)
		{
			string projectFilePath = ((FileProject)project).ProjectFilePath;
			DirectoryInfo directoryProject =
				new System.IO.DirectoryInfo(Path.GetDirectoryName(projectFilePath));
			if(directoryProject.Parent != null)
			{
				DirectoryInfo directorySolution = directoryProject.Parent;
				return directorySolution.FullName+"\\bin\\";
			}
			else
			{
				return directoryProject.FullName+"..\\bin\\";
			}
			
		}
		/// <summary>
		/// Uses the same folder logic without bin, so C:\Src\Foo\Foo.csproj gives C:\Src\.
		/// </summary>
		public static string GetDefaultProjectPath(string ProjectFilePath)
		{
			DirectoryInfo directoryProject =
				new System.IO.DirectoryInfo(Path.GetDirectoryName(ProjectFilePath));
			if(directoryProject.Parent != null)
			{
				DirectoryInfo directorySolution = directoryProject.Parent;
				return directorySolution.FullName+"\\";
			}
			else
			{
				return directoryProject.FullName+"..\\";
			}
			
		}
		#endregion

		#region IProjectManager Members

		public void BuildProject(IProject project)
		{
		}

		public void AddProjectToToolBox(IProject project)
		{
		}

		public string GetProjectPath(IProject project)
		{
			return System.IO.Path.GetDirectoryName(project.ProjectFilePath)+"\\";
		}

		#endregion

		#region IProjectManager Members


		public string GetProjectFullName(IProject project)
		{
			return project.ProjectFilePath;
		}

		#endregion

		#region IProjectManager Members


		public void AddFilesToProject(string FromDirectory, string ToFolder)
		{
		}

		#endregion
	}
}
