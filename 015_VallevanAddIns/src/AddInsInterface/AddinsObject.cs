/*
 * Finds add-in classes by loading each DLL in the add-ins bin directory and creating an instance
 * of every type that implements IAddInsInterface. Each accepted instance becomes a serializable
 * AddInsObject entry holding its name, description, class, file and, for project templates, a
 * definition file. The first type that also implements IAddInProject is expanded into one entry
 * per .dktp file in the TemplateProjects data folder. AddAddIn filters every entry by whether the
 * target is a smart-device project. GetAddInsInstance later rebuilds a live instance from an
 * entry, possibly read back from XML through the string constructor.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Vallevan.Metadata;
using System.Runtime.InteropServices;
using Vallevan.AddIns.Helper;

namespace Vallevan.AddIns.AddInsInterface
{
    /// <summary>
    /// Description of AddinsObject.
    /// </summary>
    [XmlRoot(ElementName = "AddIns")]
    public class AddInsObjects
    {
        /// <summary>
        /// Serialized as repeated AddIn elements under the AddIns root, so the discovery
        /// constructor and the XML constructor produce and read the same shape.
        /// </summary>
        [XmlElement(ElementName = "AddIn")]
        public AddInsObject[] objects;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one runs a full discovery
        /// as for a non-smart-device project.
        /// </summary>
        public AddInsObjects()
            : this(false)
        {
        }

        /// <summary>
        /// Only the top level of AddInsBinDirectory is scanned. Accepted entries are gathered in an
        /// ArrayList and then copied into the typed array.
        /// </summary>
        public AddInsObjects(bool isSmartDeviceProject)
        {
            string sPath;
            string[] list;

            sPath = new FileUtil().AddInsBinDirectory;
            ArrayList addObjs = new ArrayList();
            int numInterfaces = 0;
            list = Directory.GetFiles(sPath, "*.dll");
            AddToObjects(list, sPath, addObjs, ref numInterfaces, isSmartDeviceProject);

            // The copy into an AddInsObject[] lets XmlSerializer handle the field as a typed
            // array.
            AddInsObject[] temp = new AddInsObject[addObjs.Count];
            int i = 0;
            foreach (AddInsObject ao in addObjs)
            {
                temp[i] = ao;
                i++;
            }

            this.objects = temp;
        }

        private void AddToObjects(string[] list, string sPath, ArrayList addObjs, ref int numInterfaces, bool isSmartDeviceProject)
        {
            // Local to one scan, so template expansion happens for only the first IAddInProject
            // type across all assemblies in the directory.
            bool projectFileFound = false;
            //We add the first of the ProjectTemplates found.
            foreach (string file in list)
            {
                try
                {
                    // Listed library assemblies are skipped by a case-sensitive suffix match on
                    // the full path.
                    if (!file.EndsWith("shdocvw.dll") &&
                         !file.EndsWith("Vallevan.Infragictics.Web.Controls.dll") &&
                        !file.EndsWith("Jalnora.Template.Helper.dll") &&
                        !file.EndsWith("Jalnora.Template.Base.dll") &&
                        !file.EndsWith("Jalnora.Template.Parser.dll") &&
                        !file.EndsWith("ValleVan.Metadata.dll") &&
                        !file.EndsWith("Jalnora.Common.Properties.dll"))
                    {
                        // The assembly is loaded from its file path. If GetTypes or any later step
                        // throws, the catch below abandons the rest of this file, but entries
                        // already added from it stay in the list.
                        AssemblyName assemblyName = new AssemblyName();
                        assemblyName.CodeBase = file;
                        Assembly assembly = Assembly.Load(assemblyName);
                        Type[] types = assembly.GetTypes();
                        foreach (Type type in types)
                        {
                            //Is this a property add in?
                            Type[] interfaces = type.FindInterfaces(Module.FilterTypeNameIgnoreCase, "IAddInsInterface");
                            if (interfaces.Length > 0)
                            {
                                Type[] interfacesProjectTemplate = type.FindInterfaces(Module.FilterTypeNameIgnoreCase, "IAddInProject");
                                // Once projectFileFound is set, later IAddInProject types take the
                                // else branch and get one plain entry with no project file.
                                if (interfacesProjectTemplate.Length > 0 && !projectFileFound)
                                {
                                    // Add Addins from Project templates
                                    string projectTemplateDir = Path.Combine(new FileUtil().AddInsDataDirectory, "TemplateProjects\\");
                                    // If the folder has no .dktp files, no template entries are
                                    // made, but projectFileFound is still set below. If the folder
                                    // is missing, GetFiles throws and the rest of the assembly is
                                    // skipped.
                                    string[] projectFiles = Directory.GetFiles(projectTemplateDir, "*.dktp");
                                    foreach (string dllProjectFile in projectFiles)
                                    {
                                        AddInsObject o = new AddInsObject();
                                        // A fresh instance is made for each definition file.
                                        // SetAddinDefinitionFile runs before Name and Description
                                        // are read, so each entry takes its text from the instance
                                        // configured with that file.
                                        object obj = assembly.CreateInstance(type.FullName);
                                        if (obj is IAddInProject)
                                        {
                                            IAddInProject templateProject = (IAddInProject)obj;
                                            templateProject.SetAddinDefinitionFile(dllProjectFile);
                                            IAddInsInterface iobj = (IAddInsInterface)obj;

                                            #region Smart devices
                                            bool supportsSmartDevices = iobj.SupportsSmartDevices;
                                            #endregion

                                            o.Name = iobj.Name.Trim();
                                            o.Description = iobj.Description;
                                            o.Class = type.FullName;
                                            o.File = Path.GetFileName(file);
                                            // Recorded so GetAddInsInstance can apply the same
                                            // definition file again when it recreates the
                                            // instance.
                                            o.HasProjectFile = true;
                                            o.ProjectFile = dllProjectFile;
                                            AddAddIn(obj, o, addObjs, ref numInterfaces, isSmartDeviceProject, supportsSmartDevices);

                                        }
                                    }
                                    projectFileFound = true;
                                }
                                else
                                {
                                    AddInsObject o = new AddInsObject();
                                    object obj =
                                        assembly.CreateInstance(type.FullName);
                                    // A null Name makes Trim throw, which ends processing of this
                                    // file through the catch.
                                    IAddInsInterface iobj = (IAddInsInterface)obj;

                                    #region Smart devices
                                    bool supportsSmartDevices = iobj.SupportsSmartDevices;
                                    #endregion

                                    o.Name = iobj.Name.Trim();
                                    o.Description = iobj.Description;
                                    o.Class = type.FullName;
                                    o.File = Path.GetFileName(file);
                                    AddAddIn(obj, o, addObjs, ref numInterfaces, isSmartDeviceProject, supportsSmartDevices);
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure is reported for that DLL only, and the loop goes on to the next
                    // file. The inner message is appended when present, for example when a
                    // constructor call through reflection threw.
                    if (ex.InnerException != null)
                    {
                        MessageBox.Show(ex.Message + " loading interfaces in " + file + " " + ex.InnerException.Message, "ValleVan Addins",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message + " loading interfaces in " + file + "  ", "ValleVan Addins",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// For a smart-device project, an entry is kept if its configuration is PocketPC or
        /// SmartPhone, or if SupportsSmartDevices is true. Otherwise an entry is kept only when its
        /// configuration is neither of those. For example, an add-in configured as ClassLibrary
        /// with SupportsSmartDevices true appears in both lists.
        /// </summary>
        private void AddAddIn(object obj, AddInsObject addObj, ArrayList addObjs, ref int numInterfaces, bool isSmartDeviceProject, bool supportsSmartDevices)
        {
            //check if it's an Add-In Interface
            if (obj is IAddInsInterface)
            {
                IAddInsInterface iobj = (IAddInsInterface)obj;
                if (isSmartDeviceProject)
                {
                    //Check if it's supported only by smart device, then it's shown. 

                    if (CheckIfSmartDevice(iobj) || supportsSmartDevices)
                    {
                        addObjs.Add(addObj);
                        numInterfaces++;
                    }
                }
                else
                {
                    // Check if it isn't supported by Smart Devices, then it's not shown
                    if (!(CheckIfSmartDevice(iobj)))
                    {
                        addObjs.Add(addObj);
                        numInterfaces++;
                    }
                }
            }
        }

        private bool CheckIfSmartDevice(IAddInsInterface addInsInterfaceObject)
        {
            // Exact equality: only a ProjectTypes value equal to PocketPC or to SmartPhone counts
            // as smart-device.
            if (addInsInterfaceObject.AddinConfiguration.ProjectTypes == ProjectType.PocketPC
                || addInsInterfaceObject.AddinConfiguration.ProjectTypes == ProjectType.SmartPhone)
            {
                return true;
            }
            return false;
        }

        public AddInsObjects(string xmlPath)
        {
            try
            {
                // Deserializing creates the result through the parameterless constructor, which
                // runs discovery first. Its objects are then replaced by the AddIn elements from
                // the file.
                XmlSerializer xmlS = new XmlSerializer(this.GetType());
                StreamReader sr = new StreamReader(xmlPath);
                object ot = xmlS.Deserialize(sr);


                this.objects = ((AddInsObjects)ot).objects;
                sr.Close();

            }
            catch (Exception exc)
            {
                // On failure a message is shown and objects stays null.
                MessageBox.Show(exc.Message);
            }
        }
    }



    /// <summary>
    /// Description of AddinsObject.
    /// </summary>
    public class AddInsObject
    {

        /// <summary>
        /// XmlSerializer writes public members, so these values are serialized through the public
        /// properties below, whose names match these element names.
        /// </summary>
        [XmlElement(ElementName = "Name")]
        private string _name;
        [XmlElement(ElementName = "Description")]
        private string _description;
        [XmlElement(ElementName = "Class")]
        private string _className;
        [XmlElement(ElementName = "File")]
        private string _file;
        /// <summary>
        /// Written and read through the ProjectFile and HasProjectFile public properties, so the
        /// template link survives the XML round trip.
        /// </summary>
        private string m_ProjectFile;
        private bool m_HasProjectFile;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Class
        {
            get { return _className; }
            set { _className = value; }
        }
        public string File
        {
            get { return _file; }
            set { _file = value; }
        }

        public string ProjectFile
        {
            get { return m_ProjectFile; }
            set { m_ProjectFile = value; }
        }
        public bool HasProjectFile
        {
            get { return m_HasProjectFile; }
            set { m_HasProjectFile = value; }
        }



        public IAddInsInterface GetAddInsInstance()
        {
            try
            {
                object obj = null;
                string sPath = new FileUtil().AddInsBinDirectory;
                // Plain concatenation, so AddInsBinDirectory must end with a path separator for
                // File to resolve.
                string dllFile =  sPath+File;
                obj = ReflectionHelper.GetInstance(dllFile, this.Class);

                // Applies the stored definition file again so the new instance matches the entry
                // it was listed under.
                if (HasProjectFile && obj is IAddInProject)
                {

                    IAddInProject templateProject = (IAddInProject)obj;
                    templateProject.SetAddinDefinitionFile(this.ProjectFile);
                }

                // Any exception, including a failed cast when the object does not implement
                // IAddInsInterface, is shown in a message box and turned into a null return.
                return (IAddInsInterface)obj;
            }
            catch (Exception exc)
            {
                MessageBox.Show(" Error Creating AddIn instance:" + exc.Message);
                return null;
            }
        }

    }

}
