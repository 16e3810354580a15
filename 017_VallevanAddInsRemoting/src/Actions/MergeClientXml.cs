/*
 * Writes the .NET Remoting client settings into the client project's app.config. Each entry point
 * finds the project and its app.config. GenerateClient then loads the file, GenerateClientDom
 * rebuilds the client section and the channel settings, and the document is saved back. If the
 * project has no app.config, the file is generated in the temporary directory, added to the
 * project as a copy, and then deleted. Every generation step reads m_TypedSettings, which each
 * entry point builds first.
 */
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using EnvDTE;
using ValleVan.AddIns.TemplateProject.Runner.Interface;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.Remoting.Designers;
using Vallevan.Metadata;

namespace Vallevan.AddIns.Remoting.Actions
{
    public class MergeClientXml : IAction, IRunnerAction
    {
        /// <summary>
        /// Read by every Generate method but set only by Execute or ExecuteRunner. GenerateClient
        /// must not be called before one of them has run, or the channel step finds the field null.
        /// </summary>
        private TypedSettings m_TypedSettings;

        public MergeClientXml()
        {
        }

        public void Execute(IProjectManager projectManager, Settings settings)
        {
            m_TypedSettings = new TypedSettings(settings.PropertyBag, settings.BusinessFramework);

            Project vallevanClientProject = DTEHelper.GetProjectByName((_DTE)projectManager.Dte, m_TypedSettings.ClientProject);
            ProjectItem appConfigItem = DTEHelper.FindItemByName("app.config", vallevanClientProject);

            if (appConfigItem != null)
            {
                GenerateClient(settings.BusinessFramework, appConfigItem.get_FileNames(0));
            }
            else
            {
                // No app.config exists yet, so one is generated in the temporary directory.
                // AddFromFileCopy then copies it into the project, which is why the temporary file
                // can be deleted afterwards.
                GenerateClient(settings.BusinessFramework, FileUtil.TemporaryDirectory + "app.config");
                vallevanClientProject.ProjectItems.AddFromFileCopy(FileUtil.TemporaryDirectory + "app.config");
                File.Delete(FileUtil.TemporaryDirectory + "app.config");
            }
        }

        /// <summary>
        /// Same steps as Execute, except that the DTE object is passed in directly instead of
        /// coming from the project manager.
        /// </summary>
        public void ExecuteRunner(_DTE applicationObject, Settings settings, Project vallevanProject)
        {
            m_TypedSettings = new TypedSettings(settings.PropertyBag, settings.BusinessFramework);

            Project vallevanClientProject = DTEHelper.GetProjectByName(applicationObject, m_TypedSettings.ClientProject);
            ProjectItem appConfigItem = DTEHelper.FindItemByName("app.config", vallevanClientProject);

            if (appConfigItem != null)
            {
                GenerateClient(settings.BusinessFramework, appConfigItem.get_FileNames(0));
            }
            else
            {
                GenerateClient(settings.BusinessFramework, FileUtil.TemporaryDirectory + "app.config");
                vallevanClientProject.ProjectItems.AddFromFileCopy(FileUtil.TemporaryDirectory + "app.config");
                File.Delete(FileUtil.TemporaryDirectory + "app.config");
            }
        }

        public void GenerateClient(BusinessFramework businessFramework, string fullPath)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, Load fetches no external DTDs or entities that the file
            // references.
            document.XmlResolver = null;
            // A missing file is not an error. The document stays empty, GenerateClientDom fills
            // it, and Save creates the file. Other load failures, such as malformed XML,
            // propagate.
            try
            {
                document.Load(fullPath);
            }
            catch (FileNotFoundException)
            {
            }

            GenerateClientDom(businessFramework, document);

            document.Save(fullPath);
        }

        private void GenerateClientDom(BusinessFramework businessFramework, XmlDocument document)
        {
            XmlNode root = XmlUtil.GetOrCreateNode(document, document, "configuration");
            XmlNode remotingNode = XmlUtil.GetOrCreateNode(document, root, "system.runtime.remoting");
            XmlNode applicationNode = XmlUtil.GetOrCreateNode(document, remotingNode, "application");

            XmlNode clientNode = XmlUtil.ClearOrCreateNode(document, applicationNode, "client");
            GenerateClientClientSection(businessFramework, document, clientNode);
            GenerateClientChannelsSection(document, applicationNode);
        }

        private void GenerateClientChannelsSection(XmlDocument document, XmlNode root)
        {
            XmlNode channelsNode = XmlUtil.GetOrCreateNode(document, root, "channels");

            XmlNode channelNode = XmlUtil.GetOrCreateNode(document, channelsNode, "channel");
            XmlUtil.GetOrCreateAndSetAttribute(document, channelNode, "ref", m_TypedSettings.Channel);

            XmlNode clientProvidersNode = XmlUtil.GetOrCreateNode(document, channelNode, "clientProviders");

            XmlNode formatterNode = XmlUtil.GetOrCreateNode(document, clientProvidersNode, "formatter");
            XmlUtil.GetOrCreateAndSetAttribute(document, formatterNode, "ref", m_TypedSettings.Formatter);
        }

        private void GenerateClientClientSection(BusinessFramework businessFramework, XmlDocument document, XmlNode root)
        {
            foreach (FrameworkObject fwkObject in businessFramework.ObjectCollection)
            {
                XmlElement wellknown = document.CreateElement("wellknown");
                // Example: ClientNamespace App.Client, prefix Remote, adapter Orders and assembly
                // App.Interfaces give "App.Client.IRemoteOrders, App.Interfaces".
                XmlUtil.CreateAndSetAttribute(document, wellknown, "type", m_TypedSettings.ClientNamespace + ".I" + m_TypedSettings.ServerObjectPrefix + fwkObject.DataAdapterName + ", " + m_TypedSettings.InterfacesAssembly);
                XmlUtil.CreateAndSetAttribute(document, wellknown, "url", m_TypedSettings.Channel + "://" + m_TypedSettings.ServerHost + ":" + m_TypedSettings.ServerPort + "/" + (m_TypedSettings.RemotingServerProjectType == RemotingServerProject.IISServer ? (m_TypedSettings.RemotingServerProject + "/") : "") + fwkObject.DataAdapterName + ".rem");
                
                root.AppendChild(wellknown);
            }
        }
    }
}
