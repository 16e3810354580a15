/*
 * Settings classes read from and written to XML attributes. The field initializers supply the
 * values an add-in gets when an attribute is absent, because the serializer only overwrites what
 * it finds. BaseCustomAction carries the shared name, the handler class and two XPath conditions.
 * Its two subclasses differ only in the enum type of their Type attribute and its default.
 */
using System;
using System.Xml.Serialization;
using Jalnora.Template.Helper;

namespace Vallevan.AddIns.Definition
{
	#region XClasses

	[Serializable]
	public class Configuration
	{
		[XmlAttribute()]
		public string Name="";

		[XmlAttribute()]
		public LanguageId DefaultLanguage = LanguageId.CSharp;

		[XmlAttribute()]
		public string Description="Sample add-in";

		[XmlAttribute()]
		public bool ShowObjectSelector = true;

		[XmlAttribute()]
		public string Category="";

		[XmlAttribute()]
		public string Icon="";

		[XmlAttribute()]
		public string CustomDesigner="";

		[XmlAttribute()]
		public bool RequireMultipleProjects=false;

		[XmlAttribute()]
		public bool OnlyCustomActions=false;

		
	}

	[Serializable]
	public class BaseCustomAction
	{
		
		private string xpathbusinessFrameworkCondition = "";
		[XmlAttribute()]
		public string XPathBusinessFrameworkCondition
		{
			get { return xpathbusinessFrameworkCondition; }
			set { xpathbusinessFrameworkCondition = value; }
		}

		private string xpathPropertiesCondition = "";
		[XmlAttribute()]
		public string XPathPropertiesCondition
		{
			get { return xpathPropertiesCondition; }
			set { xpathPropertiesCondition = value; }

		}
		
		[XmlAttribute()]
		public string Name="";
		
		[XmlAttribute()]
		public string CustomActionsClass="";
	}

	[Serializable]
	public class AddinCustomAction:BaseCustomAction
	{
		[XmlAttribute()]
		public AddinCustomActionsType Type=AddinCustomActionsType.ProcessAddIn;
		
	}

	[Serializable]
	public class ProjectCustomAction:BaseCustomAction
	{
		[XmlAttribute()]
		public ProjectCustomActionsType Type=ProjectCustomActionsType.AfterProject;
		
	}

	#endregion

}
