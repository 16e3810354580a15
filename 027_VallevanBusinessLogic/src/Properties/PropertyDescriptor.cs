/*
 * Holds the property definitions read from an XML file and answers name and value lookups by
 * friendly name. The single static instance loads the file when the class is first used. Load
 * fills a table keyed by each definition's friendly name. GetName throws for an unknown name,
 * while TranslateValue returns the value unchanged.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Jalnora.KnowledgeBase.Properties;
using Vallevan.Utils;

namespace Vallevan.BusinessLogic.Properties
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class PropertyDescriptor : IPropertyDescriptor
	{		
		/// <summary>
		/// Loaded once from the Vallevan bin folder, when the static Descriptor is initialized.
		/// </summary>
		private const string PROPERTIES = "dklmdlprops.xml";
		public static PropertyDescriptor Descriptor = new PropertyDescriptor();
		Hashtable m_Properties = new System.Collections.Hashtable();
		/// <summary>
		/// Private, so Descriptor is the only instance; if the file is missing or malformed, the
		/// type initializer fails and every later use of the class throws.
		/// </summary>
		private PropertyDescriptor()
		{
			this.Load(System.IO.Path.Combine(PathResolver.VallevanBinPath, PROPERTIES));
		}
		
		public PropertyDefinition GetPropertyDefinition(string friendlyName)
		{
			// Returns null for an unknown friendly name, unlike GetName, which throws.
			return m_Properties[friendlyName] as PropertyDefinition;
		}
		public void Load(string file)
		{
			XmlDocument prop = new XmlDocument();
			prop.Load(file);
			// Only Property elements directly under a root PropertiesInfo element are read.
			XmlNodeList propNodes = prop.SelectNodes("/PropertiesInfo/Property");
            PropertyDefinition p;
			foreach (XmlNode propNode in propNodes)
			{	
				try
				{
                   p = new PropertyDefinition(propNode); 
					// A later definition with the same friendly name replaces an earlier one;
					// nodes whose definition throws while being built are skipped.
					m_Properties[p.FriendlyName] = p;
				}
				catch{}
            }

		}

		#region IPropertyDescriptor Members

		public string GetName(string friendlyName)
		{			
			PropertyDefinition def = m_Properties[friendlyName] as PropertyDefinition;
            
			
			if (def != null)
			{
				return def.Name;
			}
			else
			{
				throw new ApplicationException("Could not resolve " + friendlyName + " Property");
			}
		}

		public string TranslateValue(string propertyFriendlyName, string friendlyValue)
		{
			PropertyDefinition def = m_Properties[propertyFriendlyName] as PropertyDefinition;
			// An unknown property name returns friendlyValue unchanged instead of failing.
			if (def != null)
			{
				return def.TranslateValue(friendlyValue);
			}
			else
			{
				return friendlyValue;
			}
		}

		#endregion
	}
}
