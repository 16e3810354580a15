/*
 * Reads string settings from an XML configuration file. The constructor loads the file once, and
 * each lookup scans the add elements under /configuration/appSettings for the first whose key
 * attribute matches, returning its value attribute or an empty string.
 */
using System.Xml;


namespace FendaVex
{
    public class AppSettingsReader
    {
        XmlDocument m_ConfigurationDocument = new XmlDocument();

        /// <summary>
        ///  Constructor
        /// </summary>
        public AppSettingsReader(string fileName)
        {
            m_ConfigurationDocument = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities.
            m_ConfigurationDocument.XmlResolver = null;
            m_ConfigurationDocument.Load(fileName);
        }

        /// <summary>
        /// Getting values from the appsetting section of the configuration file
        /// </summary>
        public string GetAppSettingValue(string key)
        {
            string wantedKey = key ?? "";
            XmlNode node = null;
            foreach (XmlNode candidate in m_ConfigurationDocument.SelectNodes("/configuration/appSettings/add"))
            {
                XmlAttribute keyAttribute = candidate.Attributes["key"];
                // Elements without a key attribute are skipped, and the first match wins.
                if (keyAttribute != null && keyAttribute.Value == wantedKey)
                {
                    node = candidate;
                    break;
                }
            }
            if (node != null)
                return node.Attributes["value"].Value;
            else
                return "";
        }
    }
}
