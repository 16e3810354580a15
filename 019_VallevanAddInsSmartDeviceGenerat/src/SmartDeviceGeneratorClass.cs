/*
 * Generates a Smart Devices project in the open Visual Studio solution through the EnvDTE
 * automation model. Execute copies settings from the property bag into mySetting, then runs
 * ExecuteBatch and PostExecuteBatch in that order. ExecuteBatch has a separate component generator
 * create a components project, finds or creates the target project from a rendered project
 * template, and adds its references. It then calls WinGenerator, which renders source and .resx
 * files for each selected framework object. PostExecuteBatch builds the components project before
 * the generated one and depends on the project fields that ExecuteBatch set. Rendered template
 * instances are cached by template path, and their properties are reset before each reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Jalnora.Helper;
using Jalnora.Template.Helper;
using Jalnora.TemplateEngine;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.SmartDeviceGeneratorComponent;
using Vallevan.Metadata;
using EnvDTE;
using VSLangProj;
using _DTE = EnvDTE._DTE;
using Language = Jalnora.Template.Helper.Language;

namespace Vallevan.AddIns.SmartDeviceGenerator
{
    /// <summary>
    /// Serves as the add-in entry point, its settings holder and its advanced-settings action. One
    /// instance carries project state from ExecuteBatch to PostExecuteBatch, so both must run on
    /// the same instance.
    /// </summary>
    public class SmartDeviceGeneratorClass : IAddInsInterface, IAddInsSettings, 
        IAction
    {
        /// <summary>
        /// Options passed to every template render; SettingObject replaces it whole, and Execute
        /// overwrites it one key at a time.
        /// </summary>
        private WinSettings mySetting;
		private Project newProject;
		/// <summary>
		/// Set from the component generator's return value; the design project beside it is filled
		/// through a ref argument of the same call.
		/// </summary>
		private Project newProjectComponents;
		private Project newProjectComponentsDesign;        
		/// <summary>
		/// Static, so every instance shares it; when it is null, GetCompiler and
		/// GetOrCreateProjectSmartTemplate fall back to the add-in data directory.
		/// </summary>
		public static string templatesPath;
		/// <summary>
		/// Filled by the component generator through a ref argument; the designer copies target
		/// this directory and its Designer subfolder.
		/// </summary>
		private string vsCompactFrameworkPath = "";
		/// <summary>
		/// The {0} placeholder takes the name of the file that failed to copy.
		/// </summary>
		private string messageError = "Could not copy {0} to windows CE directory. Please close all forms, restart Visual Studio and try the add-in again.";
		private string messageTitle = "Smart Devices Forms generator";
		/// <summary>
		/// Gates every designer copy and toolbox step; it is false by default, and ExecuteBatch
		/// clears it for Visual Basic without C# components.
		/// </summary>
		private bool useDesigner;

		/// <summary>
		/// Maps a template path to its rendered Template instance; Hashtable returns null for a
		/// missing key, and GetTemplateInstance uses that as its miss test.
		/// </summary>
		private Hashtable templates = new Hashtable();

        public SmartDeviceGeneratorClass()
        {
			mySetting = new WinSettings();
        }

        /// <summary>
        /// Executes the AddIn
        /// </summary>
        /// <param name="projectManager"></param>
        /// <param name="settings"></param>
        public void Execute(IProjectManager projectManager, Settings settings)
        {
			// Each option is applied only when its key is present, so a missing key keeps the
			// value mySetting already holds, for example one set through SettingObject. A present
			// value of the wrong type makes the cast throw.
			PropertyTable settingsPropertyBag = settings.PropertyBag;

			if (settingsPropertyBag["AddPrintingSupport"] != null)
			{
				mySetting.AddPrintingSupport = (bool)settingsPropertyBag["AddPrintingSupport"];
			}
			if (settingsPropertyBag["GenerateForWindowsCE"] != null)
			{
				mySetting.GenerateForWindowsCE = (bool)settingsPropertyBag["GenerateForWindowsCE"];
			}
			if (settingsPropertyBag["ProjectNamespace"] != null)
			{
				mySetting.ProjectNamespace = (string)settingsPropertyBag["ProjectNamespace"];
			}
			if (settingsPropertyBag["UseCSharpComponents"] != null)
			{
				mySetting.UseCSharpComponents = (bool)settingsPropertyBag["UseCSharpComponents"];
			}
			if (settingsPropertyBag["UseDataBindingInForm"] != null)
			{
				mySetting.UseDataBindingInForm = (bool)settingsPropertyBag["UseDataBindingInForm"];
			}
			if (settingsPropertyBag["UseDataSet"] != null)
			{
				mySetting.UseDataSet = (bool)settingsPropertyBag["UseDataSet"];
			}
			if (settingsPropertyBag["UseListView"] != null)
			{
				mySetting.UseListView = (bool)settingsPropertyBag["UseListView"];
			}

			// The data adapters project is dereferenced without a check, so it is required; the
			// data set project is optional and stays null when absent.
			Project projectDataAdapters = ((Project)settings.DataAdaptersProject.GetObject());
			Project projectDataSet = null;
			if (settings.DataSetsProject != null)
			{
				projectDataSet = ((Project)settings.DataSetsProject.GetObject());
			}
			// Must be assigned before ExecuteBatch, because GetCompiler reads this static field to
			// locate templates.
			templatesPath = settings.TemplatesPath;
			// Order matters: PostExecuteBatch only acts when the project fields set by
			// ExecuteBatch are non-null.
			this.ExecuteBatch((_DTE)projectManager.Dte, projectDataAdapters, settings.BusinessFramework, settings.AddInsInfo, projectDataSet, (Project)settings.VallevanProject.GetObject());
			this.PostExecuteBatch((_DTE)projectManager.Dte, projectDataAdapters, settings.AddInsInfo, projectDataSet, (Project)settings.VallevanProject.GetObject());
        }

		public void ExecuteBatch(_DTE dte, Project selectedProject,
					BusinessFramework businessFramework,
					AddInsInfo addInsInfo, Project projectDataSet, Project vallevanProject)
		{
			if ((addInsInfo.SelectedLanguage.Id == LanguageId.VisualBasic) && (mySetting.UseCSharpComponents == false))
			{
				useDesigner = false;
			}

			// The namespace defaults to the selected project name, and a non-empty
			// ProjectNamespace setting overrides it.
			string myNameSpace = addInsInfo.SelectedProjectName;
			if (mySetting.ProjectNamespace != "")
			{
				myNameSpace = mySetting.ProjectNamespace;
			}

			// The components project gets a copy of the selection info with "Components" appended,
			// so "Orders" becomes "OrdersComponents". Its namespace becomes myNameSpace +
			// ".Components", and the same suffixed name is passed to the project template as
			// componentsName.
			AddInsInfo addInsInfoComponents = new AddInsInfo();
			string NetBdComponentPrefix = "Components";
			addInsInfoComponents.SelectedProjectName = addInsInfo.SelectedProjectName + NetBdComponentPrefix;
			addInsInfoComponents.SelectedPath = addInsInfo.SelectedPath;
			addInsInfoComponents.SelectedLanguage = addInsInfo.SelectedLanguage;
			addInsInfoComponents.RunningSet = addInsInfo.RunningSet;

			WinGeneratorComponentClass componentGenerator = new WinGeneratorComponentClass();
			// Returns the components project; through ref arguments it also fills the design
			// project and the compact framework path that the copies below use.
			newProjectComponents = componentGenerator.ExecuteBatchWithOutBuild(dte, selectedProject, businessFramework, addInsInfoComponents, projectDataSet, useDesigner, mySetting.UseDataSet, myNameSpace + "." + NetBdComponentPrefix, ref newProjectComponentsDesign, ref vsCompactFrameworkPath, templatesPath);

			if (useDesigner)
			{
				string n;
				FileInfo file;
				n = "";
				// The output path is built by plain concatenation, so FullPath must end with a
				// separator: a Debug configuration and output Data.dll give FullPath +
				// bin\Debug\Data.dll.
				n = selectedProject.Properties.Item("FullPath").Value.ToString();
				n = n + "bin\\" + selectedProject.ConfigurationManager.ActiveConfiguration.ConfigurationName.ToString() + "\\";
				n = n + selectedProject.Properties.Item("OutputFileName").Value.ToString();
				file = new FileInfo(n);
				if (file.Exists)
				{
					try
					{
						// Overwrite is true, so an earlier copy is replaced; a failed copy, such
						// as one onto a locked file, shows messageError instead of stopping
						// generation.
						file.CopyTo(Path.Combine(vsCompactFrameworkPath, @"Designer\" + file.Name), true);
					}
					catch
					{
						MessageBox.Show(String.Format(messageError, file.Name), messageTitle);
					}
				}

				// The design project is built only when its output file is missing; an existing
				// output is not copied in this step.
				n = DTEHelper.GetProjectOutput(newProjectComponentsDesign);
				file = new FileInfo(n);
				if (!file.Exists)
				{
					DTEHelper.BuildProject(newProjectComponentsDesign);
					n = DTEHelper.GetProjectOutput(newProjectComponentsDesign);
					file = new FileInfo(n);
					if (file.Exists)
					{
						try
						{
							file.CopyTo(Path.Combine(vsCompactFrameworkPath, @"Designer\" + file.Name), true);
						}
						catch
						{
							MessageBox.Show(String.Format(messageError, file.Name), messageTitle);
						}
					}
				}

				// The controls assembly goes to the framework directory root, not the Designer
				// folder, and copy failures here are ignored without a message.
				file = new FileInfo(new FileUtil().AddInsDataDirectory + @"Assemblies\ValleVan.SmartDevices.Controls.dll");
				if (file.Exists)
				{
					try
					{
						file.CopyTo(Path.Combine(vsCompactFrameworkPath, "ValleVan.SmartDevices.Controls.dll"), true);
					}
					catch
					{
					}
				}
			}

			// Reuses a project with this name when one exists; passing startup true also makes it
			// the solution's startup project.
			newProject = this.GetOrCreateProjectSmartTemplate(
				dte,
				addInsInfo.SelectedProjectName,
				addInsInfo.SelectedLanguage,
				ProjectType.SmartDevices,
				addInsInfo.SelectedPath,
				true, selectedProject, projectDataSet, addInsInfo.SelectedProjectName + NetBdComponentPrefix);
			string vallevanPath = "";			
			if (selectedProject != null)
			{
				vallevanPath = Path.GetDirectoryName(selectedProject.FullName) + "\\";
			}
			DirectoryInfo directoryInfo = new DirectoryInfo(vallevanPath);
			// The library is expected in a bin folder one level above the adapters project folder.
			// The default file is swapped for the SQL Server variant when the adapters project
			// already references that library, and the first match ends the search.
			string pathVallevanLibrary = directoryInfo.FullName + @"..\bin\ValleVanLibrarySmartDevices.dll";
			VSProject vsDataAdaptersProject = (VSProject)selectedProject.Object;
			if (vsDataAdaptersProject != null)
			{
				foreach (Reference refer in vsDataAdaptersProject.References)
				{
					if (refer.Name == "VallevanLibrarySmartDevicesSqlServer")
					{
						pathVallevanLibrary = directoryInfo.FullName + @"..\bin\VallevanLibrarySmartDevicesSqlServer.dll";
						break;
					}
				}
			}
			
			// Adds references to the adapters project, the optional data set project, the
			// components project, the forms and drawing assemblies, and the add-in's own
			// assemblies. The printer assembly is added only when printing support is on.
			VSProject vsProjectGenerated = (VSProject)newProject.Object;
			if (vsProjectGenerated != null)
			{
				vsProjectGenerated.References.AddProject(selectedProject);
				if (projectDataSet != null)
				{
					vsProjectGenerated.References.AddProject(projectDataSet);
				}
				vsProjectGenerated.References.AddProject(newProjectComponents);
				vsProjectGenerated.References.Add("System.Windows.Forms");
				vsProjectGenerated.References.Add("System.Drawing");
				Reference references;
				references = vsProjectGenerated.References.Add("Microsoft.WindowsCE.Forms");
				// In designer mode the controls reference points at the framework-directory copy
				// and is copied locally; otherwise it points at the add-in data directory.
				if (useDesigner)
				{					
					references = vsProjectGenerated.References.Add(Path.Combine(vsCompactFrameworkPath, "ValleVan.SmartDevices.Controls.dll"));
					references.CopyLocal = true;					
				}
				else
				{
					references = vsProjectGenerated.References.Add(new FileUtil().AddInsDataDirectory + @"Assemblies\ValleVan.SmartDevices.Controls.dll");
				}
				vsProjectGenerated.References.Add(new FileUtil().AddInsDataDirectory + @"Assemblies\ValleVan.SmartDevices.Resources.dll");
				if (mySetting.AddPrintingSupport)
				{
					vsProjectGenerated.References.Add(new FileUtil().AddInsDataDirectory + @"Assemblies\ValleVan.SmartDevices.PrinterCEAPI.dll");
				}
				// The data library is added last, through DTEHelper rather than References.Add.
				references = DTEHelper.AddReference(vsProjectGenerated, pathVallevanLibrary);
			}

			// Source files are generated only after the project and its references exist.
			this.WinGenerator(newProject, myNameSpace, addInsInfo.SelectedLanguage, businessFramework, addInsInfo);

			// Visual Basic prefixes a project's root namespace onto every declared namespace, so
			// clearing it keeps generated names exactly as myNameSpace gives them.
			if (addInsInfo.SelectedLanguage.Id == LanguageId.VisualBasic)
			{
				Property pp = newProject.Properties.Item("RootNamespace");
				if (pp != null)
				{
					pp.Value = "";
				}
			}

			// The startup object is the generated MainMenu class for either language, so namespace
			// "Sales" gives "Sales.MainMenu".
			Property p = newProject.Properties.Item("StartupObject");
			if (p != null)
			{
				if (addInsInfo.SelectedLanguage.Id == LanguageId.VisualBasic)
				{
					p.Value = myNameSpace + ".MainMenu";
				}
				else
				{
					p.Value = myNameSpace + ".MainMenu";
				}
			}

		}

		public void PostExecuteBatch(_DTE dte, Project selectedProject, AddInsInfo addInsInfo, Project projectDataSet, Project vallevanProject)
		{
			// Does nothing unless ExecuteBatch produced both the generated project and the
			// components project.
			if ((newProject != null) && (newProjectComponents != null))
			{
				// The components project is built first, because the generated project references
				// it.
				DTEHelper.BuildProject(newProjectComponents);

				if (useDesigner)
				{					
					string n;
					FileInfo file;
					n = "";
					// Uses the same bin\<configuration>\<output> path derivation as ExecuteBatch;
					// the built component assembly is copied to the framework root.
					n = newProjectComponents.Properties.Item("FullPath").Value.ToString();
					n = n + "bin\\" + newProjectComponents.ConfigurationManager.ActiveConfiguration.ConfigurationName.ToString() + "\\";
					n = n + newProjectComponents.Properties.Item("OutputFileName").Value.ToString();
					file = new FileInfo(n);
					if (file.Exists)
					{
						try
						{
							file.CopyTo(Path.Combine(vsCompactFrameworkPath, file.Name), true);
						}
						catch
						{
							MessageBox.Show(String.Format(messageError, file.Name), messageTitle);
						}
					}					
					// The design project is rebuilt here and its fresh output copied to the
					// Designer folder, replacing any copy made in ExecuteBatch.
					DTEHelper.BuildProject(newProjectComponentsDesign);
					n = DTEHelper.GetProjectOutput(newProjectComponentsDesign);
					file = new FileInfo(n);
					if (file.Exists)
					{
						try
						{
							file.CopyTo(Path.Combine(vsCompactFrameworkPath, @"Designer\" + file.Name), true);
						}
						catch
						{
							MessageBox.Show(String.Format(messageError, file.Name), messageTitle);
						}
					}
					// Marks CopyLocal on the design-time reference whose name matches the design
					// project; the comparison ignores case.
					Property p = newProject.Properties.Item("DesignTimeReferences");
					References refe = (References)p.Value;
					foreach (Reference r in refe)
					{
						if (r.Name.ToUpper() == newProjectComponentsDesign.Name.ToUpper())
						{
							r.CopyLocal = true;
						}
					}

					// Copies the adapters project's output to the Designer folder again after the
					// builds above.
					n = "";
					n = selectedProject.Properties.Item("FullPath").Value.ToString();
					n = n + "bin\\" + selectedProject.ConfigurationManager.ActiveConfiguration.ConfigurationName.ToString() + "\\";
					n = n + selectedProject.Properties.Item("OutputFileName").Value.ToString();
					file = new FileInfo(n);
					if (file.Exists)
					{
						try
						{
							file.CopyTo(Path.Combine(vsCompactFrameworkPath, @"Designer\" + file.Name), true);
						}
						catch
						{
							MessageBox.Show(String.Format(messageError, file.Name), messageTitle);
						}
					}

				}

				// The generated project is built last, once the projects it references have been
				// built.
				DTEHelper.BuildProject(newProject);

				if (useDesigner)
				{
					// The toolbox entry points at the Designer-folder copy, taking only the file
					// name from the design project's build output.
					string n = DTEHelper.GetProjectOutput(newProjectComponentsDesign);
					FileInfo file = new FileInfo(n);
					if (file.Exists)
					{
						DTEHelper.AddProjectToToolBox(dte, newProjectComponentsDesign.Name, Path.Combine(vsCompactFrameworkPath, @"Designer\" + file.Name));
					}
				}
			}
		}

        /// <summary>
        /// Compiles all nine templates before writing anything; if any fails, it returns after
        /// GetCompiler's messages and produces no files. Each selected object then gets one
        /// progress step and its own set of rendered files.
        /// </summary>
        public void WinGenerator(Project project, string myNameSpace, Language language,
			BusinessFramework businessFramework, AddInsInfo addInsInfo)
        {
			FrameworkObject[] arrFrameworkObjects = addInsInfo.GetSelectedObjects(businessFramework);
			int count = arrFrameworkObjects.Length;
			ProgressBarForm progressBarForm = new ProgressBarForm(count, 1, "Smart Devices generator");
			progressBarForm.Show();
			progressBarForm.Focus();

			string pathTemplate = "";
			string sExtension = "";
			// The language picks the template folder and file suffix, so C# loads templates\Smart
			// Device Cs\TemplateWorkWithCs.dkt.
			if (language.Id == LanguageId.VisualBasic)
			{
				pathTemplate = @"templates\Smart Device Vb\";
				sExtension = "Vb";
			}
			else
			{
				pathTemplate = @"templates\Smart Device Cs\";
				sExtension = "Cs";
			}

			TemplateCompiler menuCompiler = GetCompiler(pathTemplate + @"TemplateDefaultMenu" + sExtension + ".dkt");
			if (menuCompiler == null)
				return;

			TemplateCompiler wwCsFormCompiler = GetCompiler(pathTemplate + @"TemplateWorkWith" + sExtension + ".dkt");
			if (wwCsFormCompiler == null)
				return;
			TemplateCompiler wwCsProviderCompiler = GetCompiler(pathTemplate + @"TemplateWorkWithProvider" + sExtension + ".dkt");
			if (wwCsProviderCompiler == null)
				return;
			TemplateCompiler lookupCsProviderCompiler = GetCompiler(pathTemplate + @"TemplateLookupProvider" + sExtension + ".dkt");
			if (lookupCsProviderCompiler == null)
				return;

			TemplateCompiler csProviderCompiler = GetCompiler(pathTemplate + @"TemplateProvider" + sExtension + ".dkt");
			if (csProviderCompiler == null)
				return;

			TemplateCompiler formCsFormCompiler = GetCompiler(pathTemplate + @"TemplateForm" + sExtension + ".dkt");
			if (formCsFormCompiler == null)
				return;
			TemplateCompiler csFormCompiler = GetCompiler(pathTemplate + @"TemplateSubForm" + sExtension + ".dkt");
			if (csFormCompiler == null)
				return;
			TemplateCompiler genericFormClassCompiler = GetCompiler(pathTemplate + @"embeddedCodes\TemplateGenericFormClass" + sExtension + ".dkt");
			if (genericFormClassCompiler == null)
				return;
			TemplateCompiler mainMenuCompiler = GetCompiler(pathTemplate + @"embeddedCodes\MainMenu.resx.dkt");
			if (mainMenuCompiler == null)
				return;

			// The shared generic form class is rendered once from the first framework object; an
			// empty collection throws here, before the try block.
			this.GenerateFromTemplate(genericFormClassCompiler, project, businessFramework.ObjectCollection[0], myNameSpace, null, null, "GenericFormClass", FileUtil.TemporaryDirectory, language);

			Assembly vallevanAssembly = this.GetType().Assembly;
			// Two .resx bodies come from embedded resources. The key form is used for Form files
			// and sub-level forms, and the simple form for WorkWith and provider files.
			Stream strmkeyFormSmart = vallevanAssembly.GetManifestResourceStream("Vallevan.AddIns.SmartDeviceGenerator.BasicFormKeySmart.xml");
			Stream strmsimpleFormSmart = vallevanAssembly.GetManifestResourceStream("Vallevan.AddIns.SmartDeviceGenerator.BasicFormSmart.xml");
			XmlDocument xmlDocKey = new XmlDocument();
			XmlDocument xmlDocSimple = new XmlDocument();
			xmlDocKey.Load(strmkeyFormSmart);
			xmlDocSimple.Load(strmsimpleFormSmart);
			try
			{
				// The object type string chooses the output. A business component gets WorkWith,
				// an optional WorkWithProvider when it has a default data provider, Form, their
				// .resx files and the sub-level forms. A data provider gets Provider, plus
				// LookupProvider when it is used in lookups.
				foreach (FrameworkObject o in arrFrameworkObjects)
				{
					progressBarForm.PerformStep("Generating " + o.ObjectName);

					if (o.ObjectTypeString == "BusinessComponent")
					{
						this.GenerateFromTemplate(wwCsFormCompiler, project, o, myNameSpace, null, null, o.ObjectName + "WorkWith", FileUtil.TemporaryDirectory, language);
						if (o.DefaultDataProvider != null)
						{
							this.GenerateFromTemplate(wwCsProviderCompiler, project, o, myNameSpace, null, null, o.ObjectName + "WorkWithProvider", FileUtil.TemporaryDirectory, language);
						}
						this.GenerateFromTemplate(formCsFormCompiler, project, o, myNameSpace, null, null, o.ObjectName + "Form", FileUtil.TemporaryDirectory, language);
						
						// Errors while writing the business component .resx files are swallowed;
						// the provider .resx writes below have no such guard.
						try
						{
							string sName;
							sName = o.ObjectName + "Form.resx";
							CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory, sName, xmlDocKey.InnerXml);
							sName = o.ObjectName + "WorkWith.resx";
							CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory, sName, xmlDocSimple.InnerXml);
							if (o.DefaultDataProvider != null)
							{
								sName = o.ObjectName + "WorkWithProvider.resx";
								CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory, sName, xmlDocSimple.InnerXml);
							}
						}
						catch
						{
						}

						// Each root-level item starts a depth-first pass through its own
						// sub-levels.
						foreach (Level lvl in o.Metadata.RootLevel.LevelItems)
						{
							this.GenerateSubLevelsForms(csFormCompiler, project, o, myNameSpace, null, FileUtil.TemporaryDirectory, language, lvl, xmlDocKey);
						}
					}

					if (o.ObjectTypeString == "DataProvider")
					{
						GenerateFromTemplate(csProviderCompiler, project, o, myNameSpace, null, null, o.ObjectName + "Provider", FileUtil.TemporaryDirectory, language);
						string resName = o.ObjectName + "Provider.resx";
						CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory, resName, xmlDocSimple.InnerXml);
						if (o.IsUsedInLookup)
						{
							GenerateFromTemplate(lookupCsProviderCompiler, project, o, myNameSpace, null, null, o.ObjectName + "LookupProvider", FileUtil.TemporaryDirectory, language);
							resName = o.ObjectName + "LookupProvider.resx";
							CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory, resName, xmlDocSimple.InnerXml);
						}
					}
				}

				// The menu comes after the loop. Its .resx passes a null language, so no extension
				// is appended and the item is named exactly MainMenu.resx.
				GenerateFromTemplate(menuCompiler, project, businessFramework.ObjectCollection[0], myNameSpace, null, null, "MainMenu", FileUtil.TemporaryDirectory, language);
				GenerateFromTemplate(mainMenuCompiler, project, businessFramework.ObjectCollection[0], myNameSpace, null, null, "MainMenu.resx", FileUtil.TemporaryDirectory, null);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}

			progressBarForm.Hide();
        }

		/// <summary>
		/// Renders the form for this level, then recurses into each child level. A file name joins
		/// the object name, "Form" and only the current level's name, so object Order with level
		/// Lines gives OrderFormLines plus the language extension.
		/// </summary>
		private void GenerateSubLevelsForms(TemplateCompiler csFormCompiler, Project project, FrameworkObject o, string nameSpace, AttributeItem att, string path, Language language, Level lvl, XmlDocument xmlDocKey)
		{
			GenerateFromTemplate(csFormCompiler, project, o, nameSpace, att, lvl, o.ObjectName + "Form" + lvl.Name, FileUtil.TemporaryDirectory, language);
			string sName = o.ObjectName + "Form" + lvl.Name + ".resx";
			CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory, sName, xmlDocKey.InnerXml);
			foreach (Level l in lvl.LevelItems)
			{
				GenerateSubLevelsForms(csFormCompiler, project, o, nameSpace, att, path, language, l, xmlDocKey);
			}
		}

		/// <summary>
		/// Renders one template to a temporary file, replaces any project item of the same name,
		/// adds a copy to the project and deletes the temporary file. A null language means no
		/// extension is added. path is joined by concatenation, so it must end with a separator.
		/// </summary>
		private void GenerateFromTemplate(TemplateCompiler compiler, Project project, FrameworkObject o, string nameSpace, AttributeItem att, Level lvl, string fileName, string path, Language language)
		{
			string newFileName = fileName;
			if (language != null)
			{
				newFileName = fileName + language.DotExtension;
			}
			string absolutePath = path + newFileName;
			// Deleting the existing item first lets a second run regenerate a file without a name
			// clash.
			DTEHelper.DeleteItem(newFileName, project);

			// The cached instance gets a fresh property table and all properties are set for each
			// render; UseDesignTime is always true.
			Template template = GetTemplateInstance(compiler);
			PropertyTable templateProperties = template.GetTemplateInfo().PropertiesObject;
			templateProperties["FrameworkObject"] = o;
			templateProperties["Namespace"] = nameSpace;
			templateProperties["BusinessFramework"] = o.BusinessFramework;
			templateProperties["att"] = att;
			templateProperties["Level"] = lvl;
			templateProperties["UseListView"] = mySetting.UseListView;
			templateProperties["UseDataBindingInForm"] = mySetting.UseDataBindingInForm;
			templateProperties["UseDataSet"] = mySetting.UseDataSet;
			templateProperties["GenerateForWindowsCE"] = mySetting.GenerateForWindowsCE;
			templateProperties["AddPrintingSupport"] = mySetting.AddPrintingSupport;
			templateProperties["UseDesignTime"] = true;
			template.GetTemplateInfo().PropertiesObject = templateProperties;
			using (TextWriter textWriter = new StreamWriter(absolutePath, false, FileUtil.vallevanOutputEncoding))
			{
				template.Render(textWriter);
				textWriter.Close();
			}
			// AddFromFileCopy copies the file into the project, so the temporary file can be
			// deleted right after.
			project.ProjectItems.AddFromFileCopy(absolutePath);
			FileInfo file = new FileInfo(absolutePath);
			file.Delete();
		}

		/// <summary>
		/// On a cache hit, clears the instance's properties and returns the same object; on a miss,
		/// creates an instance from the compiler and stores it. Because instances are shared, one
		/// render must finish before the same template is reused.
		/// </summary>
		private Template GetTemplateInstance(TemplateCompiler compiler)
		{
			Template template;
			if (templates[compiler.TemplatePath] != null)
			{
				template = (Template)templates[compiler.TemplatePath];
				template.CreateEmptyPropertiesTableInTemplate();
				return template;
			}
			Template result = compiler.CreateInstance();
			templates.Add(compiler.TemplatePath, result);

			return result;
		}

		/// <summary>
		/// Compiles the template on every call, with no compiler cache. On errors it shows at most
		/// the first ten, so 25 errors display 10 lines, and it returns null, which callers treat
		/// as a stop signal.
		/// </summary>
		public TemplateCompiler GetCompiler(string compilerPath)
		{
			string templatePath = Path.Combine((templatesPath != null ? templatesPath : new FileUtil().AddInsDataDirectory), compilerPath);
			TemplateCompiler compiler = new TemplateCompiler(templatePath);
			compiler.Compile();
			if (compiler.Errors.Count == 0)
			{
				return compiler;
			}
			else
			{
				MessageBox.Show("Error compiling Template: " + compilerPath);
				string message = "";
				for (int i = 0; i < compiler.Errors.Count && i < 10; i++)
				{
					message = message + compiler.Errors[i].ToString() + "\n";
				}
				MessageBox.Show(message);
			}

			return null;
		}

		/// <summary>
		/// Reads an embedded resource named by a fixed prefix plus name and writes its text to
		/// resName under sPath through FileUtil.
		/// </summary>
		public static void LoadResourceStream(string name, string resName, Assembly baseAssembly, string sPath)
        {
			StreamReader sr = new StreamReader(baseAssembly.GetManifestResourceStream( "Vallevan.AddIns.WinGenerator.embeddedCodes." + name ));
            FileUtil.GenerateFileFromString(sPath, resName, sr.ReadToEnd());
        }

		/// <summary>
		/// Same as the overload above, but first replaces every occurrence of find with replace in
		/// the resource text.
		/// </summary>
		public static void LoadResourceStream(string name, string resName, Assembly baseAssembly, string sPath, string find, string replace)
		{
			StreamReader sr = new StreamReader(baseAssembly.GetManifestResourceStream("Vallevan.AddIns.WinGenerator.embeddedCodes." + name));
			FileUtil.GenerateFileFromString(sPath, resName, sr.ReadToEnd().Replace(find, replace));
		}

		/// <summary>
		/// Returns an existing project with this name. Otherwise it renders the language's project
		/// template into a temporary project file, adds it to the solution under path\name and
		/// looks it up again. projectBF is dereferenced without a check.
		/// </summary>
		public Project GetOrCreateProjectSmartTemplate(_DTE dte, string name, Language language, ProjectType projectType, string path, bool startup, Project projectBF, Project projectDataSet, string componentsName)
		{
			string pathTemplate = "";
			Project project = DTEHelper.GetProjectByName(dte, name);
			if (project == null)
			{
				if (language.Id == LanguageId.VisualBasic)
				{
					pathTemplate = @"templates\Smart Device Vb\embeddedCodes\default.vbdproj.dkt";
				}
				else
				{
					pathTemplate = @"templates\Smart Device Cs\embeddedCodes\default.csdproj.dkt";
				}
				TemplateCompiler compiler = GetCompiler(pathTemplate);
				if (compiler != null)
				{
					Template template = GetTemplateInstance(compiler);
					template.SetProperty("BusinessFrameworkName", projectBF.Properties.Item("AssemblyName").Value.ToString());
					if (projectDataSet != null)
					{
						template.SetProperty("BusinessFrameworkDataSetName", projectDataSet.Properties.Item("AssemblyName").Value.ToString());
					}
					else
					{
						// Without a data set project, the template receives an empty assembly
						// name.
						template.SetProperty("BusinessFrameworkDataSetName", "");
					}
					template.SetProperty("ComponentsName", componentsName);
					template.SetProperty("GenerateForWindowsCE", mySetting.GenerateForWindowsCE);
					template.SetProperty("GenerateProjectName", name);
					string fileName = "";
					if (language.Id == LanguageId.VisualBasic)
					{
						fileName = Path.Combine(FileUtil.TemporaryDirectory, "default.vbproj");
					}
					else
					{
						fileName = Path.Combine(FileUtil.TemporaryDirectory, "default.csproj");
					}
					using (TextWriter textWriter = new StreamWriter(fileName, false, FileUtil.vallevanOutputEncoding))
					{
						template.Render(textWriter);
						textWriter.Close();
					}
					((_Solution)dte.DTE.Solution).AddFromTemplate(fileName, Path.Combine(path, name), name, false);
					project = DTEHelper.GetProjectByName(dte, name);
				}

				// Adds an AssemblyInfo file for the language from the same embeddedCodes folder as
				// the project template; this only happens for newly created projects.
				if ((projectType == ProjectType.Forms) || (projectType == ProjectType.SmartDevices))
				{
					string templatePath = Path.Combine((templatesPath != null ? templatesPath : new FileUtil().AddInsDataDirectory), Path.GetDirectoryName(pathTemplate));
					templatePath = Path.Combine(templatePath, "AssemblyInfo" + language.DotExtension);
					project.ProjectItems.AddFromFileCopy(templatePath);
				}
			}
			// Makes the named project the solution's startup project, whether or not it was just
			// created.
			if (startup == true)
			{
				Property p = ((_Solution)dte.DTE.Solution).Properties.Item("StartupProject");
				if (p != null)
				{
					p.Value = name;
				}
			}
			return project;
		}



		#region IAddInsInterface Members

		public string Description
		{
			get
			{
				return "Smart Devices Forms generator";
			}
		}

		public string Name
		{
			get
			{
				return "CreateSmartDevicesProject";
			}
		}
	
		/// <summary>
		/// Returns a new configuration object on each read.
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
            get { return "Vallevan.AddIns.SmartDeviceGenerator.smart1.ico"; }
		}

		public string CategoryName
		{
            get { return "Windows"; }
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
			get { return true; }
		}

		#region IAction Members

		public bool ShowAdvancedFormButton
		{
			get
			{
				return true;
			}
		}

		public string FormText
		{
			get
			{
				return "Smart Devices Settings";
			}
		}

		/// <summary>
		/// The setter casts, so assigning anything other than a WinSettings throws; the value set
		/// here is the one Execute starts from.
		/// </summary>
		public object SettingObject
		{
			get
			{
				return mySetting;
			}
			set
			{
				mySetting = (WinSettings)value;
			}
		}

		public bool UseCustomAdvancedFormDialog
		{
			get
			{
				return false;
			}
		}

		public System.Windows.Forms.Form CustomAdvancedFormDialog
		{
			get
			{
				return null;
			}
		}

		#endregion

		#endregion

    }

}
