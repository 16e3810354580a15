/*
 * Generates the projects an add-in definition describes. For each output project it creates or
 * opens the project, renders compiled templates into temporary files and adds the results to the
 * project, then adds references, builds the projects and runs custom actions. GenerateAllProjects
 * is the entry point: it calls the per-project Generate, which calls the per-category Generate,
 * whose helpers all end in GenerateTemplateObject. XPath conditions decide which projects,
 * references, templates and actions apply; they are checked against property values, the business
 * framework, framework objects or a dataset XSD. The instance keeps state between calls: a cache
 * of compilers keyed by template path, temporary files kept until a project finishes, and the
 * startup file name recorded during rendering.
 */
using System;
using System.Collections;
using System.Xml; 
using EnvDTE;
using System.IO;
using System.Text;
using Jalnora.Helper;
using Jalnora.TemplateEngine;
using Vallevan.AddIns.Helper;
using Microsoft.MSDN;
using System.Xml.XPath;
using Jalnora.Template.Helper;
using Language = Jalnora.Template.Helper.Language;
using Microsoft.Win32;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.Metadata;
using Vallevan.AddIns.Definition;
using System.Windows.Forms;
using System.Reflection;

namespace Vallevan.TemplateProjectRunner
{
    /// <summary>
    /// Instance fields carry the compiler cache and the output and status managers between calls.
    /// The managers are created only by GenerateAllProjects, so the public Generate overloads need
    /// them assigned before they are called directly.
    /// </summary>
    public class TemplateGenerator
    {
        /// <summary>
        /// Runs everything in a fixed order: generate each qualifying project with its before and
        /// after actions, add project-to-project references, build in two passes, then save and run
        /// the after-all actions. Later passes read the ProjectManager and IProject that Generate
        /// stores on each OutputProject.
        /// </summary>
        public void GenerateAllProjects(_DTE dte, Settings settings, BusinessFramework businessFramework)
        {
            // Both managers are created together, and only when the output window manager is still
            // unset, so an instance reuses the managers it already has.
            if (outputWindowManager == null)
            {
                outputWindowManager = new OutputWindowManager();
                statusBarManager = new StatusBarManager();
            }
            // The conversion to smart-device types must happen before generation, because
            // Generate, the reference switch and the template helpers all branch on
            // outputProject.Type.
            PreprocessOutputProjects(businessFramework, settings.AddInDefinition);

            // The output window and status bar are bound to the IDE only when the VS project
            // manager is in use; the managers are still used for writing in the file-based mode.
            if(settings.UseVSProjectManager)
            {
                outputWindowManager.SetOutputWindow(dte, settings.AddInDefinition.Configuration.Description);
                outputWindowManager.ClearOutputWindow();
                statusBarManager.SetStatusBar(dte);
            }

            try
            {
                // Projects are processed in definition order; one whose conditions fail is skipped
                // entirely, so its ProjectManager stays unset and the later passes leave it alone.
                foreach (OutputProject outputProject in settings.AddInDefinition.OutputProjects)
                {
                    if (CheckIfGenerateProject(outputProject, settings))
                    {
                        if (outputProject.CustomActions != null)
                        {
                            foreach (ProjectCustomAction action in outputProject.CustomActions)
                            {
                                // Before-generation actions get the manager from any earlier run
                                // on this OutputProject; on a first run it is null and
                                // RunCustomAction builds a fresh one.
                                if (action.Type == ProjectCustomActionsType.BeforeProjectGeneration)
                                {
                                    RunCustomAction(action, dte, settings, outputProject.ProjectManager);
                                }
                            }
                        }

                        // Generate stores the new project and its manager on outputProject, and
                        // the after-generation actions and every later pass depend on that.
                        Generate(dte, outputProject, settings);

                        if (outputProject.CustomActions != null)
                        {
                            foreach (ProjectCustomAction action in outputProject.CustomActions)
                            {
                                if (action.Type == ProjectCustomActionsType.AfterProjectGeneration)
                                {
                                    RunCustomAction(action, dte, settings, outputProject.ProjectManager);
                                }
                            }
                        }


                    }
                }
            }
            finally
            {
                // Unload runs even when generation throws, but the exception then propagates, so
                // the reference, build and after-all passes below are not reached.
                AppDomainLoader.Unload();
            }


            // Project-to-project references are added only after every project has been generated,
            // because the referenced project's IProject is assigned inside Generate.
            foreach (OutputProject outputProject in settings.AddInDefinition.OutputProjects)
            {
                if (outputProject.References != null)
                {
                    foreach (OutputProjectReference reference in outputProject.References)
                    {
                        // For Project-type references, reference.Name holds the Id of another
                        // output project, not a file or assembly name.
                        if (reference.Type == ProjectReference.Project && CheckIfAddReference(reference, settings))
                        {
                            OutputProject referencedProject = GetOutputProjectById(settings, reference.Name);
                            // A referenced project that was skipped by its conditions has no
                            // manager, so the reference is silently left out instead of failing.
                            if (referencedProject != null && referencedProject.ProjectManager != null && outputProject.ProjectManager != null)
                            {
                                outputProject.ProjectManager.AddProjectReference(referencedProject.IProject);
                                outputProject.ProjectManager.SaveDoc();
                            }
                        }
                    }
                }
            }

            // First build pass: projects with no project references, so that their outputs exist
            // before dependent projects build. A failed build ends only this pass; the second pass
            // below still runs.
            foreach (OutputProject outputProject in settings.AddInDefinition.OutputProjects)
            {
                if (!OutputProjectHasProjectReferences(outputProject))
                {
                    if (!BuildOutputProject(outputProject, settings))
                        break;
                }
            }

            // Second build pass: projects that reference other output projects. The break again
            // stops only this loop when a build reports failure.
            foreach (OutputProject outputProject in settings.AddInDefinition.OutputProjects)
            {
                if (OutputProjectHasProjectReferences(outputProject))
                {
                    if (!BuildOutputProject(outputProject, settings))
                        break;
                }
            }

            foreach (OutputProject outputProject in settings.AddInDefinition.OutputProjects)
            {
                // The cast assumes the manager is a ProjectManagerVS whenever the VS mode is on.
                // Generate re-creates a VS manager after a file-based fallback, which keeps that
                // true.
                if (settings.UseVSProjectManager && outputProject.ProjectManager != null)
                {
                    (outputProject.ProjectManager as ProjectManagerVS).Save(outputProject.IProject);
                    (outputProject.ProjectManager as ProjectManagerVS).Colapse(outputProject.IProject);
                }
                // After-all actions run only for projects that were generated, since only those
                // have a ProjectManager.
                if (outputProject.CustomActions != null && outputProject.ProjectManager != null)
                {
                    foreach (ProjectCustomAction action in outputProject.CustomActions)
                    {
                        if (action.Type == ProjectCustomActionsType.AfterAllProjectsGeneration)
                        {
                            RunCustomAction(action, dte, settings, outputProject.ProjectManager);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Both conditions are optional, and a null or empty one passes. The first is evaluated
        /// over the property values, the second over the business framework object graph. Both must
        /// hold.
        /// </summary>
        private bool CheckIfGenerateProject(OutputProject outputProject, Settings settings)
        {
            if (outputProject.XPathPropertiesCondition != null && outputProject.XPathPropertiesCondition != "" && !CheckXPathPropertiesCondition(outputProject.XPathPropertiesCondition, settings.PropertyBag.PropertiesValues))
            {
                return false;
            }
            if (outputProject.XPathBusinessFrameworkCondition != null && outputProject.XPathBusinessFrameworkCondition != "" && !CheckXPathPropertiesCondition(outputProject.XPathBusinessFrameworkCondition, settings.BusinessFramework))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Linear search that returns the first project whose Id matches. On a miss it writes a
        /// message to the output window and returns null, which the caller treats as "skip this
        /// reference".
        /// </summary>
        private OutputProject GetOutputProjectById(Settings settings, string id)
        {
            foreach (OutputProject outputProject in settings.AddInDefinition.OutputProjects)
            {
                if (outputProject.Id == id)
                {
                    return outputProject;
                }
            }
            outputWindowManager.WriteOutputString("Can't find project " + id + "\n");
            return null;
        }

        /// <summary>
        /// Sets up one output project: it picks a project manager, resolves the name and location,
        /// creates or opens the project, sets the root namespace, renders all templates, copies
        /// images, adds references and sets the startup object. The manager and project it ends
        /// with are stored on outputProject for GenerateAllProjects.
        /// </summary>
        public void Generate(_DTE dte, OutputProject outputProject, Settings settings)
        {

            IProjectManager projectManager;
            if (settings.UseVSProjectManager)
                projectManager = new ProjectManagerVS();
            else
                projectManager = new ProjectManagerFromFile();


            // templatesDirectory is handed to project creation. The same base folder is combined
            // again by the category overload to locate each template file.
            string templatesDirectory = Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath);
            // The bin path is taken from the data adapters project and is used for the library
            // references and as the third place to look for Assembly references.
            string vallevanBinPath = projectManager.GetVallevanBinPath(settings.DataAdaptersProject);

            // Cleared per project so that a startup file recorded while rendering a previous
            // project is not applied here; GenerateTemplateObject sets it.
            startupObject = "";

            // GetProjectName may throw ArgumentException for an unknown NameToUse, which ends the
            // whole run.
            outputProject.ProjectName = GetProjectName(settings, outputProject);

            // The selected path is the default location; the two OutputPath cases below override
            // it.
            outputProject.ProjectPath = settings.AddInsInfo.SelectedPath;

            
            // DataAccessFarFolder places the project in the parent of the data access project's
            // directory, with a trailing backslash added. If there is no parent, the selected path
            // stays.
            if(outputProject.OutputPath == OutputPath.DataAccessFarFolder)
            {
                string dataAccessProjectPath = projectManager.GetProjectPath(settings.DataAdaptersProject);
                System.IO.DirectoryInfo dataAccessProjectDir = new DirectoryInfo(dataAccessProjectPath);
                if (dataAccessProjectDir != null && dataAccessProjectDir.Parent != null)
                {
                    outputProject.ProjectPath = dataAccessProjectDir.Parent.FullName+"\\";
                }
            }
            else if (outputProject.OutputPath == OutputPath.WebRoot)
            {
                // WebRoot projects get a fixed local web address as their location instead of a
                // file-system folder.
                outputProject.ProjectPath = "http://localhost/";
            }
                        
            // This list seeds the template properties. The helpers append to the same list for
            // every rendered object, so it grows over the whole project run.
            ArrayList properties = new ArrayList();
            properties.Add(new PropertyNameValue("TemplateProjectSettings", settings));
            outputWindowManager.WriteOutputString("Creating project " + outputProject.ProjectPath + outputProject.ProjectName + " \n");

            //Quando criamos um projecto que não está contido na solução nũo é possível adici?nar na VSProjectManager e por isso temos de criar com base no ProjectManagerFromFile
            bool projectNotInSolution = false;
            // The VS manager can only open projects that are already loaded in the solution. For a
            // C# project not found there, the file-based manager builds it and the flag arranges
            // for it to be added and re-opened later.
            if (outputProject.Type == ProjectType.csProj && settings.UseVSProjectManager && (projectManager as ProjectManagerVS) != null)
            { 
                Project existingProject = DTEHelper.GetProjectByName(dte, outputProject.ProjectName);

                if (existingProject == null)
                {
                    projectManager = new ProjectManagerFromFile();
                    projectNotInSolution = true;
                }
            }
            // Dte is assigned after the possible swap so that whichever manager ends up in use
            // receives it.
            projectManager.Dte = dte;

            bool isSmartDevice = false;
            // Smart-device projects are either the C# or the VB device type.
            // PreprocessOutputProjects produces these when the framework targets devices.
            if (outputProject.Type == ProjectType.csSD || outputProject.Type == ProjectType.vbSD)
                isSmartDevice = true;

            
            projectManager.GetOrCreateProjectByName(outputProject.ProjectName, outputProject.ProjectPath, outputProject.SetAsStartup, templatesDirectory, DTEHelper.GetProjectExtensionByType(settings.AddInsInfo.SelectedLanguage, outputProject.Type), settings.AddInsInfo.SelectedLanguage.DotExtension, isSmartDevice);

            // For VB projects other than web-application and class projects the root namespace is
            // cleared.
            if (settings.AddInsInfo.SelectedLanguage.Id == LanguageId.VisualBasic && outputProject.Type != ProjectType.wap && outputProject.Type != ProjectType.@class)
            {
                projectManager.SetRootNamespace("");
            }

            // For C# projects of the same kinds, the root namespace is set from the Namespace
            // property, but only when it is a non-empty string; otherwise the created project's
            // default stays.
            if (settings.AddInsInfo.SelectedLanguage.Id == LanguageId.CSharp && outputProject.Type != ProjectType.wap && outputProject.Type != ProjectType.@class)
            {
                if (settings.PropertyBag["Namespace"] != null && settings.PropertyBag["Namespace"] is string && settings.PropertyBag["Namespace"].ToString().Length > 0)
                {
                    projectManager.SetRootNamespace(settings.PropertyBag["Namespace"].ToString());
                }
            }

            // All template categories are rendered into the project before references are added.
            // Rendering may set startupObject, which is used near the end of this method.
            Generate(projectManager, outputProject, settings, properties);

            if (settings.UseVSProjectManager)
            {
                // A file-built project is saved to disk, added to the solution and then re-opened
                // through a new VS manager, so the image copy, custom tools and references below
                // go through the IDE. The re-open passes false for isSmartDevice.
                if (projectNotInSolution)
                {
                    projectManager.SaveDoc();
                    DTEHelper.AddExistingProjectToSolution(dte, projectManager.GetProjectFullName(projectManager.IProject));
                    projectManager = new ProjectManagerVS();
                    projectManager.Dte = dte;
                    projectManager.GetOrCreateProjectByName(outputProject.ProjectName, outputProject.ProjectPath, outputProject.SetAsStartup, templatesDirectory, DTEHelper.GetProjectExtensionByType(settings.AddInsInfo.SelectedLanguage, outputProject.Type), settings.AddInsInfo.SelectedLanguage.DotExtension, false);
                }

            }
            // Images are copied only in VS mode. The source is the images folder beside the
            // project held in settings.VallevanProject, and nothing is copied when that folder
            // does not exist.
            if (outputProject.CopyImageResources && settings.UseVSProjectManager)
            {
                if (settings.VallevanProject != null)
                {
                    string vallevanProjectPath = DTEHelper.GetProjectPath((Project)settings.VallevanProject.GetObject());
                    vallevanProjectPath = Path.Combine(vallevanProjectPath, "images");
                    if (System.IO.Directory.Exists(vallevanProjectPath))
                    {
                        string newDirectoryName = "Resources";
                        // Web-application and class projects receive the images in an Images
                        // folder; every other type uses Resources.
                        if (outputProject.Type == ProjectType.wap || outputProject.Type == ProjectType.@class) newDirectoryName = "Images";
                        outputWindowManager.WriteOutputString("Coping resources images to project " + outputProject.ProjectName + " \n");
                        projectManager.AddFilesToProject(vallevanProjectPath, newDirectoryName);
                    }
                }
                else
                {
                    outputWindowManager.WriteOutputString("Could not copy images resources. Vallevan project not found. \n");
                }
            }

            if (settings.UseVSProjectManager)
            {
                //Quando criamos um projecto que não está contido na solução nũo é possível adici?nar na VSProjectManager e por isso temos de criar com base no ProjectManagerFromFile
                //projectNotInSolution está definido com true quando esta a criar a partir do ProjectManagerFromFile
                if (projectNotInSolution && settings.UseVSProjectManager && (projectManager as ProjectManagerVS) != null)
                {
                    ProjectManagerVS vsProjectManager = (ProjectManagerVS)projectManager;
                    vsProjectManager.RunCustomToolForAllItems();
                    if (outputProject.SetAsStartup)
                        vsProjectManager.SetAsStartupProject(); 
                }
            }

            // These two assignments are what GenerateAllProjects and the after-all actions read
            // later.
            outputProject.IProject = projectManager.IProject;
            outputProject.ProjectManager = projectManager;

            if (outputProject.References != null)
            {
                outputWindowManager.WriteOutputString("Adding references to project " + outputProject.ProjectName + " \n");
                foreach (OutputProjectReference reference in outputProject.References)
                {
                    // Each reference has its own optional property and business framework
                    // conditions; one that fails adds nothing, including the data project
                    // references below.
                    if (CheckIfAddReference(reference, settings))
                    {
                        // The data access project is referenced for DataAccess and both.
                        // DataProvider falls back to it when no separate data sets project exists.
                        // Example: DataProvider with DataSetsProject null adds the data adapters
                        // project.
                        if (reference.Type == ProjectReference.DataAccess || reference.Type == ProjectReference.both || (settings.DataSetsProject == null && reference.Type == ProjectReference.DataProvider))
                        {
                            projectManager.AddProjectReference(settings.DataAdaptersProject);
                        }
                        // With a separate data sets project, DataProvider and both reference it.
                        // So both adds two project references, and DataProvider adds only this
                        // one.
                        if (settings.DataSetsProject != null)
                        {
                            if (reference.Type == ProjectReference.DataProvider || reference.Type == ProjectReference.both)
                            {
                                projectManager.AddProjectReference(settings.DataSetsProject);
                            }
                        }
                        // The switch adds the reference-type-specific extras. DataAccess,
                        // DataProvider and both were already handled above and fall into default.
                        switch (reference.Type)
                        {
                            
                            // Assembly references are looked up in this order:
                            // TemplatesPath\Assemblies, then the add-ins data Assemblies folder,
                            // then the Vallevan bin folder, then the bare name through the project
                            // manager, and finally a partial-name load from the running process.
                            case ProjectReference.Assembly:
                                // reference.Name is treated as a file name relative to each search
                                // folder, for example a dll name combined with
                                // TemplatesPath\Assemblies.
                                string assemblyFullPath = Path.Combine(Path.Combine(settings.TemplatesPath, "Assemblies"), reference.Name);
                                if (File.Exists(assemblyFullPath))
                                {
                                    projectManager.AddReference(assemblyFullPath);
                                }
                                else
                                {
                                    assemblyFullPath = Path.Combine(Path.Combine(new FileUtil().AddInsDataDirectory, "Assemblies"), reference.Name);
                                    if (File.Exists(assemblyFullPath))
                                    {
                                        projectManager.AddReference(assemblyFullPath);
                                    }
                                    else
                                    {
                                        assemblyFullPath = Path.Combine(vallevanBinPath, reference.Name);
                                        if (File.Exists(assemblyFullPath))
                                        {
                                            projectManager.AddReference(assemblyFullPath);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // A bare name is passed to the project manager as
                                                // is. Only a COMException from this call leads to
                                                // the last-resort load.
                                                projectManager.AddReference(reference.Name);
                                            }
                                            catch(System.Runtime.InteropServices.COMException)
                                            {
                                                // LoadWithPartialName returns null when no matching
                                                // assembly is found. That case writes a message and
                                                // continues with the next reference.
                                                Assembly assembly = Assembly.LoadWithPartialName(reference.Name);
                                                if (assembly != null)
                                                {
                                                    projectManager.AddReference(assembly.Location);
                                                }
                                                else
                                                {
                                                    outputWindowManager.WriteOutputString("Could not add reference to  " + reference.Name + " \n");
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case ProjectReference.VallevanEnterpriseLibrary:
                                // Smart-device projects get none of these libraries; continue
                                // moves straight to the next reference.
                                if (outputProject.Type == ProjectType.csSD || outputProject.Type == ProjectType.vbSD)
                                {
                                    continue;
                                }
                                // All five libraries are taken from the bin folder of the data
                                // adapters project.
                                projectManager.AddReference(Path.Combine(vallevanBinPath, "Vallevan.Caching.dll"));
                                projectManager.AddReference(Path.Combine(vallevanBinPath, "Microsoft.Practices.EnterpriseLibrary.Caching.dll"));
                                projectManager.AddReference(Path.Combine(vallevanBinPath, "Microsoft.Practices.EnterpriseLibrary.Common.dll"));
                                projectManager.AddReference(Path.Combine(vallevanBinPath, "Microsoft.Practices.EnterpriseLibrary.Configuration.dll"));
                                projectManager.AddReference(Path.Combine(vallevanBinPath, "Microsoft.Practices.EnterpriseLibrary.Security.Cryptography.dll"));
                                break;
                            case ProjectReference.VallevanLibrary:
                                // Device projects get the device build of the library and all
                                // others the standard one, both from the same bin folder.
                                if (outputProject.Type == ProjectType.csSD || outputProject.Type == ProjectType.vbSD)
                                {
                                    projectManager.AddReference(Path.Combine(vallevanBinPath, "VallevanLibrarySmartDevices.dll"));
                                }
                                else
                                {
                                    projectManager.AddReference(Path.Combine(vallevanBinPath, "VallevanLibrary.dll"));
                                }
                                break;
                            case ProjectReference.CreatedObject:
                                // CreatedObject references need the VS manager, because the target
                                // is found by name among the solution's projects.
                                if (settings.UseVSProjectManager && (projectManager as ProjectManagerVS) != null)
                                {
                                    ProjectManagerVS refProjectManager = new ProjectManagerVS();
                                    refProjectManager.Dte = dte;
                                    // reference.Name is a name pattern. %DefaultName% becomes
                                    // empty and %property:...% tokens are filled from the property
                                    // bag before the lookup.
                                    string objectFileName = GetFileDefaultNameReplace("", reference.Name, settings);
                                    refProjectManager.GetProjectByName(objectFileName);
                                    // The reference is added only when the lookup produced a live
                                    // project object.
                                    if (refProjectManager.IProject.GetObject() != null)
                                    {
                                        projectManager.AddProjectReference(refProjectManager.IProject);

                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            
            outputWindowManager.WriteOutputString("Finishing project " + outputProject.ProjectName + " \n");
           
            // startupObject holds the output file name of the last rendered template flagged
            // StartupObject during this project's run.
            if (startupObject != "")
            {
                // Web-application projects use the file as their start page.
                if (outputProject.Type == ProjectType.wap)
                {
                    projectManager.SetStartPage(startupObject);
                }
                // VB projects need a type name: namespace plus the file name without extension.
                // Example: Namespace "Shop" and file "Main.vb" give "Shop.Main". Without a string
                // Namespace the project name is the prefix.
                if (outputProject.Type == ProjectType.vbProj || outputProject.Type == ProjectType.vbSD)
                {
                    if (settings.PropertyBag["Namespace"] != null && settings.PropertyBag["Namespace"] is string)
                    {
                        projectManager.SetStartupObject(settings.PropertyBag["Namespace"].ToString() + "." + Path.GetFileNameWithoutExtension(startupObject));
                    }
                    else
                    {
                        projectManager.SetStartupObject(outputProject.ProjectName + "." + Path.GetFileNameWithoutExtension(startupObject));
                    }
                }
            }
            

            // The final save persists the namespace, reference and startup changes made after
            // rendering.
            projectManager.SaveDoc();


        }

        /// <summary>
        /// Same rule as CheckIfGenerateProject, applied to one reference: null or empty conditions
        /// pass, and both present conditions must hold.
        /// </summary>
        private bool CheckIfAddReference(OutputProjectReference reference, Settings settings)
        {
            if (reference.XPathPropertiesCondition != null && reference.XPathPropertiesCondition != "" && !CheckXPathPropertiesCondition(reference.XPathPropertiesCondition, settings.PropertyBag.PropertiesValues))
            {
                return false;
            }
            if (reference.XPathBusinessFrameworkCondition != null && reference.XPathBusinessFrameworkCondition != "" && !CheckXPathPropertiesCondition(reference.XPathBusinessFrameworkCondition, settings.BusinessFramework))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renders the template categories in a fixed order. Business component and data provider
        /// templates run per matching object, the two Levels categories per level, all-objects
        /// templates per selected object, business framework templates once, and enum templates per
        /// enum. tempFiles is reset here and emptied again at the end.
        /// </summary>
        public void Generate(IProjectManager projectManager, OutputProject outputProject, Settings settings, ArrayList properties)
        {

            // Every rendered file is first written to this temporary directory and then added to
            // or copied into the project.
            string tempDirectory = Vallevan.AddIns.Helper.FileUtil.TemporaryDirectory;
            tempFiles = new ArrayList();
            int templateCount = 0;
            if (outputProject.BusinessComponentTemplates != null)
            {
                // Each category advances the status bar as current/total over its template list,
                // for example 2 of 5 while the second of five templates is processed.
                foreach (TemplateReference templateRef in outputProject.BusinessComponentTemplates)
                {
                    templateCount++;
                    statusBarManager.StatusBarProgress("Business Component Templates", templateCount, outputProject.BusinessComponentTemplates.Count);
                    // The template file is resolved relative to TemplatesPath plus
                    // ProjectBasePath, using the language-specific file when one matches the
                    // selected language.
                    string templatePath = Path.Combine(Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath), GetTemplateFile(templateRef, settings.AddInsInfo.SelectedLanguage));

                    // Compilers are cached by full template path, so a template shared between
                    // categories or projects is compiled once per instance.
                    TemplateCompiler compiler = GetCompiler(templatePath);
                    // A fresh template instance is made per template reference and then reused for
                    // every object rendered with it.
                    Template resultTemplate = GetTemplate(templatePath, compiler);

                    foreach (FrameworkObject frameworkObject in settings.SelectedObjects)
                    {
                        // Business component templates apply only to objects of type Ent.
                        if (frameworkObject.ObjectType == ObjectType.Ent)
                        {
                            GenerateTemplateObjectFO(projectManager, settings, templateRef, tempDirectory, outputProject.ProjectBasePath, frameworkObject, properties, resultTemplate, outputProject);
                        }
                    }

                }
            }
            // The counter and progress bar are reset between categories so that each category
            // reports from 1.
            templateCount = 0;
            statusBarManager.ClearStatusBarProgress();
            if (outputProject.DataProviderTemplates != null)
            {
                foreach (TemplateReference templateRef in outputProject.DataProviderTemplates)
                {
                    templateCount++;
                    statusBarManager.StatusBarProgress("Data Provider Templates", templateCount, outputProject.DataProviderTemplates.Count);

                    string templatePath = Path.Combine(Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath), GetTemplateFile(templateRef, settings.AddInsInfo.SelectedLanguage));

                    TemplateCompiler compiler = GetCompiler(templatePath);
                    Template resultTemplate = GetTemplate(templatePath, compiler);

                    foreach (FrameworkObject frameworkObject in settings.SelectedObjects)
                    {
                        // Data provider templates apply only to Ent_Table objects, the counterpart
                        // of the Ent filter above.
                        if (frameworkObject.ObjectType == ObjectType.Ent_Table)
                        {
                            GenerateTemplateObjectFO(projectManager, settings, templateRef, tempDirectory, outputProject.ProjectBasePath, frameworkObject, properties, resultTemplate, outputProject);
                        }
                    }

                }
            }
            templateCount = 0;
            statusBarManager.ClearStatusBarProgress();
            if (outputProject.BusinessComponentLevelsTemplates != null)
            {
                foreach (TemplateReference templateRef in outputProject.BusinessComponentLevelsTemplates)
                {
                    templateCount++;
                    statusBarManager.StatusBarProgress("Business Component Levels Templates", templateCount, outputProject.BusinessComponentLevelsTemplates.Count);

                    string templatePath = Path.Combine(Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath), GetTemplateFile(templateRef, settings.AddInsInfo.SelectedLanguage));

                    TemplateCompiler compiler = GetCompiler(templatePath);
                    Template resultTemplate = GetTemplate(templatePath, compiler);

                    foreach (FrameworkObject frameworkObject in settings.SelectedObjects)
                    {
                        // Level templates use the same Ent filter, but render once per level
                        // rather than once per object.
                        if (frameworkObject.ObjectType == ObjectType.Ent)
                        {
                            GenerateTemplateObjectLevels(projectManager, settings, templateRef, tempDirectory, outputProject.ProjectBasePath, frameworkObject, properties, resultTemplate, outputProject);
                        }
                    }

                }
            }
            templateCount = 0;
            statusBarManager.ClearStatusBarProgress();
            if (outputProject.DataProviderLevelsTemplates != null)
            {
                foreach (TemplateReference templateRef in outputProject.DataProviderLevelsTemplates)
                {
                    templateCount++;
                    statusBarManager.StatusBarProgress("Data Provider Levels Templates", templateCount, outputProject.DataProviderLevelsTemplates.Count);
                    string templatePath = Path.Combine(Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath), GetTemplateFile(templateRef, settings.AddInsInfo.SelectedLanguage));

                    TemplateCompiler compiler = GetCompiler(templatePath);
                    Template resultTemplate = GetTemplate(templatePath, compiler);

                    foreach (FrameworkObject frameworkObject in settings.SelectedObjects)
                    {
                        // Data provider level templates render per level of each Ent_Table object.
                        if (frameworkObject.ObjectType == ObjectType.Ent_Table)
                        {
                            GenerateTemplateObjectLevels(projectManager, settings, templateRef, tempDirectory, outputProject.ProjectBasePath, frameworkObject, properties, resultTemplate, outputProject);
                        }
                    }

                }
            }
            templateCount = 0;
            statusBarManager.ClearStatusBarProgress();
            if (outputProject.AllObjectsTemplates != null)
            {
                foreach (TemplateReference templateRef in outputProject.AllObjectsTemplates)
                {
                    templateCount++;
                    statusBarManager.StatusBarProgress("All Objects Templates", templateCount, outputProject.AllObjectsTemplates.Count);
                    string templatePath = Path.Combine(Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath), GetTemplateFile(templateRef, settings.AddInsInfo.SelectedLanguage));

                    TemplateCompiler compiler = GetCompiler(templatePath);
                    Template resultTemplate = GetTemplate(templatePath, compiler);

                    foreach (FrameworkObject frameworkObject in settings.SelectedObjects)
                    {
                        // All-objects templates render for every selected object regardless of its
                        // type.
                        GenerateTemplateObjectFO(projectManager, settings, templateRef, tempDirectory, outputProject.ProjectBasePath, frameworkObject, properties, resultTemplate, outputProject);
                    }

                }
            }
            templateCount = 0;
            statusBarManager.ClearStatusBarProgress();
            if (outputProject.BusinessFrameworkTemplates != null)
            {
                foreach (TemplateReference templateRef in outputProject.BusinessFrameworkTemplates)
                {
                    templateCount++;
                    statusBarManager.StatusBarProgress("Business Framework Templates", templateCount, outputProject.BusinessFrameworkTemplates.Count);
                    string templatePath = Path.Combine(Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath), GetTemplateFile(templateRef, settings.AddInsInfo.SelectedLanguage));

                    TemplateCompiler compiler = GetCompiler(templatePath);
                    Template resultTemplate = GetTemplate(templatePath, compiler);

                    // Business framework templates render once per template, with the whole
                    // framework as the data.
                    GenerateTemplateObjectBF(projectManager, settings, templateRef, tempDirectory, outputProject.ProjectBasePath, settings.BusinessFramework, properties, resultTemplate, outputProject);
                }
            }
            templateCount = 0;
            statusBarManager.ClearStatusBarProgress();
            if (outputProject.EnumTemplates != null)
            {
                // Enum templates do not report status bar progress.
                foreach (TemplateReference templateRef in outputProject.EnumTemplates)
                {
                    string templatePath = Path.Combine(Path.Combine(settings.TemplatesPath, outputProject.ProjectBasePath), GetTemplateFile(templateRef, settings.AddInsInfo.SelectedLanguage));

                    TemplateCompiler compiler = GetCompiler(templatePath);
                    Template resultTemplate = GetTemplate(templatePath, compiler);

                    // One render per enum name in the framework's enum table, with its values and
                    // CLR type passed as properties.
                    foreach (string enumType in settings.BusinessFramework.EnumsInfo.Keys)
                    {
                        Vallevan.Metadata.SerializedInfo.EnumInfoString enumInfo = settings.BusinessFramework.EnumInfo(enumType);
                        ArrayList enumValues = enumInfo.EnumValuesList;
                        string enumClrType = enumInfo.ClrType;
                        GenerateTemplateObjectEnum(projectManager, settings, templateRef, tempDirectory, outputProject.ProjectBasePath, enumType, enumClrType, enumValues, settings.BusinessFramework, properties, resultTemplate, outputProject);
                    }

                }
            }
            // Deletes the temporary files that GenerateTemplateObject kept for code-behind files
            // of web-application projects. All other temp files were already deleted right after
            // they were added.
            foreach (string filepath in tempFiles)
            {
                new FileInfo(filepath).Delete();
            }
        }

        /// <summary>
        /// Renders one template for one framework object. It returns without rendering when the
        /// XSD-based condition or the condition over the object's own graph fails.
        /// </summary>
        private void GenerateTemplateObjectFO(IProjectManager projectManager, Settings settings, TemplateReference templateInfo, string templateOutputPath, string baseProjectPath, FrameworkObject frameworkObject, ArrayList properties, Template template, OutputProject outputProject)
        {
            // XPathCondition is evaluated over the object's dataset XSD file, not over in-memory
            // objects; see CheckXPathCondition.
            if (templateInfo.XPathCondition != null && templateInfo.XPathCondition != "" && !CheckXPathCondition(templateInfo.XPathCondition, projectManager, settings, frameworkObject))
            {
                return;
            }

            if (templateInfo.XPathFrameworkObjectCondition != null && templateInfo.XPathFrameworkObjectCondition != "" && !CheckXPathPropertiesCondition(templateInfo.XPathFrameworkObjectCondition, frameworkObject))
            {
                return;
            }

            // The shared list is only appended to. When it is copied into the template's table,
            // later entries overwrite earlier ones with the same name, so the newest
            // FrameworkObject and Level win.
            properties.Add(new PropertyNameValue("FrameworkObject", frameworkObject));
            properties.Add(new PropertyNameValue("Level", frameworkObject.RootLevel));
            // The sub-name is empty, so %SubName% in output names becomes an empty string for
            // whole-object templates.
            GenerateTemplateObject(projectManager, settings, templateInfo, templateOutputPath, frameworkObject.ObjectName, baseProjectPath, properties, "", template, outputProject);
        }

        /// <summary>
        /// Applies a level template to the level tree of one object. The object condition is
        /// checked once, and the XPathCondition is checked per level in
        /// GenerateTemplateObjectLevel.
        /// </summary>
        private void GenerateTemplateObjectLevels(IProjectManager projectManager, Settings settings, TemplateReference templateInfo, string templateOutputPath, string baseProjectPath, FrameworkObject frameworkObject, ArrayList properties, Template template, OutputProject outputProject)
        {
            if (templateInfo.XPathFrameworkObjectCondition != null && templateInfo.XPathFrameworkObjectCondition != "" && !CheckXPathPropertiesCondition(templateInfo.XPathFrameworkObjectCondition, frameworkObject))
            {
                return;
            }

            // The loop starts at the root's children, so the root level itself is never rendered
            // by level templates.
            foreach (Level rootlvl in frameworkObject.RootLevel.LevelItems)
            {
                GenerateTemplateObjectLevel(projectManager, settings, templateInfo, templateOutputPath, baseProjectPath, frameworkObject, properties, rootlvl, template, outputProject);
            }
        }

        /// <summary>
        /// Depth-first walk: a level is rendered, if its condition holds, before its children are
        /// visited.
        /// </summary>
        private void GenerateTemplateObjectLevel(IProjectManager projectManager, Settings settings, TemplateReference templateInfo, string templateOutputPath, string baseProjectPath, FrameworkObject frameworkObject, ArrayList properties, Level lvl, Template template, OutputProject outputProject)
        {
            bool xPathConditionSucceeded = true;

            if (templateInfo.XPathCondition != null && templateInfo.XPathCondition != "")
            {
                // %Name% in the condition is replaced by the level name, so one condition can test
                // each level's own element in the XSD.
                string xPathCondition = templateInfo.XPathCondition.Replace("%Name%", lvl.Name);
                if (!CheckXPathCondition(xPathCondition, projectManager, settings, frameworkObject))
                {
                    xPathConditionSucceeded = false;
                }
            }

            // A failing condition skips only this level. Its children are still visited below and
            // checked against their own names.
            if (xPathConditionSucceeded)
            {
                properties.Add(new PropertyNameValue("FrameworkObject", frameworkObject));
                properties.Add(new PropertyNameValue("Level", lvl));
                // The level name becomes the sub-name, so an output pattern such as
                // "%Name%%SubName%.cs" with object Order and level Lines gives "OrderLines.cs".
                GenerateTemplateObject(projectManager, settings, templateInfo, templateOutputPath, frameworkObject.ObjectName, baseProjectPath, properties, lvl.Name, template, outputProject);

            }

            foreach (Level childLevel in lvl.LevelItems)
            {
                GenerateTemplateObjectLevel(projectManager, settings, templateInfo, templateOutputPath, baseProjectPath, frameworkObject, properties, childLevel, template, outputProject);
            }
        }

        /// <summary>
        /// Renders a template once for the whole framework, together with the full list of selected
        /// objects.
        /// </summary>
        private void GenerateTemplateObjectBF(IProjectManager projectManager, Settings settings, TemplateReference templateInfo, string templateOutputPath, string baseProjectPath, BusinessFramework businessFramework, ArrayList properties, Template template, OutputProject outputProject)
        {
            properties.Add(new PropertyNameValue("BusinessFramework", businessFramework));
            properties.Add(new PropertyNameValue("AddinSelectedObjects", settings.SelectedObjects));
            // The framework namespace is used as the object name, so %Name% and %Namespace%
            // resolve to the same text here.
            GenerateTemplateObject(projectManager, settings, templateInfo, templateOutputPath, businessFramework.Namespace, baseProjectPath, properties, "", template, outputProject);
        }

        /// <summary>
        /// Renders one template for one enum. The enum name is used as the object name, and its CLR
        /// type and values become template properties.
        /// </summary>
        private void GenerateTemplateObjectEnum(IProjectManager projectManager, Settings settings, TemplateReference templateInfo, string templateOutputPath, string baseProjectPath, string enumType, string enumClrType, ArrayList enumInfoStringList, BusinessFramework businessFramework, ArrayList properties, Template template, OutputProject outputProject)
        {
            properties.Add(new PropertyNameValue("EnumType", enumType));
            properties.Add(new PropertyNameValue("EnumClrType", enumClrType));
            properties.Add(new PropertyNameValue("EnumInfoStringList", enumInfoStringList));
            properties.Add(new PropertyNameValue("BusinessFramework", businessFramework));
            GenerateTemplateObject(projectManager, settings, templateInfo, templateOutputPath, enumType, baseProjectPath, properties, "", template, outputProject);
        }

        /// <summary>
        /// Shared end step for every render. It adds the common properties, resolves the output
        /// names, applies conditions and the overwrite rule, renders to a temp file, adds the file
        /// to the project in one of several ways, and may record the startup file.
        /// </summary>
        private void GenerateTemplateObject(IProjectManager projectManager, Settings settings, TemplateReference templateInfo, string templateOutputPath, string vallevanObjectName, string baseProjectPath, ArrayList properties, string subVallevanObjectName, Template template, OutputProject outputProject)
        {

            // These properties are added on every call, so the list gains duplicates. They are
            // harmless because later same-name entries overwrite earlier ones in the table.
            properties.Add(new PropertyNameValue("VallevanOutputProjectName", settings.AddInsInfo.SelectedProjectName));
            properties.Add(new PropertyNameValue("VallevanOutputPath", settings.AddInsInfo.SelectedPath));
            properties.Add(new PropertyNameValue("VallevanOutputLanguage", settings.AddInsInfo.SelectedLanguage));

            // Every property bag entry is exposed to templates under its own name, with its
            // current value.
            foreach (PropertySpec spec in settings.PropertyBag.Properties)
            {
                properties.Add(new PropertyNameValue(spec.Name, settings.PropertyBag[spec.Name]));
            }

            string templateOutputFile = GetTemplateOutputFile(templateInfo, settings.AddInsInfo.SelectedLanguage);
            // The file name has only the placeholders replaced. The file path additionally has the
            // template's output folder prepended, and it is used for the existence check and for
            // replacing old items.
            string templateOutputFileName = GetFileName(vallevanObjectName, templateOutputFile, subVallevanObjectName, settings.BusinessFramework.Namespace);
            string templateOutputFilePath = GetFilePath(vallevanObjectName, templateOutputFile, subVallevanObjectName, settings.BusinessFramework.Namespace, templateInfo.OutputFolder);

            // These conditions are checked after the names are built but before anything is
            // written, so a skipped template leaves no file behind.
            if (templateInfo.XPathPropertiesCondition != null && templateInfo.XPathPropertiesCondition != "" && !CheckXPathPropertiesCondition(templateInfo.XPathPropertiesCondition, settings.PropertyBag.PropertiesValues))
            {
                return;
            }

            if (templateInfo.XPathBusinessFrameworkCondition != null && templateInfo.XPathBusinessFrameworkCondition != "" && !CheckXPathPropertiesCondition(templateInfo.XPathBusinessFrameworkCondition, settings.BusinessFramework))
            {
                return;
            }

            // With Overwrite off, an item already present at the output path is kept, and a
            // message records the skip.
            if (!templateInfo.Overwrite && projectManager.ExistsItemByName(templateOutputFilePath))
            {
                outputWindowManager.WriteOutputString(templateOutputFileName + " is not overwritten because the template´s Overwrite property is false\n");
                return;
            }

            // When the pattern yields no extension, the selected language's extension is appended
            // to both name and path. Example: "%Name%Info" for Order becomes "OrderInfo" plus the
            // C# or VB extension.
            if (new FileInfo(templateOutputFileName).Extension.Length == 0)
            {
                templateOutputFileName += settings.AddInsInfo.SelectedLanguage.DotExtension;
                templateOutputFilePath += settings.AddInsInfo.SelectedLanguage.DotExtension;
            }

            // The temporary path is built by plain concatenation of the temp directory and the
            // file name.
            string tempPath = templateOutputPath + templateOutputFileName;


            outputWindowManager.WriteOutputString("Creating " + templateOutputFileName + " using " + Path.Combine(Path.Combine(settings.TemplatesPath, baseProjectPath), GetTemplateFile(templateInfo, settings.AddInsInfo.SelectedLanguage)) + "\n");

            // The template's property table is emptied before each render, so values from the
            // previous object cannot leak in except through the shared list itself.
            template.CreateEmptyPropertiesTableInTemplate();

            PropertyTable propertiesTable = template.GetTemplateInfo().PropertiesObject;
            foreach (PropertyNameValue prop in properties)
            {
                // The list is copied in order, so for duplicate names the last added value is the
                // one the template sees.
                propertiesTable[prop.Name] = prop.Value;
            }
            template.GetTemplateInfo().PropertiesObject = propertiesTable;

            // The file is written with the add-in's output encoding and overwrites any earlier
            // temp file of the same name.
            using (TextWriter writer = new StreamWriter(tempPath, false, FileUtil.vallevanOutputEncoding))
            {
                template.Render(writer);
            }

            outputWindowManager.WriteOutputString("Adding " + templateOutputFileName + " to project\n");

            bool keepTempFile = false;
            // Code-behind output for web-application projects is not added to the project here.
            // The file is kept in the temp folder until the end of the category pass.
            if (templateInfo.CodeBehindFor != null && outputProject.Type == ProjectType.wap)
            {
                tempFiles.Add(tempPath);
                keepTempFile = true;
            }
            else if (templateInfo.CodeBehindFor != null && outputProject.Type != ProjectType.vbProj && outputProject.Type != ProjectType.csProj)
            {
                // For other non-VB and non-C# project types, the existing item at the code-behind
                // path is removed before the new file is added.
                projectManager.DeleteItem(GetFilePath(vallevanObjectName, templateInfo.CodeBehindFor, subVallevanObjectName, settings.BusinessFramework.Namespace, templateInfo.OutputFolder));

                // The plain add is used for class projects or when the template sets no copy,
                // custom tool or build action. Otherwise those settings are passed along, with
                // CopyToOutput as its numeric value in text form.
                if (outputProject.Type == ProjectType.wap || outputProject.Type == ProjectType.@class || (templateInfo.CopyToOutput == CopyToOutput.donothing && templateInfo.CustomTool.Length == 0 && templateInfo.BuildAction.Length == 0))
                {
                    projectManager.AddFromFileToProject(tempPath, templateInfo.OutputFolder);
                }
                else
                {
                    projectManager.AddFromFileToProject(tempPath, templateInfo.OutputFolder, templateInfo.BuildAction, "", ((int)templateInfo.CopyToOutput).ToString(), templateInfo.CustomTool);
                }
            }
            else if ((templateInfo.CodeBehindFor != null || templateInfo.CopyToOutput != CopyToOutput.donothing ||
                templateInfo.CustomTool.Length != 0 ||
                templateInfo.BuildAction.Length != 0) &&
                settings.UseVSProjectManager &&
                projectManager as ProjectManagerFromFile != null)
            {
                // This branch covers projects built by the file-based manager while VS mode is on,
                // for files that need build settings or a parent file.
                string buildAction = templateInfo.BuildAction;

                // A .resx file with no build action is given EmbeddedResource by default.
                if (buildAction.Length == 0 && tempPath.EndsWith(".resx"))
                    buildAction = "EmbeddedResource";

                string maindependent = "";
                if (templateInfo.CodeBehindFor != null && templateInfo.CodeBehindFor != "")
                {
                    // When VB is selected, a ".cs" parent pattern is rewritten to ".vb" on the
                    // template reference itself. The change persists for every later object
                    // rendered with this template.
                    if (templateInfo.CodeBehindFor.EndsWith(".cs") && settings.AddInsInfo.SelectedLanguage.Id == LanguageId.VisualBasic)
                        templateInfo.CodeBehindFor = templateInfo.CodeBehindFor.Substring(0, templateInfo.CodeBehindFor.Length - 3) + ".vb";

                    // maindependent is the resolved name of the file this output nests under, for
                    // example "Order.aspx.vb" for pattern "%Name%.aspx.vb".
                    maindependent = GetFileName(vallevanObjectName, templateInfo.CodeBehindFor, subVallevanObjectName, settings.BusinessFramework.Namespace);
                }
                
                projectManager.AddFromFileToProject(tempPath, templateInfo.OutputFolder, buildAction, maindependent, ((int)templateInfo.CopyToOutput).ToString(), templateInfo.CustomTool);
            }
            else if (outputProject.Type == ProjectType.wap || outputProject.Type == ProjectType.@class || (templateInfo.CopyToOutput == CopyToOutput.donothing &&
                templateInfo.CustomTool.Length == 0 &&
                templateInfo.BuildAction.Length == 0))
            {
                // With the VS manager and a web, VB or C# project, the file replaces the old item
                // through the VS-specific method, which also receives the language extension.
                if (settings.UseVSProjectManager &&
                    (projectManager as ProjectManagerVS) != null &&
                    (outputProject.Type == ProjectType.wap || outputProject.Type == ProjectType.vbProj || outputProject.Type == ProjectType.csProj))
                {
                    ProjectManagerVS vsProjectManager = (ProjectManagerVS)projectManager;
                    vsProjectManager.AddFromFileToProjectAndRemoveOldFileSystem(tempPath, templateInfo.OutputFolder, templateOutputFilePath, settings.AddInsInfo.SelectedLanguage.DotExtension);
                }
                else
                {
                    projectManager.AddFromFileToProjectAndRemoveOld(tempPath, templateInfo.OutputFolder, templateOutputFilePath);
                }
            }
            else
            {
                // Remaining case: settings exist and no earlier branch matched; the old item is
                // replaced and the copy, custom tool and build action settings are passed.
                projectManager.AddFromFileToProjectAndRemoveOld(tempPath, templateInfo.OutputFolder, templateOutputFilePath, ((int)templateInfo.CopyToOutput).ToString(), templateInfo.CustomTool, templateInfo.BuildAction);
            }

            // The temp file is deleted right away unless it was kept for the code-behind case
            // above.
            if (!keepTempFile)
                new FileInfo(tempPath).Delete();
            // If several templates are flagged as startup, the last one rendered wins for this
            // project.
            if (templateInfo.StartupObject)
            {
                startupObject = templateOutputFileName;
            }

        }

        /// <summary>
        /// Returns a fresh template instance from the compiler; the path is not consulted.
        /// </summary>
        private Template GetTemplate(string templatePath, TemplateCompiler templateCompiler)
        {
            return templateCompiler.CreateInstance();
        }

        /// <summary>
        /// Compiles a template once and caches the compiler under its full path. A cached compiler
        /// is returned without recompiling.
        /// </summary>
        private TemplateCompiler GetCompiler(string templatePath)
        {
            if (compilers[templatePath] != null)
            {
                return (TemplateCompiler)compilers[templatePath];
            }

            TemplateCompiler templateCompiler = new TemplateCompiler(templatePath);
            outputWindowManager.WriteOutputString("Compiling " + templatePath + "\n");
            templateCompiler.Compile();

            // Only error-free compilers are cached. On errors, two message boxes show the path and
            // up to the first ten errors, and null is returned, so the template is compiled again
            // on the next request.
            if (templateCompiler.Errors.Count == 0)
            {
                compilers.Add(templatePath, templateCompiler);
                return templateCompiler;
            }
            else
            {
                MessageBox.Show("Error compiling Template: " + templatePath);
                string errors = "";
                for (int i = 0; i < templateCompiler.Errors.Count && i < 10; i++)
                {
                    errors += templateCompiler.Errors[i].ToString() + "\n";
                }
                MessageBox.Show(errors);
                return null;
            }
        }

        /// <summary>
        /// Evaluates an XPath condition over the framework object's XSD file. It looks in the data
        /// sets (or data adapters) project folder, then in a subfolder derived from the dataset
        /// namespace suffix, and returns false when neither file exists.
        /// </summary>
        private bool CheckXPathCondition(string XPathCondition, IProjectManager projectManager, Settings settings, FrameworkObject frameworkObject)
        {
            // Go to the items used to generate the templates directory
            string filePath = GetDirectoryName(projectManager, settings.DataSetsProject, settings.DataAdaptersProject);
            //Path to the xml file
            filePath = Path.Combine(filePath, frameworkObject.XsdFileName + ".xsd");

            FileInfo xsdFile = new FileInfo(filePath);
            if (!xsdFile.Exists)
            {
                // The fallback turns the namespace suffix into nested folders. Example: suffix
                // "Data.Sets" gives the subfolder "Data\Sets", in which the XSD is then looked up.
                filePath = Path.Combine(GetDirectoryName(projectManager, settings.DataSetsProject, settings.DataAdaptersProject), frameworkObject.PostFixNameSpaceDataSet.Replace(".", "\\"));
                filePath = Path.Combine(filePath, frameworkObject.XsdFileName + ".xsd");
                xsdFile = new FileInfo(filePath);
            }

            if (xsdFile.Exists)
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external resources referenced by the XSD are not fetched while
                // it loads.
                xmlDoc.XmlResolver = null;
                //Load the XML document.
                xmlDoc.Load(new StreamReader(xsdFile.FullName, Encoding.Default));
                // Conditions may use the prefixes xs, dkdata, msprop and user; any other prefix
                // fails when the expression is evaluated.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
                nsmgr.AddNamespace("dkdata", "http://www.vallevan.com/XMLSchema");
                nsmgr.AddNamespace("msprop", "urn:schemas-microsoft-com:xml-msprop");
                nsmgr.AddNamespace("user", "userdata.xsd");

                XPathNavigator nav;
                nav = xmlDoc.CreateNavigator();

                XPathExpression expr;
                expr = nav.Compile(XPathCondition);

                //add the namespace context
                expr.SetContext(nsmgr);
                // A node-set result means true when it has at least one node, and a boolean result
                // is returned as is. Number and string results fall through to false.
                object selectedNodes = nav.Evaluate(expr);
                if (selectedNodes != null && selectedNodes is XPathNodeIterator)
                {
                    XPathNodeIterator iterator = (XPathNodeIterator)selectedNodes;
                    while (iterator.MoveNext())
                    {
                        return true;
                    }
                }
                else if (selectedNodes != null && selectedNodes is bool)
                {
                    return (bool)selectedNodes;
                }
            }
            return false;
        }

        /// <summary>
        /// Evaluates an XPath condition over an arbitrary object graph exposed through
        /// ObjectXPathNavigator. It uses the same result rules as the XSD check: a non-empty
        /// node-set or true passes, anything else fails.
        /// </summary>
        private static bool CheckXPathPropertiesCondition(string XPathPropertiesCondition, object obj)
        {
            XPathNavigator nav = new ObjectXPathNavigator(obj);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nav.NameTable);
            // The oxp prefix is bound so that conditions can refer to that navigator's own
            // namespace.
            nsmgr.AddNamespace("oxp", "urn:ObjectXPathNavigator");
            XPathExpression expr;
            expr = nav.Compile(XPathPropertiesCondition);
            expr.SetContext(nsmgr);
            object selectedNodes = nav.Evaluate(expr);
            if (selectedNodes != null && selectedNodes is XPathNodeIterator)
            {
                XPathNodeIterator iterator = (XPathNodeIterator)selectedNodes;
                while (iterator.MoveNext())
                {
                    return true;
                }
            }
            else if (selectedNodes != null && selectedNodes is bool)
            {
                return (bool)selectedNodes;
            }
            return false;
        }

        /// <summary>
        /// Replaces the three placeholders in order. Example: "%Namespace%.%Name%%SubName%.cs" with
        /// Shop, Order and Lines gives "Shop.OrderLines.cs".
        /// </summary>
        private static string GetFileName(string name, string outputFileName, string subName, string bfNamespace)
        {
            return outputFileName.Replace("%Name%", name).Replace("%SubName%", subName).Replace("%Namespace%", bfNamespace);
        }

        /// <summary>
        /// Prepends the output folder and adds a backslash only when the folder lacks one. Example:
        /// folder "Entities" and "%Name%.cs" for Order give "Entities\Order.cs"; an empty folder
        /// gives just "Order.cs".
        /// </summary>
        private static string GetFilePath(string name, string outputFileName, string subName, string bfNamespace, string outputFileFolder)
        {
            if (outputFileFolder == "")
            {
                return GetFileName(name, outputFileName, subName, bfNamespace);
            }
            else if (outputFileFolder.EndsWith("\\"))
            {
                return outputFileFolder + GetFileName(name, outputFileName, subName, bfNamespace);
            }
            else
            {
                return outputFileFolder + "\\" + GetFileName(name, outputFileName, subName, bfNamespace);
            }
        }

        /// <summary>
        /// Replaces %DefaultName% and then each %property:Name% token with that property's value,
        /// or with the bare property name when the property is unset. Example:
        /// "App.%property:Suffix%" with Suffix "Web" gives "App.Web"; with Suffix unset it gives
        /// "App.Suffix".
        /// </summary>
        private static string GetFileDefaultNameReplace(string name, string outputFileName, Settings settings)
        {
            string result = outputFileName.Replace("%DefaultName%", name);
            int propertyIndex = result.IndexOf("%property:");
            while (propertyIndex != -1)
            {
                int nextProperty = result.IndexOf("%", propertyIndex + 1);
                if (nextProperty != -1)
                {
                    // The offset 10 is the length of "%property:", so the substring is the text
                    // between that prefix and the next "%".
                    string propertyName = result.Substring(propertyIndex + 10, nextProperty - propertyIndex - 10);
                    if (settings.PropertyBag[propertyName] != null)
                    {
                        result = result.Replace("%property:" + propertyName + "%", settings.PropertyBag[propertyName].ToString());
                    }
                    else
                    {
                        result = result.Replace("%property:" + propertyName + "%", propertyName);
                    }
                    // The search restarts at the same index, because the token there was just
                    // replaced and the following text has shifted.
                    propertyIndex = result.IndexOf("%property:", propertyIndex);
                }
                else
                {
                    // A token without a closing "%" is left as is, and the search moves past it.
                    propertyIndex = result.IndexOf("%property:", propertyIndex + 1);
                }
            }
            return result;
        }



        /// <summary>
        /// When the framework targets smart devices, this rewrites C# and VB project types of
        /// projects that support devices to their device variants. It changes the definition
        /// objects themselves, so the change stays for later runs on the same definition.
        /// </summary>
        private void PreprocessOutputProjects(BusinessFramework framework, AddInDefinition definition)
        {
            if (framework.IsSmartDevice)
            {
                foreach (OutputProject outputProject in definition.OutputProjects)
                {
                    if (outputProject.SupportsSmartDevices)
                    {
                        if (outputProject.Type == ProjectType.csProj)
                            outputProject.Type = ProjectType.csSD;

                        else if (outputProject.Type == ProjectType.vbProj)
                            outputProject.Type = ProjectType.vbSD;

                    }

                }
            }
        }

        /// <summary>
        /// True when at least one reference is of the Project kind; the build order in
        /// GenerateAllProjects depends on this split.
        /// </summary>
        private bool OutputProjectHasProjectReferences(OutputProject outputProject)
        {
            if (outputProject.References != null)
            {
                foreach (OutputProjectReference reference in outputProject.References)
                {
                    if (reference.Type == ProjectReference.Project)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a project only when it is flagged for building and was generated. It returns
        /// false only when the VS manager reports that the last build failed; skipped projects
        /// count as success.
        /// </summary>
        private bool BuildOutputProject(OutputProject outputProject, Settings settings)
        {
            if (outputProject.Build && outputProject.ProjectManager != null)
            {
                outputProject.ProjectManager.BuildProject(outputProject.IProject);

                //Só temos de verificar se a compilação foi bem sucedida quando estamos a usar o Visual Studio
                if (settings.UseVSProjectManager && outputProject.ProjectManager is ProjectManagerVS)
                {
                    ProjectManagerVS vsProjectManager = (ProjectManagerVS)outputProject.ProjectManager;
                    if (!vsProjectManager.CheckIfLastBuildSuccess(outputProject.IProject))
                    {
                        return false;
                    }
                }

                // The toolbox step runs only after a build that was not reported as failed.
                if (outputProject.AddToToolBox)
                {
                    outputProject.ProjectManager.AddProjectToToolBox(outputProject.IProject);
                }
            }
            return true;
        }
        /// <summary>
        /// Gets the Vallevan Data sets project Directory or, if the data sets project does not exist, the data access project directory.
        /// </summary>
        /// <returns>Directory name</returns>
        /// <remarks>This routine is used to get the directory of the xsd file when the templates are being processed</remarks>
        private string GetDirectoryName(IProjectManager projectManager, IProject DataSetsProject, IProject DataAdaptersProject)
        {
            // Empty when neither project is set; otherwise the project file's directory with a
            // trailing backslash. The data sets project takes precedence.
            string directoryName = "";
            if (DataSetsProject != null)
            {
                directoryName = Path.GetDirectoryName(projectManager.GetProjectFullName(DataSetsProject)) + "\\";
            }
            else if (DataAdaptersProject != null)
            {
                directoryName = Path.GetDirectoryName(projectManager.GetProjectFullName(DataAdaptersProject)) + "\\";
            }

            return directoryName;
        }

        /// <summary>
        /// Returns the template file of the first language entry matching the selected language id,
        /// or the template's default file when none matches.
        /// </summary>
        private static string GetTemplateFile(TemplateReference template, Language language)
        {
            if (template.TemplatesLanguages != null)
            {
                foreach (TemplateLanguage templateLanguage in template.TemplatesLanguages)
                {
                    if (templateLanguage.Language == language.Id)
                    {
                        return templateLanguage.TemplateFile;
                    }
                }
            }
            return template.TemplateFile;
        }

        /// <summary>
        /// Same lookup as GetTemplateFile, for the output file pattern, so the language-specific
        /// template and output name come from the same entry.
        /// </summary>
        private static string GetTemplateOutputFile(TemplateReference template, Language language)
        {
            if (template.TemplatesLanguages != null)
            {
                foreach (TemplateLanguage templateLanguage in template.TemplatesLanguages)
                {
                    if (templateLanguage.Language == language.Id)
                    {
                        return templateLanguage.OutputFile;
                    }
                }
            }
            return template.OutputFile;
        }

        /// <summary>
        /// Resolves the project name from the NameToUse setting. DefaultName and
        /// DataAccessProjectName both give the data adapters project name, and
        /// DataProviderProjectName prefers the data sets project when one exists.
        /// </summary>
        private static string GetProjectName(Settings settings, OutputProject outputProject)
        {
            switch (outputProject.NameToUse)
            {
                case NameToUse.DataAccessProjectName:
                    return settings.DataAdaptersProject.ProjectName;
                case NameToUse.DataProviderProjectName:
                    if (settings.DataSetsProject != null)
                    {
                        return settings.DataSetsProject.ProjectName;
                    }
                    else
                    {
                        return settings.DataAdaptersProject.ProjectName;
                    }
                case NameToUse.DefaultName:
                    return settings.DataAdaptersProject.ProjectName;
                case NameToUse.Variable:
                    // For Variable, the configured name is a pattern. %Name% and %Namespace%
                    // become the framework namespace, then %DefaultName% becomes the selected
                    // project name and property tokens are filled. Example: "%Namespace%.Web" with
                    // namespace Shop gives "Shop.Web".
                    return GetFileDefaultNameReplace(settings.AddInsInfo.SelectedProjectName, GetFileName(settings.BusinessFramework.Namespace, outputProject.ProjectName, "", settings.BusinessFramework.Namespace), settings);
                case NameToUse.VSProjectName:
                    return settings.AddInsInfo.SelectedProjectName;
                default:
                    throw new ArgumentException("Invalid project name type " + outputProject.NameToUse);
            }
        }

        /// <summary>
        /// Paths of temp files that must outlive one render. The category overload replaces the
        /// list and then deletes these files.
        /// </summary>
        private ArrayList tempFiles = new ArrayList();
        public OutputWindowManager outputWindowManager;
        public StatusBarManager statusBarManager;
        /// <summary>
        /// Template path to compiled TemplateCompiler. Entries live as long as this instance, and
        /// failed compilations are never stored.
        /// </summary>
        Hashtable compilers = new Hashtable();
        /// <summary>
        /// Output file name of the template flagged as startup. It is reset per project in Generate
        /// and read at that project's end.
        /// </summary>
        private string startupObject;

        /// <summary>
        /// Loads and runs a custom action. The action's class setting has the form "class, dll".
        /// The dll is searched in the add-ins bin folder, the templates folder and its Designer
        /// subfolder, each as given and then with ".dll" added; failing all of those it is loaded
        /// by partial name.
        /// </summary>
        public static void RunCustomAction(BaseCustomAction action, _DTE dte, Settings settings, Vallevan.AddIns.Helper.IProjectManager projectManager)
        {
            if (CheckIfRunCustomAction(action, settings))
            {
                string customActionsClassAndDLLName = action.CustomActionsClass;

                // Only the first two comma-separated parts are used. With fewer than two parts an
                // error box is shown and nothing runs.
                string[] customActionsClassAndDLLSplited = customActionsClassAndDLLName.Split(',');
                if (customActionsClassAndDLLSplited.Length < 2)
                {
                    MessageBox.Show("Custom Action Class Property Error.\n", "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string classname = customActionsClassAndDLLSplited[0].Trim();
                string customActionsDLLname = customActionsClassAndDLLSplited[1].Trim();

                // Each step below applies only when the current candidate does not exist. The
                // later steps rebuild the path from the plain dll name, so the ".dll" appended
                // earlier does not carry over.
                string customActionDllPath = Path.Combine(new FileUtil().AddInsBinDirectory, customActionsDLLname);

                if (!File.Exists(customActionDllPath))
                {
                    customActionDllPath = customActionDllPath + ".dll";
                }

                if (!File.Exists(customActionDllPath))
                {
                    customActionDllPath = Path.Combine(settings.TemplatesPath, customActionsDLLname);
                }

                if (!File.Exists(customActionDllPath))
                {
                    customActionDllPath = customActionDllPath + ".dll";
                }

                if (!File.Exists(customActionDllPath))
                {
                    customActionDllPath = Path.Combine(Path.Combine(settings.TemplatesPath, @"Designer\"), customActionsDLLname);
                }

                if (!File.Exists(customActionDllPath))
                {
                    customActionDllPath = customActionDllPath + ".dll";
                }

                Assembly assembly = null;
                // An existing file is loaded through its CodeBase; otherwise the last candidate
                // path is dropped and the plain dll name is loaded by partial name.
                if (File.Exists(customActionDllPath))
                {
                    AssemblyName assemblyName = new AssemblyName();
                    assemblyName.CodeBase = customActionDllPath;
                    assembly = Assembly.Load(assemblyName);
                }

                else
                {
                    assembly = Assembly.LoadWithPartialName(customActionsDLLname);
                }

                if (assembly != null)
                {
                    // The class is created by name from the loaded assembly. A missing type or one
                    // that does not implement IAction is ignored without any message.
                    object obj = assembly.CreateInstance(classname);
                    if (obj is IAction)
                    {
                        IAction actionDll = (IAction)obj;
                        // Before-generation actions can arrive without a manager; a new one
                        // matching the VS or file mode is created, and only the VS one receives
                        // Dte.
                        if (projectManager == null)
                        {
                            if (settings.UseVSProjectManager)
                            {
                                projectManager = new ProjectManagerVS();
                                projectManager.Dte = dte;
                            }
                            else
                            {
                                projectManager = new ProjectManagerFromFile();
                            }

                        }
                        actionDll.Execute(projectManager, settings);
                    }
                }
            }

        }

        /// <summary>
        /// Same two optional conditions as for projects and references: over the property values
        /// and over the business framework. A null or empty condition passes.
        /// </summary>
        private static bool CheckIfRunCustomAction(BaseCustomAction action, Settings settings)
        {
            if (action.XPathPropertiesCondition != null && action.XPathPropertiesCondition != "" && !CheckXPathPropertiesCondition(action.XPathPropertiesCondition, settings.PropertyBag.PropertiesValues))
            {
                return false;
            }
            if (action.XPathBusinessFrameworkCondition != null && action.XPathBusinessFrameworkCondition != "" && !CheckXPathPropertiesCondition(action.XPathBusinessFrameworkCondition, settings.BusinessFramework))
            {
                return false;
            }
            return true;
        }

    }
}
