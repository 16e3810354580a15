/*
 * Registers the selected project's assembly in the ProfileCatalog.xml beside the "WinApp" project
 * file. It appends a ModuleInfo element whose AssemblyFile attribute is "<project>.dll" to the
 * first child of the document element, then saves the file. Nothing is written if the file is
 * missing, that child is absent, or an entry with the same AssemblyFile already exists.
 */
using System;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;
using System.IO;
using System.Xml;
using Jalnora.Helper;
using EnvDTE;

namespace Vallevan.Addins.ReportingHelper
{
    public class ProfileCatalogModifier : IAction
    {
  
        #region IAction Members

        public void Execute(IProjectManager projectManager, Settings settings)
        {
            PropertyTable properties = settings.PropertyBag;
            string winApp = properties["WinApp"].ToString();

            Project proj = DTEHelper.GetProjectByName((_DTE)projectManager.Dte, winApp);
            string fileName = proj.FullName;


            fileName = Path.GetDirectoryName(fileName);


            string dllName = settings.AddInsInfo.SelectedProjectName + ".dll";

            FileInfo pco = new FileInfo(fileName + "\\ProfileCatalog.xml");

            if (!pco.Exists)
                return;


            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the load from fetching external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(pco.FullName);
            XmlNode root = doc.DocumentElement.FirstChild;//ModuleList
            if (root == null)
                return;
            foreach (XmlNode n in root.ChildNodes)
            {
                // Comment and text nodes have null Attributes, so they are passed over instead of
                // throwing.
                XmlAttribute assemblyFile = n.Attributes == null ? null : n.Attributes["AssemblyFile"];
                if (assemblyFile != null && assemblyFile.Value == dllName)
                    return;
            }

            // The element is created in the document element's namespace, so it does not serialize
            // with an empty xmlns when the catalog uses a default namespace.
            XmlElement elem = doc.CreateElement("ModuleInfo", doc.DocumentElement.NamespaceURI);
            XmlAttribute attr = doc.CreateAttribute("AssemblyFile");
            attr.Value = dllName;


            elem.Attributes.Append(attr);
            root.AppendChild(elem);
            doc.Save(pco.FullName);

        }

        #endregion
    }
}
