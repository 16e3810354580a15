/*
 * Writes one XML metadata file per non-folder object of a model, as described by the
 * MetadataGenerator.xml configuration in the bin folder. A rebuild covers every object in the
 * knowledge base; otherwise only the model's modified objects are covered. For each object, every
 * Generate entry in the configuration produces a file holding the object's name, a version number,
 * and selected properties as CDATA elements. The output folder is resolved from the configuration
 * on first use and then cached in a field for all later objects. Progress is reported through the
 * NewMessage event.
 */
namespace Vallevan.BusinessLogic.Commands
{

    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Xml;
    using System.Text;
    using Jalnora.Commands;
    using  Jalnora.Engine.Core.KnowledgeBase.Properties;
    using Jalnora.KnowledgeBase;
    using Jalnora.KnowledgeBase.Collections;
    using Jalnora.KnowledgeBase.Objects;
    using  Vallevan.Utils;


    public class GenerateMetadataCommand : ICommand, INotify
    {

        private GxModel targetModel;
        private bool rebuild = true;
        /// <summary>
        /// Empty means not resolved yet; the first Generate call fills it.
        /// </summary>
        private string outputFolder = "";
        private int version = 4000;
        private string m_Info;
        private NotifyMessageHandler m_NewMessage;

        public GenerateMetadataCommand(GxModel model, bool bRebuild)
        {
            targetModel = model;
            rebuild = bRebuild;
        }

        /// <summary>
        /// Add and remove are synchronized on the instance and combine or remove delegates on
        /// m_NewMessage.
        /// </summary>
        public event NotifyMessageHandler NewMessage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_NewMessage = ((NotifyMessageHandler)Delegate.Combine(this.m_NewMessage, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_NewMessage = ((NotifyMessageHandler)Delegate.Remove(this.m_NewMessage, value));
            }
         }

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void OnNewMessage(string val)
        {
            if ((this.m_NewMessage != null))
            {
                this.m_NewMessage(val);
            }
        }

        /// <summary>
        /// Returns false only when no model was given; otherwise it processes every object except
        /// folders and returns true.
        /// </summary>
        public bool Do()
        {
            if ((targetModel != null))
            {
                GxObjectCollection objects;
                if (rebuild)
                {
                    objects = targetModel.KB.Objects;
                }
                else
                {
                    objects = targetModel.GetModifiedObjects();
                }

                foreach (GxObject objGxObject in objects)
                {
                    if ((objGxObject.GxClass != GXClass.Folder))
                    {
                        Generate(objGxObject);
                    }
                }

                return true;
            }
            return false;
        }


        /// <summary>
        /// The configuration file is loaded again for each object. OutputFolder is only taken while
        /// the field is still empty, so the first resolved value stays for the command's lifetime.
        /// If the Configuration node is missing, the folder stays empty and output paths are
        /// relative to the current directory.
        /// </summary>
        private bool Generate(GxObject obj)
        {
            string configurationFile = Path.Combine(PathResolver.VallevanBinPath,
                                                    "PreBuildGenerators\\MetadataGenerator.xml");

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(configurationFile);

            XmlNode config = doc.SelectSingleNode("MetadataGenerator/Configuration");
            if ((config != null)
                && (outputFolder.Length == 0))
            {
                outputFolder = config.Attributes["OutputFolder"].Value;
                outputFolder = outputFolder.Replace("{WorkingVersionFolder}", targetModel.FullPath);
            }

            XmlNodeList nodes = doc.SelectNodes("MetadataGenerator/Generate");
            foreach (XmlNode node in nodes)
            {
                Generate(node, obj);
            }
            return true;
        }

        /// <summary>
        /// The To attribute is a name template. For example, To "{ObjectName}.xml" for object
        /// "Customer" writes outputFolder\Customer.xml. Only outputFolder itself is created, not
        /// any subfolder named in To.
        /// </summary>
        private void Generate(XmlNode node, GxObject obj)
        {
            OnNewMessage(string.Format("Generating metadata for {0}", obj.Name));

            string strRelativeTo = node.Attributes["To"].Value;
            strRelativeTo = Path.Combine(outputFolder, strRelativeTo.Replace("{ObjectName}", obj.Name));
            XmlNodeList propNodes = node.SelectNodes("Property");

            Directory.CreateDirectory(outputFolder);

            // Any previous file is deleted so the output is always rewritten from scratch.
            if (File.Exists(strRelativeTo))
            {
                File.Delete(strRelativeTo);
            }

            // Encoding.Default is the system's ANSI code page. The using block closes the file
            // even if writing throws.
            XmlTextWriter xmlWriter = new XmlTextWriter(strRelativeTo, System.Text.Encoding.Default);
            using (xmlWriter)
            {
                xmlWriter.WriteStartElement("Metadata");

                xmlWriter.WriteElementString("Name", obj.Name);
                xmlWriter.WriteElementString("Version", version.ToString());

                ObjectPropertyLoader loader = new ObjectPropertyLoader(obj);
                string name;
                string value;
                string nodeName;
                // A Property entry is written only if the loader returns a value for its Name and
                // the entry has a NodeName child. Its value is then emitted as CDATA under an
                // element named by NodeName.
                foreach (XmlNode propNode in propNodes)
                {
                    name = propNode.Attributes["Name"].Value;

                    if (loader.GetProperty(name, out value))
                    {
                        XmlNode nameNode = propNode.SelectSingleNode("NodeName");
                        if ((nameNode != null))
                        {
                            nodeName = nameNode.InnerText;
                            xmlWriter.WriteStartElement(nodeName);
                            xmlWriter.WriteCData(value);
                            xmlWriter.WriteEndElement();
                        }
                    }
                }
                xmlWriter.WriteEndElement();
            }
        }

        public string Info
        {
            get
            {
                return m_Info;
            }
            
            set
            {
                m_Info = value;
            }
        }
    }
}
