/*
 * Groups Property definitions under a target class (ApplyTo) and a location (ApplyIn).
 * ObjectMetadataBuilder compares both, ignoring case, against the normalized class and the
 * location it is building for. Both default to empty and are omitted from XML while empty.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Vallevan.AddIns.Definition
{
	[Serializable]
	public class PropertiesGroup
	{
		private Property[] m_Properties;
		private string m_ApplyTo = "";
		private string m_ApplyIn = "";

		public PropertiesGroup()
		{
			m_ApplyIn = "";
		}

		[XmlAttribute()]
		[DefaultValue("")]
		public string ApplyTo
		{
			get
			{
				return m_ApplyTo;
			}
			set
			{
				m_ApplyTo = value;
			}
		}

		[XmlAttribute()]
		[DefaultValue("")]
		public string ApplyIn
		{
			get
			{
				return m_ApplyIn;
			}
			set
			{
				m_ApplyIn = value;
			}
		}

		[XmlElement(ElementName="Property", Type=typeof(Property))]
		public Property[] Properties
		{
			get
			{
				return m_Properties;
			}
			set
			{
				m_Properties = value;
			}
		}
	}
}
