/*
 * Runs a code-generating add-in against a data-adapter project in the open Visual Studio solution.
 * Both public entry points look up projects by name through DTEHelper, work out the build output
 * folder and load the built assemblies into a BusinessFramework. ExecuteAddIns then lets the user
 * pick an add-in and its settings in a dialog. ExecuteAddInsTemplateProject instead builds an
 * EntryPoint from a template definition file plus the wizard's XML parameters, read by GetMainInfo
 * and GetPropertiesInfo. Both run ExecuteBatch and then PostExecuteBatch, and in a finally block
 * drop the assembly-resolve hook and unload the template engine's AppDomain.
 */
using System;
using System.Windows.Forms;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.AddInsInterface;
using EnvDTE;
using System.IO;
using Vallevan.AddIns.Definition;
using System.Data;
using Vallevan.TemplateProjectRunner;
using Vallevan.Metadata;
using System.DirectoryServices;
using System.Xml;

namespace Vallevan.AddIns.Executer
{
    /// <summary>
    /// Main class for ValleVan Addins execution
    /// </summary>
    [System.Runtime.InteropServices.ProgId("Vallevan.AddIns.Executer2008.Executer")]
    [System.Runtime.InteropServices.Guid("D84F84EA-8177-45c4-A571-8C23C2D56483")]
    public class Executer : IExecuter
    {
        /// <summary>
        /// Created lazily by the first ExecuteAddIns call with that call's smart-device flag, then
        /// reused by every later call on this instance.
        /// </summary>
        private AddInsObjects addInsObjects;

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public Executer()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Execute the addins from a Wizard step
        /// </summary>
        /// <param name="dte">Visual Studio's Domain</param>
        /// <param name="dataAdapterProject">Data Adapter Project name</param>
        /// <param name="DataSetProject">DataSet project name</param>
        /// <param name="multiProject">MultiProject Flag</param>
        /// <param name="vallevanProjectName">ValleVan Project Name</param>
        public void ExecuteAddIns(_DTE dte, string dataAdapterProject, string DataSetProject, bool multiProject, string vallevanProjectName)
        {
            Project dataAdapterDTE = null, dataSetDTE = null, vallevanProject = null;
            BusinessFramework businessFramework = null;
            string fullPath = "";
            bool isMobile = false;
            try
            {
                // Lookup failures are reported with the stack trace and end the call before the
                // cursor is changed.
                dataAdapterDTE = DTEHelper.GetProjectByName(dte, dataAdapterProject);
                vallevanProject = DTEHelper.GetProjectByName(dte, vallevanProjectName);
                // The smart-device flag only matters on the first call, where it shapes the cached
                // addInsObjects.
                isMobile = DTEHelper.IsSmartDeviceProject(dataAdapterDTE);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error executing Addin: " + ex.Message + "\n\n StackTrace: " + ex.StackTrace, "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (addInsObjects == null)
            {
                addInsObjects = new AddInsObjects(isMobile);
            }

            // The saved cursor is put back just before the add-in runs, so the add-in's own
            // windows show the normal cursor.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // A project name that is not found in the solution yields null rather than an
            // exception, so it is checked here.
            if (dataAdapterDTE == null)
            {
                MessageBox.Show("Cannot find " + dataAdapterProject + " Project.", "AddIns Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // dataSetDTE stays null when multiProject is false or the name is not found; the load
            // step below then falls back to the single-assembly constructor.
            if (multiProject)
            {
                dataSetDTE = DTEHelper.GetProjectByName(dte, DataSetProject);
            }


            // DTEHelper.projectsItems is static and shared, so each run starts it afresh.
            DTEHelper.projectsItems = new System.Collections.Hashtable();

            // Plain concatenation, so FullPath must end with a separator: "C:\Proj\" +
            // "bin\Debug\" gives "C:\Proj\bin\Debug\".
            fullPath = dataAdapterDTE.Properties.Item("FullPath").Value.ToString();
            try
            {
                fullPath += dataAdapterDTE.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value.ToString();
            }
            catch
            {
                // If OutputPath cannot be read, the folder is rebuilt from the configuration name,
                // e.g. "C:\Proj\" + "bin\" + "Release" + "\" gives "C:\Proj\bin\Release\".
                fullPath = fullPath + @"bin\" + dataAdapterDTE.ConfigurationManager.ActiveConfiguration.ConfigurationName + @"\";
            }
            // The dialog gets the cached addInsObjects and exposes the chosen add-in and its
            // AddInsInfo through SelectedAddInsInterfaceObject and SelectedInfo.
            AddInNewInformation f = new AddInNewInformation(dte, dataAdapterDTE, dataSetDTE, addInsObjects);
            f.ShowDialog();

            // Closing the dialog with anything other than OK ends the call before any assembly is
            // loaded.
            if (f.DialogResult != DialogResult.OK)
                return;

            try
            {
                string pathDataAdapter = Path.Combine(fullPath, dataAdapterDTE.Properties.Item("OutputFileName").Value.ToString());
                if (multiProject && dataSetDTE != null)
                {
                    string pathDataSet = fullPath + dataSetDTE.Properties.Item("OutputFileName").Value.ToString();
                    // Each assembly is loaded by its bare name and folder, e.g.
                    // "C:\Proj\bin\Debug\Data.dll" becomes "Data" in "C:\Proj\bin\Debug".
                    businessFramework = new BusinessFramework(ReflectionHelper.LoadLocalAssembly(Path.GetFileNameWithoutExtension(pathDataAdapter), Path.GetDirectoryName(pathDataAdapter)), ReflectionHelper.LoadLocalAssembly(Path.GetFileNameWithoutExtension(pathDataSet), Path.GetDirectoryName(pathDataSet)), true, pathDataAdapter, pathDataSet);
                }
                else
                {
                    businessFramework = new BusinessFramework(ReflectionHelper.LoadLocalAssembly(Path.GetFileNameWithoutExtension(pathDataAdapter), Path.GetDirectoryName(pathDataAdapter)), true, pathDataAdapter);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error executing Addin: " + e.Message + "\n", "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                IAddInsInterface addIn = f.SelectedAddInsInterfaceObject;
                Cursor.Current = currentCursor;
                // ExecuteBatch gets the loaded BusinessFramework; PostExecuteBatch runs only if
                // ExecuteBatch returned without throwing.
                addIn.ExecuteBatch(dte, dataAdapterDTE, businessFramework, f.SelectedInfo, dataSetDTE, vallevanProject);
                addIn.PostExecuteBatch(dte, dataAdapterDTE, f.SelectedInfo, dataSetDTE, vallevanProject);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error executing Addin: " + ex.Message + "\n\n" + ex.StackTrace, "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                businessFramework.RemoveAssemblyResolve();
            }
            finally
            {
                // Runs on success and on failure, so the resolve hook never outlives the run and
                // the template engine's AppDomain is unloaded each time.
                businessFramework.RemoveAssemblyResolve();
                Jalnora.TemplateEngine.AppDomainLoader.Unload();
            }
        }

        /// <summary>
        /// Execute an addin's class from a external source
        /// </summary>
        /// <param name="dte"></param>
        /// <param name="addinFullPath">Assembly's Full Path</param>
        /// <param name="addinClassName">Class Full Name</param>
        public void ExecuteDirect(_DTE dte, string addinFullPath, string addinClassName)
        {
        }

        /// <summary>
        /// Execute template project from a Wizard step
        /// </summary>
        /// <param name="dte">Visual Studio's Domain</param>
        /// <param name="dataAdapterProject">Data Adapter Project name</param>
        /// <param name="DataSetProject">DataSet project name</param>
        /// <param name="multiProject">MultiProject Flag</param>
        /// <param name="vallevanProjectName">ValleVan Project Name</param>
        /// <param name="AddInsDefinitionFile">Add In's definition file</param>
        /// <param name="parameters">Parameters generated in the wizard step</param>
        public void ExecuteAddInsTemplateProject(_DTE dte, string dataAdapterProject, string DataSetProject, bool multiProject, string vallevanProjectName, string AddInsDefinitionFile, string parameters)
        {
            // Refuses to run while the IDE is in debug mode.
            if (dte.Mode == vsIDEMode.vsIDEModeDebug)
            {
                MessageBox.Show("Cannot run add-in in debug mode", "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Project dataAdapterDTE = null, dataSetDTE = null, vallevanProject = null;
            BusinessFramework businessFramework = null;
            string fullPath = "";
            AddInsInfo info = null;
            try
            {
                // Unlike ExecuteAddIns, this path neither checks for a smart-device project nor
                // touches addInsObjects.
                dataAdapterDTE = DTEHelper.GetProjectByName(dte, dataAdapterProject);
                vallevanProject = DTEHelper.GetProjectByName(dte, vallevanProjectName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error executing Addin: " + ex.Message + "\n\n StackTrace: " + ex.StackTrace, "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (dataAdapterDTE == null)
            {
                MessageBox.Show("Cannot find " + dataAdapterProject + " Project.", "AddIns Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (multiProject)
            {
                dataSetDTE = DTEHelper.GetProjectByName(dte, DataSetProject);
            }

            DTEHelper.projectsItems = new System.Collections.Hashtable();

            // Same output-folder rule as ExecuteAddIns: FullPath plus OutputPath, or
            // bin\<configuration>\ when OutputPath cannot be read.
            fullPath = dataAdapterDTE.Properties.Item("FullPath").Value.ToString();
            try
            {
                fullPath += dataAdapterDTE.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value.ToString();
            }
            catch
            {
                fullPath = fullPath + @"bin\" + dataAdapterDTE.ConfigurationManager.ActiveConfiguration.ConfigurationName + @"\";
            }

            try
            {
                string pathDataAdapter = Path.Combine(fullPath, dataAdapterDTE.Properties.Item("OutputFileName").Value.ToString());
                if (multiProject && dataSetDTE != null)
                {
                    string pathDataSet = fullPath + dataSetDTE.Properties.Item("OutputFileName").Value.ToString();
                    businessFramework = new BusinessFramework(ReflectionHelper.LoadLocalAssembly(Path.GetFileNameWithoutExtension(pathDataAdapter), Path.GetDirectoryName(pathDataAdapter)), ReflectionHelper.LoadLocalAssembly(Path.GetFileNameWithoutExtension(pathDataSet), Path.GetDirectoryName(pathDataSet)), true, pathDataAdapter, pathDataSet);
                }
                else
                    businessFramework = new BusinessFramework(ReflectionHelper.LoadLocalAssembly(Path.GetFileNameWithoutExtension(pathDataAdapter), Path.GetDirectoryName(pathDataAdapter)), true, pathDataAdapter);

                // Layouts and set-prompt relations are only loaded on this path, after the
                // assemblies, because both work on the loaded framework.
                string projectPath = DTEHelper.GetProjectPath(dataAdapterDTE);
                businessFramework.LoadObjectsLayouts(projectPath);
                businessFramework.LoadObjectsSetPromptsRelations();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error executing Addin: " + ex.Message + "\n StackTrace: " + ex.StackTrace, "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The constructor itself may have thrown, leaving businessFramework null, so the
                // hook is removed only if it exists.
                if (businessFramework != null)
                    businessFramework.RemoveAssemblyResolve();
                return;
            }

            try
            {
                // The EntryPoint is the add-in; it is handed to ExecuteBatch through
                // IAddInsInterface below.
                EntryPoint addin = new EntryPoint();
                // The comparison is case-sensitive, so "Orders" becomes "Orders.dktp" while
                // "Orders.DKTP" becomes "Orders.DKTP.dktp".
                if (!AddInsDefinitionFile.EndsWith(".dktp"))   // If has not extension, try to add it
                    AddInsDefinitionFile += ".dktp";

                // A name that is not an existing file is looked up under AddInsDataDirectory, e.g.
                // "Orders.dktp" resolves to "<data dir>\TemplateProjects\Orders.dktp".
                string definitionFilePath = File.Exists(AddInsDefinitionFile) ? AddInsDefinitionFile : Path.Combine(Path.Combine(new FileUtil().AddInsDataDirectory, @"TemplateProjects\"), AddInsDefinitionFile);
                // The designer folder sits next to the definition file and is named after it, e.g.
                // "...\TemplateProjects\Orders.dktp" gives
                // "...\TemplateProjects\Orders\Designer\".
                string designerPath = Path.Combine(Path.GetDirectoryName(definitionFilePath), Path.GetFileNameWithoutExtension(definitionFilePath) + @"\Designer\");
                // These registrations let TypeLoader.GetType in GetPropertiesInfo resolve property
                // types from designer assemblies and the helper assembly.
                TypeLoader.AddAssemblies(designerPath);  // Add designer's path for it's assemblies
                TypeLoader.AddAssembly(new FileUtil().GetType().Assembly); // Add Addins.Helper assembly

                // If has no absolute path, set to addins path
                if (!File.Exists(AddInsDefinitionFile))
                {
                    string addinsTemplatesPath = Path.Combine(new FileUtil().AddInsDataDirectory, @"TemplateProjects\");
                    addin.SetAddinDefinitionFile(Path.Combine(addinsTemplatesPath, AddInsDefinitionFile));
                }
                else
                    addin.SetAddinDefinitionFile(AddInsDefinitionFile);

                // Must follow SetAddinDefinitionFile, since both readers use the add-in's Name,
                // ProjectTypes and PropertyTableObject; GetMainInfo adds the language property
                // before GetPropertiesInfo sets the rest.
                info = GetMainInfo(dte, parameters, dataAdapterDTE, addin);
                GetPropertiesInfo(parameters, addin);

                IAddInsInterface addIn = addin;
                Cursor.Current = currentCursor;
                addIn.ExecuteBatch(dte, dataAdapterDTE, businessFramework, info, dataSetDTE, vallevanProject);
                addIn.PostExecuteBatch(dte, dataAdapterDTE, info, dataSetDTE, vallevanProject);
            }
            catch (Exception ex)
            {
                // Failures are only reported; the finally block still cleans up and the method
                // then returns normally.
                MessageBox.Show("Error executing Addin: " + ex.Message + "\n\n" + ex.StackTrace, "ValleVan Addins", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // businessFramework cannot be null here, because a failed load returned from the
                // earlier catch.
                businessFramework.RemoveAssemblyResolve();
                Jalnora.TemplateEngine.AppDomainLoader.Unload();
            }

            // Drops the framework and forces a collection once the AppDomain has been unloaded.
            businessFramework = null;
            GC.Collect();
        }

        /// <summary>
        /// Reads /Parameters/Info (Name, Language, OutputPath, RunningSet) into a new AddInsInfo. A
        /// missing node throws a NullReferenceException, which reaches the caller's catch.
        /// </summary>
        private AddInsInfo GetMainInfo(_DTE dte, string parameters, Project sourceProject, EntryPoint addin)
        {
            XmlDocument parametersDoc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities referenced
            // by the XML.
            parametersDoc.XmlResolver = null;
            parametersDoc.LoadXml(parameters);

            XmlNode infoNode = parametersDoc.SelectSingleNode(@"/Parameters/Info");
            XmlNode nameNode = infoNode.SelectSingleNode("Name");
            string name = nameNode.InnerText;
            XmlNode languageNode = infoNode.SelectSingleNode("Language");
            // Language is an index into GetAvailableLanguages: "0" picks the first entry, and an
            // out-of-range value throws.
            int languageIndex = int.Parse(languageNode.InnerText);
            XmlNode pathNode = infoNode.SelectSingleNode("OutputPath");
            string path = pathNode.InnerText;
            XmlNode runningSetNode = infoNode.SelectSingleNode("RunningSet");
            string runningSet = runningSetNode.InnerText;

            AddInsInfo info = new AddInsInfo();
            info.SelectedLanguage = Jalnora.Template.Helper.Language.GetAvailableLanguages()[languageIndex];
            // The language is added as a typed property before the template properties are read,
            // so templates can read "VallevanOutputLanguage" like any other property.
            Jalnora.Helper.PropertySpec langProp = new Jalnora.Helper.PropertySpec("VallevanOutputLanguage", info.SelectedLanguage.GetType(), "", "");
            addin.PropertyTableObject.Properties.Add(langProp);
            addin.PropertyTableObject["VallevanOutputLanguage"] = info.SelectedLanguage;

            // Records whether the output path was defaulted; a free project name is only searched
            // for in that case.
            bool isDefaulOutPath = false;
            // A blank or whitespace-only path falls back to the project's default path for this
            // add-in's project type.
            if (path.Trim().Length == 0)
            {
                info.SelectedPath = DTEHelper.GetDefaultProjectPath(sourceProject, addin.ProjectTypes);
                isDefaulOutPath = true;
            }
            else if ((addin.ProjectTypes == ProjectType.WinForm || addin.ProjectTypes == ProjectType.WinFormSmartDevice) && !Directory.Exists(path))
            {
                info.SelectedPath = DTEHelper.GetDefaultProjectPath(sourceProject, addin.ProjectTypes);
                isDefaulOutPath = true;
            }
            else
                info.SelectedPath = path;

            info.SelectedProjectName = name;
            // A blank name becomes the add-in's own name, and with a defaulted path a numeric
            // suffix is added until the name is free.
            if (info.SelectedProjectName.Trim().Length == 0)
            {
                info.SelectedProjectName = addin.Name;
                if (isDefaulOutPath)
                {
                    // Any exception in the name search, such as a failed IIS query, leaves the
                    // name as it stood at that moment.
                    try
                    {
                        if (addin.ProjectTypes == ProjectType.WebService || addin.ProjectTypes == ProjectType.WebSite)
                        {
                            DirectoryEntries vdirs = GetVirtualDirectories(info.SelectedPath);
                            string _path = info.SelectedPath + info.SelectedProjectName;
                            if (!_path.EndsWith(@"/") && _path.Contains(@"/"))
                                _path += @"/";
                            else if (!_path.EndsWith(@"\") && _path.Contains(@"\"))
                                _path += @"\";

                            // Renaming continues while no loaded project has that name or path and
                            // a virtual directory with that name exists: "Orders" becomes
                            // "Orders1", then "Orders2", and so on.
                            if (DTEHelper.GetProjectByName(dte, info.SelectedProjectName) == null && DTEHelper.GetProjectByName(dte, _path) == null && FindInDirectories(vdirs, info.SelectedProjectName))
                            {
                                int count = 1;
                                while (DTEHelper.GetProjectByName(dte, info.SelectedProjectName) == null && DTEHelper.GetProjectByName(dte, _path) == null && DTEHelper.GetProjectByName(dte, _path) == null && FindInDirectories(vdirs, info.SelectedProjectName))
                                {
                                    info.SelectedProjectName = addin.Name + count.ToString();
                                    _path = info.SelectedPath + info.SelectedProjectName;
                                    if (!_path.EndsWith(@"/") && _path.Contains(@"/"))
                                        _path += @"/";
                                    else if (!_path.EndsWith(@"\") && _path.Contains(@"\"))
                                        _path += @"\";
                                    count++;
                                }
                            }
                        }
                        else
                        {
                            // Outside the web types, the clash test is a folder of that name under
                            // the selected path, e.g. "C:\Out\Orders" existing turns "Orders" into
                            // "Orders1".
                            if (DTEHelper.GetProjectByName(dte, info.SelectedProjectName) == null && Directory.Exists(Path.Combine(info.SelectedPath, info.SelectedProjectName)))
                            {
                                int count = 1;
                                while (DTEHelper.GetProjectByName(dte, info.SelectedProjectName) == null && Directory.Exists(Path.Combine(info.SelectedPath, info.SelectedProjectName)))
                                {
                                    info.SelectedProjectName = addin.Name + count.ToString();
                                    count++;
                                }
                            }
                        }
                    }
                    catch { }
                }
            }

            // RunningSet is copied through unchanged.
            info.RunningSet = runningSet;

            return info;
        }

        private DirectoryEntries GetVirtualDirectories(string uriServer)
        {
            Uri uri = new Uri(uriServer);
            DirectoryEntry directoryEntry = new DirectoryEntry("IIS://" + uri.Host + @"/W3SVC/1");
            DirectoryEntry vdEntry = directoryEntry.Children.Find("Root", "IIsWebVirtualDir");
            return vdEntry.Children;
        }

        /// <summary>
        /// Linear scan with an exact, case-sensitive match on the entry name.
        /// </summary>
        private bool FindInDirectories(DirectoryEntries entries, string directoryName)
        {
            foreach (DirectoryEntry item in entries)
            {
                if (item.Name == directoryName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fills add-in properties from two parts of the wizard XML: values for properties the
        /// add-in already defines, taken from the embedded designer document, then new typed
        /// properties listed under ModelProperties.
        /// </summary>
        private void GetPropertiesInfo(string parameters, EntryPoint addin)
        {
            XmlDocument parametersDoc = new XmlDocument();
            parametersDoc.XmlResolver = null;
            parametersDoc.LoadXml(parameters);

            // ModelProperties
            XmlNode dataNode = parametersDoc.SelectSingleNode(@"/Parameters/Data");
            // A missing Data node throws; an empty one skips the designer values.
            if (dataNode.InnerText.Trim().Length > 0)
            {
                XmlDocument designerDoc = new XmlDocument();
                designerDoc.XmlResolver = null;
                // The Data node's text is itself an XML document, parsed separately with the same
                // resolver setting.
                designerDoc.LoadXml(dataNode.InnerText);
                XmlNode propertiesNode = designerDoc.SelectSingleNode(@"ObjectMetadata/Properties");

                if (propertiesNode != null)
                {
                    // Only properties whose IsDefault attribute is exactly 'false' are applied, so
                    // default values leave the add-in's own defaults untouched.
                    XmlNodeList propNodeList = propertiesNode.SelectNodes("Property[@IsDefault='false']");
                    foreach (Jalnora.Helper.PropertySpec item in addin.PropertyTableObject.Properties)
                    {
                        foreach (XmlNode node in propNodeList)
                        {
                            string name = node.Attributes["Name"].Value;
                            // Designer names carry the add-in name as a prefix; the text after the
                            // last dot is the property name, e.g. "Orders.Title" matches the spec
                            // "Title".
                            if (name.StartsWith(addin.Name))
                            {
                                int index = name.LastIndexOf(".");
                                name = name.Substring(index + 1);
                                if (item.Name == name)
                                {
                                    XmlNode valueNode = node.SelectSingleNode("Value");
                                    string value = valueNode.InnerText;
                                    Type type = TypeLoader.GetType(item.TypeName);
                                    // The string value is converted to the spec's type, and the
                                    // inner loop stops at the first matching node for that spec.
                                    addin.PropertyTableObject[item.Name] = PropertiesManager.ConvertStringToTyped(value, type);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Model properties
            XmlNode modelPropsNode = parametersDoc.SelectSingleNode(@"/Parameters/ModelProperties");
            // An empty ModelProperties node adds nothing; a missing one throws.
            if (modelPropsNode.InnerXml.Trim().Length > 0)
            {
                XmlNodeList propNodesList = modelPropsNode.SelectNodes("Property");
                foreach (XmlNode item in propNodesList)
                {
                    string name = item.Attributes["Name"].Value;
                    string type = item.Attributes["Type"].Value;
                    XmlNode valueNode = item.SelectSingleNode("Value");
                    string value = valueNode.InnerText;
                    
                    // Each entry declares its own type name, resolved through the assemblies
                    // registered before this call, and becomes a new property whose value is
                    // converted to that type.
                    Type t = TypeLoader.GetType(type);
                    Jalnora.Helper.PropertySpec prop = new Jalnora.Helper.PropertySpec(name, t, "", "");
                    addin.PropertyTableObject.Properties.Add(prop);
                    addin.PropertyTableObject[name] = PropertiesManager.ConvertStringToTyped(value, t);
                }
            }

        }

        #endregion
    }
}
