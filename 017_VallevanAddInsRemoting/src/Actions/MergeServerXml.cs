/*
 * Writes the .NET Remoting server settings into the server project's app.config, using the same
 * load, rebuild and save path as the client action. GenerateServerDom rebuilds the service section
 * with one SingleCall entry per framework object, then sets the channel, port and formatter. A
 * missing app.config is created in the temporary directory, added to the project as a copy and
 * deleted. Execute sets m_TypedSettings before any step reads it.
 */
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using EnvDTE;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.Remoting.Designers;
using Vallevan.Metadata;

namespace Vallevan.AddIns.Remoting.Actions
{
    public class MergeServerXml : IAction
    {
        private TypedSettings m_TypedSettings;

        public MergeServerXml()
        {
        }

        public void Execute(IProjectManager projectManager, Settings settings)
        {
            m_TypedSettings = new TypedSettings(settings.PropertyBag, settings.BusinessFramework);

            // The server project is looked up by the RemotingServerProject setting, the same name
            // the client URL carries when the server is hosted in IIS.
            Project vallevanServerProject = DTEHelper.GetProjectByName((_DTE)projectManager.Dte, m_TypedSettings.RemotingServerProject);
            ProjectItem appConfigItem = DTEHelper.FindItemByName("app.config", vallevanServerProject);

            if (appConfigItem != null)
            {
                GenerateServer(m_TypedSettings.BusinessFramework, appConfigItem.get_FileNames(0));
            }
            else
            {
                GenerateServer(m_TypedSettings.BusinessFramework, FileUtil.TemporaryDirectory + "app.config");
                vallevanServerProject.ProjectItems.AddFromFileCopy(FileUtil.TemporaryDirectory + "app.config");
                File.Delete(FileUtil.TemporaryDirectory + "app.config");
            }
        }
        private void GenerateServer(BusinessFramework businessFramework, string fullPath)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            // A missing file leaves the document empty, and Save later creates it; other load
            // errors propagate.
            try
            {
                document.Load(fullPath);
            }
            catch (FileNotFoundException)
            {
            }

            GenerateServerDom(businessFramework, document);

            document.Save(fullPath);
        }

        private void GenerateServerDom(BusinessFramework businessFramework, XmlDocument document)
        {
            XmlNode root = XmlUtil.GetOrCreateNode(document, document, "configuration");
            XmlNode remotingNode = XmlUtil.GetOrCreateNode(document, root, "system.runtime.remoting");
            XmlNode applicationNode = XmlUtil.GetOrCreateNode(document, remotingNode, "application");

            XmlNode serviceNode = XmlUtil.ClearOrCreateNode(document, applicationNode, "service");
            GenerateServerServiceSection(businessFramework, document, serviceNode);
            GenerateServerChannelsSection(document, applicationNode);
        }

        private void GenerateServerChannelsSection(XmlDocument document, XmlNode root)
        {
            XmlNode channelsNode = XmlUtil.GetOrCreateNode(document, root, "channels");

            XmlNode channelNode = XmlUtil.GetOrCreateNode(document, channelsNode, "channel");
            XmlUtil.GetOrCreateAndSetAttribute(document, channelNode, "ref", m_TypedSettings.Channel);
            // Port comes from the same ServerPort the client URLs are built with, e.g. 8080 on
            // both sides.
            XmlUtil.GetOrCreateAndSetAttribute(document, channelNode, "port", m_TypedSettings.ServerPort.ToString());

            XmlNode serverProvidersNode = XmlUtil.GetOrCreateNode(document, channelNode, "serverProviders");

            XmlNode formatterNode = XmlUtil.GetOrCreateNode(document, serverProvidersNode, "formatter");
            XmlUtil.GetOrCreateAndSetAttribute(document, formatterNode, "ref", m_TypedSettings.Formatter);
            // typeFilterLevel Full is written only when the DataSet surrogate option is on. When
            // it is off, this step leaves any value already in the file untouched.
            if (m_TypedSettings.UseDatasetSurrogate)
            {
                XmlUtil.GetOrCreateAndSetAttribute(document, formatterNode, "typeFilterLevel", "Full");
            }
        }

        private void GenerateServerServiceSection(BusinessFramework businessFramework, XmlDocument document, XmlNode root)
        {
            // One entry per framework object, mirroring the entries the client action writes.
            foreach (FrameworkObject fwkObject in businessFramework.ObjectCollection)
            {
                XmlElement wellknown = document.CreateElement("wellknown");
                XmlUtil.CreateAndSetAttribute(document, wellknown, "mode", "SingleCall");
                // Example: namespace App.Server, prefix Remote and adapter Orders give
                // App.Server.RemoteOrders, followed by the assembly name taken from
                // FrameworkAssemblyPath.
                XmlUtil.CreateAndSetAttribute(document, wellknown, "type", m_TypedSettings.ServerNamespace + "." + m_TypedSettings.ServerObjectPrefix + fwkObject.DataAdapterName + ", " + Util.GetAssemblyName(businessFramework.FrameworkAssemblyPath));
                // Orders.rem here must equal the last URL segment the client writes for the same
                // adapter.
                XmlUtil.CreateAndSetAttribute(document, wellknown, "objectUri", fwkObject.DataAdapterName + ".rem");
                
				root.AppendChild(wellknown);
            }
        }
    }
}
