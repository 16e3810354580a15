/*
 * Holds an add-in's serialized definition: its configuration, output projects, custom actions and
 * metadata. It answers two queries over that data. GetOutputProject finds a project by Id.
 * GetSupportedLanguages merges, by bitwise OR, the languages of every template reference in every
 * output project, starting from the configuration's default language. AddinMetadata picks out the
 * property group that applies to the add-in itself through an XPath query over the object graph.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

using Vallevan.AddIns.Definition.Objects;
using Jalnora.Common.Helpers.Generics;

using Vallevan.AddIns.Helper;
using Jalnora.Template.Helper;

namespace Vallevan.AddIns.Definition
{
	#region AddIn Definition
	[Serializable]
	public class AddInDefinition
	{
		public Configuration Configuration;
		
		public OutputProject[] OutputProjects;

		/// <summary>
		/// Runtime-only, so it is left out of both binary and XML serialization. When it is
		/// non-empty, ObjectMetadataBuilder uses its file name without extension in place of
		/// Configuration.Name.
		/// </summary>
		[NonSerialized()]
		[XmlIgnore()]
		public String CurrentPath;

		[XmlArray(ElementName="CustomActions")]
		[XmlArrayItem(ElementName="CustomAction")]
		public AddinCustomAction[] CustomActions;

		AddinMetadata m_Metadata;
		public AddinMetadata Metadata
		{
			get
			{
				return m_Metadata;
			}
			set
			{
				m_Metadata = value;
			}
		}

		/// <summary>
		/// Linear scan with an ordinal, case-sensitive comparison. The first project with a
		/// matching Id wins, and null is returned when none matches.
		/// </summary>
		public OutputProject GetOutputProject(string id)
		{
			foreach (OutputProject p in this.OutputProjects)
			{
				if (p.Id == id) return p;
			}
			return null;
		}

		
		#region Get Supported Languages
		/// <summary>
		/// Example: with default CSharp and one project whose templates name only VisualBasic, the
		/// result is CSharp|VisualBasic. A project with no templates in any of the six lists adds
		/// both languages.
		/// </summary>
		public LanguageId GetSupportedLanguages()
		{
			LanguageId v = this.Configuration.DefaultLanguage;
			foreach (OutputProject p in OutputProjects)
			{
				v |= this.GetSupportedLanguages(p.BusinessComponentTemplates);
				v |= this.GetSupportedLanguages(p.BusinessComponentLevelsTemplates);
				v |= this.GetSupportedLanguages(p.BusinessFrameworkTemplates);
				v |= this.GetSupportedLanguages(p.AllObjectsTemplates);
				v |= this.GetSupportedLanguages(p.DataProviderTemplates);
				v |= this.GetSupportedLanguages(p.EnumTemplates);
				v |= this.GetSupportedLanguageWithoutTemplates(p);
			}
			return v;
		}
		/// <summary>
		/// A null list, or a reference with no languages, contributes only the default language, so
		/// the result always includes the configuration default.
		/// </summary>
		private LanguageId GetSupportedLanguages(ArrayList templates)
		{
			LanguageId v = this.Configuration.DefaultLanguage;
			if (templates != null)
			{
				foreach (TemplateReference tRef in templates)
				{
					if (tRef.TemplatesLanguages != null)
					{
						foreach (TemplateLanguage lang in tRef.TemplatesLanguages)
						{
							v |= lang.Language;
						}
					}
				}
			}
			return v;
		}

		/// <summary>
		/// The nested ifs reach the early return only when all six template lists are null or
		/// empty. Otherwise only the default language is returned.
		/// </summary>
		private LanguageId GetSupportedLanguageWithoutTemplates(OutputProject outputProject)
		{
			if (outputProject.BusinessComponentTemplates == null || outputProject.BusinessComponentTemplates.Count == 0)
				if (outputProject.BusinessComponentLevelsTemplates == null || outputProject.BusinessComponentLevelsTemplates.Count == 0)
					if (outputProject.BusinessFrameworkTemplates == null || outputProject.BusinessFrameworkTemplates.Count == 0)
						if (outputProject.AllObjectsTemplates == null || outputProject.AllObjectsTemplates.Count == 0)
							if (outputProject.DataProviderTemplates == null || outputProject.DataProviderTemplates.Count == 0)
								if (outputProject.EnumTemplates == null || outputProject.EnumTemplates.Count == 0)
									return LanguageId.CSharp|LanguageId.VisualBasic;
			
			return this.Configuration.DefaultLanguage;

		}

		#endregion
	}
	#endregion

	[Serializable()]
	[XmlType(TypeName="Metadata")]
	public class AddinMetadata
	{
		PropertiesGroup[] m_Properties;

		
		public AddinMetadata()
		{
		}

		[XmlElement(ElementName="Properties", Type=typeof(PropertiesGroup))]
		public PropertiesGroup[] Properties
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
		
		[XmlIgnore()]
		public Property[] AddinProperties
		{
			get
			{
				// Only the first group the query matches is used, and null comes back when no
				// group has ApplyTo equal to ADDIN. This XPath equality is case-sensitive, while
				// the builder compares ApplyTo case-insensitively.
				Microsoft.MSDN.ObjectXPathNavigator oxp = new Microsoft.MSDN.ObjectXPathNavigator(Properties);
				string xPath = "/*/PropertiesGroup[@ApplyTo = 'ADDIN']";
				System.Xml.XPath.XPathNodeIterator nodesIter = oxp.Select(xPath);
				
				if (nodesIter.MoveNext())
				{
					Microsoft.MSDN.ObjectXPathNavigator oxpn;
					oxpn = nodesIter.Current as Microsoft.MSDN.ObjectXPathNavigator;
					PropertiesGroup propG = oxpn.CurrentObject.BoundObject as PropertiesGroup;
							
					return propG.Properties;
				}

				return null;
			}
		}
	}
}
