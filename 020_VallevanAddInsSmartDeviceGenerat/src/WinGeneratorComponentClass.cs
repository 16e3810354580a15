/*
 * Generates Compact Framework UI component sources (data grids, list views, combo boxes) for the
 * selected business objects into a component library, optionally paired with a design-time
 * project. ExecuteBatch works out the namespace and calls ExecuteBatchWithOutBuild, which finds or
 * creates the projects, runs WinGenerator to render the templates, and then wires up the
 * references. PostExecuteBatch builds the projects afterwards and, when the designer is on, copies
 * the outputs into the Compact Framework folders and registers them in the toolbox. The fields
 * carry state between these calls: the projects, the designer and dataset flags, the framework
 * path, the project folder and the template cache. PostExecuteBatch therefore depends on an
 * earlier ExecuteBatch call on the same instance.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Reflection;
using System.CodeDom;

using VSLangProj;
using EnvDTE;

using Jalnora.Template.Helper;
using Jalnora.Helper;
using Jalnora.TemplateEngine;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.Metadata;

using Label=System.Windows.Forms.Label;
using TextBox=System.Windows.Forms.TextBox;
using Language=Jalnora.Template.Helper.Language;

namespace Vallevan.AddIns.SmartDeviceGeneratorComponent
{
	public class WinGeneratorComponentClass : IAddInsInterface
	{
		#region Variables Declarations
        
		/// <summary>
		/// Component library that receives the generated code; PostExecuteBatch only builds it when
		/// it is not null.
		/// </summary>
		private Project newProject=null;
        /// <summary>
        /// Companion design-time project named after the selected project plus "Design"; it is only
        /// filled when useDesigner is true.
        /// </summary>
        private Project newProjectDesign=null;
        /// <summary>
        /// Set when the target project was not yet in the solution at the start of generation.
        /// </summary>
        private bool firstTime = false;
        /// <summary>
        /// When true, every generated file is also linked into the design project, and
        /// PostExecuteBatch copies the outputs and updates the toolbox.
        /// </summary>
        private bool useDesigner=false;
        /// <summary>
        /// Handed to every template as its UseDataSet property.
        /// </summary>
        private bool useDataSet=false;
        /// <summary>
        /// Root prefix for template paths; GetCompiler joins it to relative paths by plain
        /// concatenation, so it needs its own trailing separator.
        /// </summary>
        private string m_templatesPath;
		/// <summary>
		/// Main project folder with a trailing backslash; AddFileFromExisting links generated files
		/// from here into the design project.
		/// </summary>
		private string projectPath="";
        /// <summary>
        /// Folder of the resolved System.Windows.Forms reference, used as the Compact Framework
        /// root; its Designer subfolder holds the design-time assemblies.
        /// </summary>
        private string vsCompactFrameworkPath="";
		
		/// <summary>
		/// Template instances keyed by template path, so each template is instantiated once and
		/// reused for every object.
		/// </summary>
		private Hashtable templates = new Hashtable();
		#endregion
        #region IwebFormsAddIn Implementation

        /// <summary>
        /// Passes the current useDesigner and useDataSet field values on, with a null templates
        /// path so that the default add-in data directory is used. The design project and framework
        /// path come back through ref straight into the fields.
        /// </summary>
        public void ExecuteBatch(
            EnvDTE._DTE dte,
            EnvDTE.Project selectedProject,
            BusinessFramework businessFramework,
            Vallevan.AddIns.Helper.AddInsInfo addInsInfo, 
            EnvDTE.Project sourceProjectDataSet,
            EnvDTE.Project vallevanProject)
        {
            // For Visual Basic the designer flag is cleared before it is handed on, so no design
            // project is created or built for VB output.
            if (addInsInfo.SelectedLanguage.Id == LanguageId.VisualBasic)
            {
                useDesigner = false;
            }

            string projectNamespace = DTEHelper.GetComponentsDefaultNamespace(addInsInfo.SelectedProjectName);
                
            newProject = ExecuteBatchWithOutBuild(dte, selectedProject, businessFramework, addInsInfo, sourceProjectDataSet, useDesigner, useDataSet, projectNamespace, ref newProjectDesign, ref vsCompactFrameworkPath, null);
        }
        

        /// <summary>
        /// Does nothing unless ExecuteBatch produced a project. Otherwise it builds the main
        /// project and, with the designer on, also builds the design project, deploys both outputs
        /// and adds the design assembly to the toolbox.
        /// </summary>
        public void PostExecuteBatch(
            EnvDTE._DTE dte,
            EnvDTE.Project selectedProject,
            AddInsInfo addInsInfo, 
            EnvDTE.Project sourceProjectDataSet,
            EnvDTE.Project vallevanProject)
        {
            if (newProject!=null)
            {
                DTEHelper.BuildProject(newProject);
                if (useDesigner)
                {
                    DTEHelper.BuildProject(newProjectDesign);

                    // Copy this project to CF designer folder to use in Visual
                    string designDLLPath = DTEHelper.GetProjectOutput(newProjectDesign);
                    // The design DLL goes into the Designer subfolder and overwrites any older
                    // copy; a copy error is ignored and the remaining steps still run.
                    FileInfo fileInfo=new FileInfo(designDLLPath);
                    if (fileInfo.Exists)
                    {
                        try
                        {
                            fileInfo.CopyTo(Path.Combine(vsCompactFrameworkPath,"Designer\\"+ fileInfo.Name),true);
                        }
                        catch
                        {
                        }
                    }
                 
                    // Copy library to Compact Framework
                    designDLLPath ="";
                    // The runtime library path is put together by hand as project folder +
                    // bin\<active configuration>\ + output file name; for example "C:\Work\Comp\",
                    // "Debug" and "Comp.dll" give "C:\Work\Comp\bin\Debug\Comp.dll".
                    designDLLPath= newProject.Properties.Item("FullPath").Value.ToString();
                    designDLLPath =designDLLPath+ "bin\\"+  newProject.ConfigurationManager.ActiveConfiguration.ConfigurationName.ToString()+ "\\";
                    designDLLPath +=newProject.Properties.Item("OutputFileName").Value.ToString();

                    fileInfo=new FileInfo(designDLLPath);
                    if (fileInfo.Exists)
                    {
                        try
                        {
                            // The runtime library goes to the Compact Framework root, not to the
                            // Designer subfolder.
                            fileInfo.CopyTo(Path.Combine(vsCompactFrameworkPath,fileInfo.Name),true);
                        }
                        catch
                        {
                        }
                    }

                    //Add Everything to toolbox
                    designDLLPath = DTEHelper.GetProjectOutput(newProjectDesign);
                    FileInfo designDLL=new FileInfo(designDLLPath);
                    if (designDLL.Exists)
                    {
                        // The toolbox entry points at the copy in the Designer folder rather than
                        // at the build output, and uses the design project's name.
                        DTEHelper.AddProjectToToolBox(dte,newProjectDesign.Name,Path.Combine(vsCompactFrameworkPath,"Designer\\"+designDLL.Name));
                    }
                }
            }
           
        }


        /// <summary>
        /// Does everything except building: it sets the shared fields, finds or creates the
        /// projects, generates the sources, adds the references and returns the main project. The
        /// design project and framework path are returned through ref.
        /// </summary>
        public Project ExecuteBatchWithOutBuild(
            EnvDTE._DTE dte,
            EnvDTE.Project selectedProject,
            BusinessFramework businessFramework,
            AddInsInfo addInsInfo,
            EnvDTE.Project sourceProjectDataSet,
            bool useDesignerParameter,
            bool useDataSetParameter,
            string projectNamespace,
            ref EnvDTE.Project projectDesign,
            ref string vsCFPath,
            string templatesPath)
        {

            // A null path selects the add-in data directory as the template root.
            if (templatesPath!=null)
            {
                m_templatesPath= templatesPath;
            }
            else
            {
                m_templatesPath = new FileUtil().AddInsDataDirectory;
            }

            // The parameters overwrite the fields, so AddFileFromExisting, the template properties
            // and PostExecuteBatch all see these values.
            useDesigner=useDesignerParameter;
            useDataSet= useDataSetParameter;
			// Looked up before the get-or-create call so that a project missing from the solution
			// can be told apart from an existing one.
			newProject = DTEHelper.GetProjectByName(dte, addInsInfo.SelectedProjectName);

			if ( newProject == null )
			{
				firstTime = true;
			}

            Language language = addInsInfo.SelectedLanguage;
            if (useDesigner)
            {
                // With the designer on, both projects use the first entry of the available
                // languages list instead of the user's choice. That language also goes to
                // WinGenerator and picks the template folder.
                language = Language.GetAvailableLanguages()[0];
                newProject = DTEHelper.GetOrCreateProjectByName(dte,addInsInfo.SelectedProjectName, language  ,ProjectType.ComponentLibrary, addInsInfo.SelectedPath,false);
            }
            else
            {
                newProject = DTEHelper.GetOrCreateProjectByName(dte,addInsInfo.SelectedProjectName, addInsInfo.SelectedLanguage  ,ProjectType.ComponentLibrary, addInsInfo.SelectedPath,false);
            }
            

            if (useDesigner)
            {
                // If the design project is not in the solution but
                // <SelectedPath>\<Name>Design\<Name>Design.csproj exists on disk, it is added back
                // before the get-or-create call. The projectPath declared inside this block is a
                // local that hides the field only here.
                newProjectDesign = DTEHelper.GetProjectByName(dte, addInsInfo.SelectedProjectName+"Design");
                if (newProjectDesign==null)
                {
                    string projectPath = System.IO.Path.Combine(addInsInfo.SelectedPath, System.IO.Path.Combine(addInsInfo.SelectedProjectName+"Design",addInsInfo.SelectedProjectName+"Design.csproj"));
                    FileInfo projectFileInfo=new FileInfo(projectPath);
                    if (projectFileInfo.Exists)
                    {
                        dte.DTE.Solution.AddFromFile(projectFileInfo.FullName,false);
                    }
                }
                // The design project is requested as a Windows application type, in the same
                // language as the main project.
                newProjectDesign = DTEHelper.GetOrCreateProjectByName(dte,addInsInfo.SelectedProjectName+"Design", language  ,ProjectType.WindowsApplication, addInsInfo.SelectedPath,false);

                // Its warning level is set to 0 on the active configuration when that property
                // exists.
                EnvDTE.Property warningLevel=newProjectDesign.ConfigurationManager.ActiveConfiguration.Properties.Item("WarningLevel");
                if (warningLevel!= null) warningLevel.Value=0;
            }

			// The sources are generated before any references are added.
			WinGenerator(newProject, newProjectDesign, projectNamespace, language, businessFramework, addInsInfo);

			// Folder of the selected business project with a trailing backslash, left empty when
			// no project was selected.
			string projectPathSource = "";
			if (selectedProject != null)
				projectPathSource = System.IO.Path.GetDirectoryName(selectedProject.FullName)+ "\\";

			DirectoryInfo pInfo = new DirectoryInfo(projectPathSource);
			// The runtime library is expected one level above the business project, in bin; for
			// example "C:\Sol\Biz\" gives "C:\Sol\Biz\..\bin\ValleVanLibrarySmartDevices.dll". The
			// SQL Server variant replaces it when the business project references that assembly.
			string bpath = pInfo.FullName+"..\\bin\\ValleVanLibrarySmartDevices.dll";

			VSProject vsp = (VSProject)selectedProject.Object;

			if (vsp!=null)
			{
				// The first reference with the matching name decides, and the loop stops there.
				foreach(Reference r in vsp.References)
				{
					if (r.Name=="VallevanLibrarySmartDevicesSqlServer")
					{
						bpath = pInfo.FullName+"..\\bin\\VallevanLibrarySmartDevicesSqlServer.dll";
						break;
					}
				}
					
			}

			VSProject vsp_generator = (VSProject)newProject.Object;
			if (vsp_generator != null)
			{
				// The main project references the business project, the optional dataset project,
				// Windows Forms, Drawing and the runtime library.
				vsp_generator.References.AddProject(selectedProject);
				if (sourceProjectDataSet!=null)
				{
					vsp_generator.References.AddProject(sourceProjectDataSet);
				}

                Reference refSys = vsp_generator.References.Add("System.Windows.Forms");
                vsp_generator.References.Add("System.Drawing");
                // The folder of the resolved Windows Forms reference becomes the Compact Framework
                // root used for the Designer paths and for PostExecuteBatch's copies.
                vsCompactFrameworkPath=System.IO.Path.GetDirectoryName(refSys.Path);
                Reference r = DTEHelper.AddReference(vsp_generator,bpath);

                if (useDesigner)
                {
                    // add Reference To CF Framework Design Stuff
                    vsp_generator= (VSProject)newProjectDesign.Object;

                    // remove desktop references
                    ArrayList desktopReferences = new ArrayList();
                    // The references are copied into a list first, because removing them while
                    // enumerating the References collection would change it during iteration.
                    foreach(Reference designReference in vsp_generator.References)
                    {
                        desktopReferences.Add(designReference);
                    }
                    foreach(Reference designReference in desktopReferences)
                    {
                        designReference.Remove();
                    }
                    vsp_generator.References.AddProject(selectedProject);
                    if (sourceProjectDataSet!=null)
                    {
                        vsp_generator.References.AddProject(sourceProjectDataSet);
                    }


                    // Design-time Compact Framework assemblies come from the Designer subfolder,
                    // followed by the standard desktop assemblies.
                    vsp_generator.References.Add(Path.Combine(vsCompactFrameworkPath,"Designer\\System.CF.Design.dll"));
                    vsp_generator.References.Add(Path.Combine(vsCompactFrameworkPath,"Designer\\System.CF.Drawing.DLL"));
                    vsp_generator.References.Add(Path.Combine(vsCompactFrameworkPath,"Designer\\System.CF.Windows.Forms.dll"));
                    vsp_generator.References.Add(Path.Combine(vsCompactFrameworkPath,"Designer\\System.CF.Windows.Forms.DataGrid.DLL"));
                    vsp_generator.References.Add("System");
                    vsp_generator.References.Add("System.Windows.Forms");
                    vsp_generator.References.Add("System.Data");
                    vsp_generator.References.Add("System.XML");

                    // The runtime library is referenced for compilation only; with CopyLocal false
                    // it is not copied into the design output.
                    r = vsp_generator.References.Add(bpath);
                    r.CopyLocal=false;
                }
			}
            // Visual Basic prefixes the project's root namespace to declared namespaces, so
            // clearing it leaves the namespace given to the templates unchanged.
            if (language.Id==LanguageId.VisualBasic)
            {
                // Delete namespace
                EnvDTE.Property rootNamespace= newProject.Properties.Item("RootNamespace");
                if (rootNamespace!=null)
                {
                    rootNamespace.Value ="";
                }
            }
            // Hands the design project and framework path back to callers such as ExecuteBatch.
            projectDesign= newProjectDesign;
            vsCFPath= vsCompactFrameworkPath;
            return newProject;

		}
       

		/// <summary>
		/// Renders every template for the selected objects into the given project, with one
		/// progress step per object. The seven per-object templates are compiled up front, and any
		/// failure hides the progress bar and returns. The three shared base templates are compiled
		/// and rendered one at a time, so a failure among them stops after the earlier base files
		/// have already been added.
		/// </summary>
		public void WinGenerator(EnvDTE.Project project, EnvDTE.Project projectDesign, string sNameSpace, Language language, BusinessFramework businessFramework, AddInsInfo addInsInfo)
		{
			// With a null project, projectPath keeps its previous value.
			if (project != null)
				projectPath = System.IO.Path.GetDirectoryName(project.FullName)+ "\\";

			FrameworkObject[] fwoArray = addInsInfo.GetSelectedObjects(businessFramework);

			int progressBars = fwoArray.Length;
			
			ProgressBarForm pBar = new ProgressBarForm(progressBars, 1 , "Smart Devices Components generator");
				pBar.Show(); 
				pBar.Focus();
				pBar.ProgressBarStatusText = "Compiling Templates...";

			string dir="";
			string language_ext ="";

            // Picks the template folder and file suffix; for example the C# data grid template is
            // templates\Smart Device Cs\Components\TemplateDataGridCs.dkt.
            if (language.Id == LanguageId.VisualBasic)
            {
			    dir = "templates\\Smart Device Vb\\Components\\";
			    language_ext = "Vb";
            }
            else
            {
                dir = "templates\\Smart Device Cs\\Components\\";
                language_ext = "Cs";
            }

			TemplateCompiler compilerDataGrid=GetCompiler(dir+"TemplateDataGrid"+language_ext+".dkt");

			if (compilerDataGrid  == null)
			{
				pBar.Hide(); 
				return;
			}
			TemplateCompiler compilerProviderDataGrid=GetCompiler(dir+"TemplateDataGridProvider"+language_ext+".dkt");
			if (compilerProviderDataGrid  == null)
			{
				pBar.Hide(); 
				return;
			}
			TemplateCompiler compilerListView=GetCompiler(dir+"TemplateListView"+language_ext+".dkt");
			if (compilerListView  == null)
			{
				pBar.Hide(); 
				return;
			}
			TemplateCompiler compilerProviderListView=GetCompiler(dir+"TemplateListViewProvider"+language_ext+".dkt");
			if (compilerProviderListView  == null)
			{
				pBar.Hide(); 
				return;
			}
			TemplateCompiler compilerCombo=GetCompiler(dir+"TemplateComboBox"+language_ext+".dkt");
			if (compilerCombo  == null)
			{
				pBar.Hide(); 
				return;
			}
			TemplateCompiler compilerComboProvider=GetCompiler(dir+"TemplateComboBoxProvider"+language_ext+".dkt");
			if (compilerComboProvider  == null)
			{
				pBar.Hide(); 
				return;
			}

			TemplateCompiler compilerEnumCombo=GetCompiler(dir+"TemplateEnumComboBox"+language_ext+".dkt");
			if (compilerEnumCombo  == null)
			{
				pBar.Hide(); 
				return;
			}


			TemplateCompiler compilerGridBase =GetCompiler(dir+"embeddedCodes\\TemplateDataGridBaseWin"+language_ext+".dkt");
			if (compilerGridBase  == null)
			{
				pBar.Hide(); 
				return;
			}
			// The shared base files are rendered once, with the framework's first object as
			// context rather than a selected object, so the object collection must not be empty.
			GenerateFromTemplate(compilerGridBase, project, businessFramework.ObjectCollection[0], sNameSpace, null, "DataGridBaseWin",FileUtil.TemporaryDirectory,language);
			AddFileFromExisting(projectDesign, "DataGridBaseWin",projectPath,language);

			TemplateCompiler compilerComboBase =GetCompiler(dir+"embeddedCodes\\TemplateComboBoxBaseWin"+language_ext+".dkt");
			if (compilerComboBase  == null)
			{
				pBar.Hide(); 
				return;
			}
			GenerateFromTemplate(compilerComboBase, project, businessFramework.ObjectCollection[0], sNameSpace, null, "ComboBoxBaseWin",FileUtil.TemporaryDirectory,language);
			AddFileFromExisting(projectDesign, "ComboBoxBaseWin",projectPath,language);

			TemplateCompiler compilerHelpBase =GetCompiler(dir+"embeddedCodes\\TemplateComponentsHelper"+language_ext+".dkt");
			if (compilerHelpBase  == null)
			{
				pBar.Hide(); 
				return;
			}
			GenerateFromTemplate(compilerHelpBase, project, businessFramework.ObjectCollection[0], sNameSpace, null, "ComponentsHelper",FileUtil.TemporaryDirectory,language);
			AddFileFromExisting(projectDesign, "ComponentsHelper",projectPath,language);
            

			// Collects enumeration type names across all objects, so each enum combo box is
			// generated only once per run.
			ArrayList enumList = new ArrayList();
			try
			{
				foreach (FrameworkObject o in fwoArray)
				{
					pBar.PerformStep("Generating " + o.ObjectName);
					// A business component gets a data grid and a list view, a combo box when its
					// metadata is low-cardinality, and an enum combo box for each new enumeration
					// type.
					if (o.ObjectTypeString == "BusinessComponent")
					{
						
						GenerateFromTemplate(compilerDataGrid,project,o,sNameSpace,null,o.ObjectName+"DataGrid",FileUtil.TemporaryDirectory,language);
						AddFileFromExisting(projectDesign, o.ObjectName+"DataGrid",projectPath,language);

						GenerateFromTemplate(compilerListView,project,o,sNameSpace,null,o.ObjectName+"ListView",FileUtil.TemporaryDirectory,language );
						AddFileFromExisting(projectDesign,o.ObjectName+"ListView",projectPath,language);


						if (o.Metadata.LowCardinality)
						{
							GenerateFromTemplate(compilerCombo,project,o,sNameSpace, null,o.ObjectName+"ComboBox",FileUtil.TemporaryDirectory,language);
							AddFileFromExisting(projectDesign,o.ObjectName+"ComboBox",projectPath, language);
						}

						GenerateEnum(compilerEnumCombo,enumList, o,project, sNameSpace,language);
					}
					// A data provider gets provider variants of the grid and list view, and a
					// combo box when it is low-cardinality or used in a lookup.
					if (o.ObjectTypeString == "DataProvider")
					{
						
						GenerateFromTemplate(compilerProviderDataGrid, project, o, sNameSpace, null, o.ObjectName+"ProviderDataGrid",FileUtil.TemporaryDirectory,language );
						AddFileFromExisting(projectDesign, o.ObjectName+"ProviderDataGrid",projectPath, language);

						GenerateFromTemplate(compilerProviderListView, project, o, sNameSpace, null, o.ObjectName+"ProviderListView",FileUtil.TemporaryDirectory, language );
						AddFileFromExisting(projectDesign, o.ObjectName+"ProviderListView",projectPath,language);
						
						if (o.Metadata.LowCardinality || o.IsUsedInLookup)
						{
							GenerateFromTemplate(compilerComboProvider,project,o,sNameSpace, null, o.ObjectName+"ComboBox",FileUtil.TemporaryDirectory,language);
							AddFileFromExisting(projectDesign, o.ObjectName+"ComboBox",projectPath, language );
						}
						
					}
				}
			}
			catch (Exception er)
			{
				// The first exception ends generation for the remaining objects; its message is
				// shown and the progress bar is still hidden afterwards.
				MessageBox.Show(er.Message);
				
			}
			pBar.Hide(); 

		}

		/// <summary>
		/// Removes any project item with the same file name so that regeneration replaces it, fills
		/// the template properties and renders to path + file name + extension. It then copies the
		/// result into the project and deletes the temporary file. The path is joined by
		/// concatenation, so it must end with a separator.
		/// </summary>
		private void GenerateFromTemplate(TemplateCompiler compiler,
										EnvDTE.Project project, 
										FrameworkObject o ,
										string nameSpace, 
										AttributeItem att, 
										string fileName, 
										string path ,
                                       Language language)
		{
            string sourceCodeFileName=fileName+language.DotExtension;
            string completePath=path+sourceCodeFileName;
				DTEHelper.DeleteItem(sourceCodeFileName,project);
			Template generatedTemplate= GetTemplateInstance(compiler);

			// The properties table is fresh or cleared by GetTemplateInstance; att stays null
			// except for enum combo boxes.
			PropertyTable properties = generatedTemplate.GetTemplateInfo().PropertiesObject;
			properties["FrameworkObject"]=o;
			properties["Namespace"]=nameSpace;
			properties["NamespaceVallevanFramework"]=o.NameSpaceString;
			properties["BusinessFramework"]=o.BusinessFramework;
			properties["att"]=att;
            properties["UseDataSet"]=useDataSet;
			generatedTemplate.GetTemplateInfo().PropertiesObject = properties;
            // The false argument overwrites any existing temporary file instead of appending to
            // it.
            using (TextWriter tw = new StreamWriter(completePath,false,FileUtil.vallevanOutputEncoding)) 
			{
				generatedTemplate.Render(tw);
				tw.Close();		
			}
            // AddFromFileCopy puts a copy into the project folder, so the temporary file can be
            // deleted. That copy at projectPath is what AddFileFromExisting later links into the
            // design project.
            project.ProjectItems.AddFromFileCopy(completePath);
			FileInfo fileInfo= new FileInfo(completePath);
			fileInfo.Delete();
		}

        /// <summary>
        /// Same steps as the overload above, but also passes the design flag to the template as
        /// CFDesign.
        /// </summary>
        private void GenerateFromTemplate(TemplateCompiler compiler, 
                                        EnvDTE.Project project,
                                        FrameworkObject o ,
                                        string nameSpace, 
                                        AttributeItem att, 
                                        string fileName, 
                                        string path ,
                                        Language language,
                                        bool design)
        {
            string sourceCodeFileName=fileName+language.DotExtension;
            string completePath=path+sourceCodeFileName;
            DTEHelper.DeleteItem(sourceCodeFileName,project);
            Template generatedTemplate= GetTemplateInstance(compiler);

            PropertyTable properties = generatedTemplate.GetTemplateInfo().PropertiesObject;
            properties["FrameworkObject"]=o;
            properties["Namespace"]=nameSpace;
            properties["NamespaceVallevanFramework"]=o.NameSpaceString;
            properties["BusinessFramework"]=o.BusinessFramework;
            properties["att"]=att;
            properties["CFDesign"]=design;
            properties["UseDataSet"]=useDataSet;
            generatedTemplate.GetTemplateInfo().PropertiesObject = properties;
            using (TextWriter tw = new StreamWriter(completePath,false,FileUtil.vallevanOutputEncoding)) 
            {
                generatedTemplate.Render(tw);
                tw.Close();		
            }
            project.ProjectItems.AddFromFileCopy(completePath);
            FileInfo fileInfo= new FileInfo(completePath);
            fileInfo.Delete();
        }

        /// <summary>
        /// Variant that adds the file under a project folder. The old item to remove is named
        /// folder + "." + file, for example "Grids.OrderDataGrid.cs" for folder "Grids".
        /// </summary>
        private void GenerateFromTemplateInFolder(TemplateCompiler compiler, 
            EnvDTE.Project project,
            FrameworkObject o , 
            string nameSpace, 
            AttributeItem att, 
            string fileName, 
            string path , 
            Language language,
            EnvDTE.ProjectItem myFolder)
		{
			
            string sourceCodeFileName=fileName+language.DotExtension;
            string completePath = path+sourceCodeFileName;
            
			DTEHelper.DeleteItem(myFolder.Name+"."+sourceCodeFileName,project);
			Template generatedTemplate= GetTemplateInstance(compiler);
			PropertyTable properties = generatedTemplate.GetTemplateInfo().PropertiesObject;
			properties["FrameworkObject"]=o;
			properties["Namespace"]=nameSpace;
			properties["NamespaceVallevanFramework"]=o.NameSpaceString;
			properties["BusinessFramework"]=o.BusinessFramework;
			properties["att"]=att;
            properties["UseDataSet"]=useDataSet;
			generatedTemplate.GetTemplateInfo().PropertiesObject = properties;
            using (TextWriter tw = new StreamWriter(completePath,false,FileUtil.vallevanOutputEncoding)) 
			{
				generatedTemplate.Render(tw);
				tw.Close();		
			}
			myFolder.ProjectItems.AddFromFileCopy(completePath);
			FileInfo fileInfo= new FileInfo(completePath);
			fileInfo.Delete();
		}


		/// <summary>
		/// On a cache hit the stored instance gets an empty properties table and is returned as is.
		/// Because every caller gets the same object, each one must fill its properties and render
		/// before the next request for that path.
		/// </summary>
		private Template GetTemplateInstance(TemplateCompiler compiler)
		{
			if (templates[compiler.TemplatePath]!=null)
			{
				Template tOut= (Template)templates[compiler.TemplatePath];
				tOut.CreateEmptyPropertiesTableInTemplate();
				return tOut;
			}
			else
			{
				Template tOut=compiler.CreateInstance();
				templates.Add(compiler.TemplatePath,tOut);
				return tOut;
			}
		}

		/// <summary>
		/// Compiles a fresh compiler on every call. On errors it shows the path, then at most the
		/// first ten errors in one message box, and returns null; with 25 errors, errors 0 to 9 are
		/// shown.
		/// </summary>
		public TemplateCompiler GetCompiler(string compilerPath)
		{
			TemplateCompiler compiler= new TemplateCompiler(m_templatesPath+compilerPath);
			compiler.Compile();
			if (compiler.Errors.Count==0)
			{
				return compiler;
			}
			else
			{
				MessageBox.Show("Error compiling Template: "+compilerPath);
				string sErrors = "";
				for (int i=0; i<compiler.Errors.Count && i< 10; i++ )
				{
					sErrors += compiler.Errors[i].ToString() + "\n";
				}
				MessageBox.Show(sErrors);
				return null;
			}
		}
		/// <summary>
		/// Walks every attribute on every metadata level and generates one combo box per distinct
		/// enumeration type, tracked in EnumList by IndexOf. If two objects both use OrderStatus,
		/// only the first produces OrderStatusComboBox. The design-project link uses the
		/// newProjectDesign field rather than a parameter.
		/// </summary>
		public void GenerateEnum(
			TemplateCompiler enumCompiler, 
			ArrayList EnumList, 
			FrameworkObject o , 
			EnvDTE.Project project , 
			string sNameSpace , 
			Language language)
		{
			foreach(Level level in o.Metadata.Levels)
			{
				foreach(AttributeItem a in level.AttributeItems)	
				{
					if (a.IsEnumeration)
					{
						
						if (EnumList.IndexOf(a.EnumerationType)==-1)
						{
							GenerateFromTemplate(
								enumCompiler, 
								project, 
								o, 
								sNameSpace, 
								a, 
								a.EnumerationType+"ComboBox", 
								FileUtil.TemporaryDirectory,
								language
								);
							AddFileFromExisting(newProjectDesign, a.EnumerationType+"ComboBox",projectPath,language);
							EnumList.Add(a.EnumerationType);
						}
						
					}
				}
			}
		}

		/// <summary>
		/// Reads the embedded resource "Vallevan.AddIns.WinGeneratorComponent.embeddedCodes." +
		/// name + extension, for example "...embeddedCodes.Helper.cs", and hands its text to
		/// CodeDomHelper to write into the project.
		/// </summary>
		public void AddResourceFileCode(Project project, string name, Language language)
		{
		
			Assembly assembly= GetType().Assembly;
			string sourceCodeFileName=name+language.DotExtension;
			string[] resources=assembly.GetManifestResourceNames();
			System.IO.StreamReader sr= new System.IO.StreamReader(assembly.GetManifestResourceStream("Vallevan.AddIns.WinGeneratorComponent.embeddedCodes."+name+language.DotExtension));

			CodeDomHelper.GenerateSourceFileFromString(project,FileUtil.TemporaryDirectory,sourceCodeFileName,sr.ReadToEnd());
		}
        /// <summary>
        /// Acts only with the designer on. It replaces the design project's item with a link
        /// (AddFromFile, not a copy) to the file in the main project folder, so both projects
        /// compile the same source file.
        /// </summary>
        private void AddFileFromExisting(Project project, string fileName, string path,Language language)
        {
            if (useDesigner)
            {
                string sourceCodeFileName=fileName+language.DotExtension;

                string completePath=path+sourceCodeFileName;
                DTEHelper.DeleteItem(sourceCodeFileName,project);
                project.ProjectItems.AddFromFile(completePath);
            }
        }

		#endregion
	
		#region IVallevanAddIn Implementation
		public string Description
		{
			get
			{
				return "Smart Device Components generator";
			}
		}
		public string Name
		{
			get
			{
				return "CreateSmartDeviceComponentProject";
			}
		}
		/// <summary>
		/// A new configuration object is created on every read.
		/// </summary>
		public IVallevanAddInConfiguration AddinConfiguration
		{
			get
			{
				return new AddInWinConfiguration();
			}
		}

		public string IconResourceName
		{
			get
			{
                return "Vallevan.AddIns.SmartDeviceGenerator.Component.smart1.ico";
			}
		}
		public string CategoryName
		{
			get
			{
                return "Windows";
			}
		}
        public bool OnlySelectPath
        {
            get
            {
                return false;
            }
        }

        public string HelpUrl
        {
            get
            {
                return "";
            }
        }

        public bool SupportsSmartDevices
        {
            get
            {
                return false;
            }
        }
		
		#endregion
	}
}
