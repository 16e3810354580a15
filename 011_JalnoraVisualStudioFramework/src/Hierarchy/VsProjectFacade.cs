/*
 * Wraps a Visual Studio project hierarchy so files can be checked, added to it and removed from
 * it, and listens to that hierarchy's events for as long as the object lives. Both constructors go
 * through InitializeFromHierarchy, which subscribes this object to hierarchy events and keeps the
 * cookie that Dispose later uses to unsubscribe. While AddExistingFiles runs, AddItem raises
 * OnItemAdded as items arrive; that handler fills itemsToDelete and xsdFiles, and AddExistingFiles
 * removes the collected items once the add succeeds. GetNewFiles reads the project file from disk,
 * and UpdateDataSetNamespace edits namespaces through the automation code model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.Contracts;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using System.IO;
using Microsoft.VisualStudio;
using System.Xml;
using System.Text;

namespace Jalnora.VisualStudio.Framework.Hierarchy
{
    public class VsProjectFacade : IVsHierarchyEvents, IDisposable
    {
        #region Fields

        /// <summary>
        /// Set by an "as" cast, so it is null when the hierarchy does not implement IVsProject3;
        /// lookups, adds and removals all go through it.
        /// </summary>
        protected IVsProject3 project;
        private IVsHierarchy hierarchy;
        protected Project automationProject;
        /// <summary>
        /// Returned by AdviseHierarchyEvents and needed by Dispose to unadvise the same
        /// subscription.
        /// </summary>
        private uint cookie;
        private bool bDisposed;

        /// <summary>
        /// Maps the path of each .xsd item reported by OnItemAdded to its item id; a repeated path
        /// keeps the latest id.
        /// </summary>
        Dictionary<string, uint> xsdFiles = new Dictionary<string, uint>();

        /// <summary>
        /// Files added to the project that will be deleted afterward.
        /// </summary>
        private List<uint> itemsToDelete = new List<uint>();

        #endregion

        #region Construction

        /// <summary>
        /// Only this constructor sets automationProject, which GetNewFiles and
        /// UpdateDataSetNamespace read.
        /// </summary>
        public VsProjectFacade(Project project)
        {
            automationProject = project;
            IVsHierarchy hierarchy = VsHelper.ToHierarchy(project);
            InitializeFromHierarchy(hierarchy);
        }

        private void InitializeFromHierarchy(IVsHierarchy hierarchy)
        {
            this.hierarchy = hierarchy;
            this.hierarchy.AdviseHierarchyEvents(this, out cookie);
            project = this.hierarchy as IVsProject3;
        }

        public VsProjectFacade(IVsHierarchy hierarchy)
        {
            InitializeFromHierarchy(hierarchy);
        }

        #endregion

        #region Implementation

        public bool IsDocumentInProject(string file)
        {
            // Check if the file is already included.
            uint pitemid;
            return LocateItem(file, out pitemid);
        }

        /// <summary>
        /// Asks the project with standard priority; pFound equal to 1 means the file is in the
        /// project, and pitemid is meaningful only then.
        /// </summary>
        private bool LocateItem(string file, out uint pitemid)
        {
            VSDOCUMENTPRIORITY[] pDocPri = new VSDOCUMENTPRIORITY[1];
            pDocPri[0] = VSDOCUMENTPRIORITY.DP_Standard;
            int pFound;
            project.IsDocumentInProject(file, out pFound, pDocPri, out pitemid);
            return pFound == 1;
        }


        /// <summary>
        /// Files not in the project are skipped; for the rest the disk file is deleted before the
        /// item is removed, and any exception is swallowed so the remaining files are still
        /// processed.
        /// </summary>
        public void DeleteFiles(string[] files)
        {
            uint itemid;
            int hr;

            foreach (string f in files)
            {
                if (LocateItem(f, out itemid))
                {
                    try
                    {
                        // First delete physical file
                        File.Delete(f);

                        project.RemoveItem(0, itemid, out hr);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads files[0], so files must contain at least one path.
        /// </summary>
        public bool AddExistingFiles(string[] files)
        {
            // Cleared first so OnItemAdded, fired during AddItem, collects only items from this
            // call.
            itemsToDelete.Clear();
            xsdFiles.Clear();

            VSADDRESULT[] result = new VSADDRESULT[1];
            int hr;
            int res = project.AddItem(
                VSConstants.VSITEMID_ROOT,
                VSADDITEMOPERATION.VSADDITEMOP_RUNWIZARD,
                files[0],
                (uint)files.Length,
                files,
                IntPtr.Zero,
                result);

            // Collected designer, .xsc and xss items are removed only when AddItem returned S_OK.
            if (res == VSConstants.S_OK)
            {
                // Remove the designer, Xsc and Xss files written to the project.
                foreach (uint itemId in itemsToDelete)
                    project.RemoveItem(0, itemId, out hr);
            }

            uint itemidAdded;
            ProjectItem item;
            foreach (string file in files)
            {
                // The check is case-sensitive; each .xsd found in the project gets its CustomTool
                // property cleared.
                if (file.EndsWith(".xsd"))
                {
                    if (LocateItem(file, out itemidAdded))
                    {
                        item = VsHelper.ToDteProjectItem(hierarchy, itemidAdded);
                        item.Properties.Item("CustomTool").Value = "";
                    }
                }
            }

            // Only the first result entry decides success.
            return (result[0] == VSADDRESULT.ADDRESULT_Success);
        }

        /// <summary>
        /// Returns a comma-separated list of the entries in allFiles whose file name does not
        /// appear as the Include of any Compile, EmbeddedResource, Content or None item; files are
        /// matched by name only, so a file with the same name in another folder counts as present.
        /// </summary>
        public string GetNewFiles(string[] allFiles)
        {
            StringBuilder newFiles = new StringBuilder();

            XmlDocument xdoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources.
            xdoc.XmlResolver = null;
            xdoc.Load(automationProject.FullName);
            XmlNamespaceManager xnmspMgmr = new XmlNamespaceManager(xdoc.NameTable);
            xnmspMgmr.AddNamespace("msbuild", "http://schemas.microsoft.com/developer/msbuild/2003");
            XmlNodeList xNodeList = xdoc.SelectNodes("//msbuild:ItemGroup/msbuild:Compile | //msbuild:ItemGroup/msbuild:EmbeddedResource | //msbuild:ItemGroup/msbuild:Content | //msbuild:ItemGroup/msbuild:None", xnmspMgmr);

            StringBuilder projectFiles = new StringBuilder();
            foreach (XmlNode node in xNodeList)
            {
                projectFiles.Append(node.Attributes.GetNamedItem("Include").Value);
                projectFiles.Append(",");
            }

            string tempFile = "";
            // The leading comma puts every entry between commas; Includes "Form1.cs" and
            // "Sub\Data.xsd" give ",form1.cs,sub\data.xsd,".
            string tempFiles = "," + projectFiles.ToString().ToLower(); // This instruction must be done here to avoid multiple calls.
            foreach (string file in allFiles)
            {
                // "C:\p\Sub\Data.xsd" yields "Data.xsd", which matches "\data.xsd," above and is
                // therefore not reported.
                tempFile = file.Substring(file.LastIndexOf("\\") + 1);
                if (!tempFiles.Contains("," + tempFile.ToLower() + ",") &&
                    !tempFiles.Contains("\\" + tempFile.ToLower() + ",") &&
                    !tempFiles.Contains("/" + tempFile.ToLower() + ","))
                {
                    newFiles.Append(file);
                    newFiles.Append(",");
                }
            }

            // Drops the trailing comma; an empty string is returned when nothing is new.
            if (newFiles.Length > 0)
                newFiles.Remove(newFiles.Length - 1, 1);

            return newFiles.ToString();
        }


        /// <summary>
        /// Only files ending in dataset.cs or dataset.vb (ignoring case) that are already in the
        /// project are examined.
        /// </summary>
        public void UpdateDataSetNamespace(string[] files, string datasetProjNamespace)
        {
            uint itemID;
            ProjectItem projectItem;
            string[] relativeFolder;
            string folder;
            CodeElement elem;
            foreach (string f in files)
            {
                if ((f.ToLower().EndsWith("dataset.cs")) || (f.ToLower().EndsWith("dataset.vb")))
                {
                    if (LocateItem(f, out itemID))
                    {
                        // The folder holding the project file, used to make the file path
                        // relative.
                        folder = automationProject.FullName.Substring(0, automationProject.FullName.LastIndexOf("\\"));
                        projectItem = VsHelper.ToDteProjectItem(hierarchy, itemID);
                        foreach (CodeElement codeElem in projectItem.FileCodeModel.CodeElements)
                        {
                            if (codeElem is CodeNamespace)
                            {
                                // Only a namespace named "vallevan" (ignoring case) or a blank one
                                // is renamed. It becomes datasetProjNamespace plus one segment per
                                // part of the file's folder relative to the project.
                                if ((codeElem.Name.Trim().ToLower() == "vallevan") || (codeElem.Name.Trim() == ""))
                                {
                                    elem = codeElem;
                                    elem.Name = datasetProjNamespace;
                                    // With the project at C:\p\App.csproj and f =
                                    // C:\p\Data\Sub\MyDataSet.cs, removing "C:\p" and
                                    // "\MyDataSet.cs" leaves "\Data\Sub", which splits into Data
                                    // and Sub, giving datasetProjNamespace.Data.Sub.
                                    relativeFolder = f.Replace(folder, "").Replace("\\" + projectItem.Name, "").Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (string s in relativeFolder)
                                    {
                                        elem.Name += "." + s;
                                    }

                                    projectItem.Save(f);
                                }
                                // The search ends at the first namespace, whether or not it was
                                // renamed.
                                break;
                            }
                            else if (codeElem is CodeClass)
                            {
                                // In a .vb file, a class met before any namespace ends the search
                                // without a rename.
                                if (f.ToLower().EndsWith("dataset.vb"))
                                {
                                    break;
                                }
                            }
                        } // foreach codeelements.
                    } // if used item to exclude.
                } // if file is DataSet
            } // foreach file to exclude
        }

        /// <summary>
        /// The event handlers below that return S_OK take no action.
        /// </summary>
        public int OnInvalidateIcon(IntPtr hicon)
        {
            return VSConstants.S_OK;
        }

        public int OnInvalidateItems(uint itemidParent)
        {
            // This handler and OnItemsAppended throw if the hierarchy raises them.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Items ending in designer.vb, designer.cs, .xsc or xss (no dot required) are queued for
        /// removal by AddExistingFiles; other items may have their build action changed and, when
        /// they are .xsd, are recorded in xsdFiles.
        /// </summary>
        public int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
        {
            string file;
            project.GetMkDocument(itemidAdded, out file);
            if ((file.ToLower().EndsWith("designer.vb")) ||
                (file.ToLower().EndsWith("designer.cs")) ||
                (file.ToLower().EndsWith(".xsc")) ||
                (file.ToLower().EndsWith("xss")))
            {
                itemsToDelete.Add(itemidAdded);
            }
            else
            {
                ProjectItem item = VsHelper.ToDteProjectItem(hierarchy, itemidAdded);
                if (item != null &&
                    (!file.EndsWith(".cs")) &&
                    (!file.EndsWith(".vb")) &&
                    (File.Exists(file)))
                { // Files to embed
                    // Applies only to existing files that do not end in .cs or .vb
                    // (case-sensitive) and that map to an automation item.
                    item.Properties.Item("BuildAction").Value = 3;
                }

                if (file.EndsWith(".xsd"))
                {
                    xsdFiles[file] = itemidAdded;
                }
            }
            return VSConstants.S_OK;
        }

        public int OnItemDeleted(uint itemid)
        {
            return VSConstants.S_OK;
        }

        public int OnItemsAppended(uint itemidParent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int OnPropertyChanged(uint itemid, int propid, uint flags)
        {
            return VSConstants.S_OK;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// bDisposed makes repeated calls no-ops; events are unadvised only when called with
        /// disposing true, as Dispose() does.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!this.bDisposed)
            {
                if (disposing)
                {
                    hierarchy.UnadviseHierarchyEvents(cookie);
                }
                bDisposed = true;
            }
        }

        #endregion
    }
}
