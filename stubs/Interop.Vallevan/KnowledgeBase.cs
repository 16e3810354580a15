// Stand-in for the knowledge-base program's interop assembly (Interop.Vallevan): the knowledge base
// accessor that the program's project hierarchy hands to the editors and tool windows, with its
// models, attributes and property sets; only the members this project calls. KnowledgeBase is a
// plain in-memory knowledge base that does what the program's accessor does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Interop.Vallevan
{
	/// <summary>
	/// Attribute types, by the knowledge base's type codes (the layouts' GxDataType uses the same
	/// codes).
	/// </summary>
	public enum GxType
	{
		gxtNumber = 4, gxtCharacter = 5, gxtDate = 6, gxtDateTime = 12, gxtVarChar = 24, gxtText = 25,
		gxtBlob = 26, gxtBoolean = 29, gxtXml = 43, gxtRallyTask = 44, gxtGuid = 45
	}

	/// <summary>
	/// How SetMetadata takes the metadata: the object's own, or the owner's whole metadata.
	/// </summary>
	public enum SetMetadataType
	{
		Specific = 0, Complete = 1
	}

	public interface IGxComIterator
	{
		/// <summary>
		/// Moves to the next item; 0 when there is none.
		/// </summary>
		int Next();
		object Current { get; }
	}

	public interface IGxComAttribute
	{
		string Name { get; }
		string Description { get; }
		string LocalDescription { get; }
		GxType Type { get; }
		int Length { get; }
		int Decimals { get; }
		bool IsEnum { get; }
		string MimeType { get; }
		bool AutoNumber { get; }
		bool Autogenerate { get; }
		string Formula { get; set; }
		string Supertype { get; }
		int SuperTypeID { get; }
		bool Key { get; }
	}

	public interface IGxComModel
	{
		string FullPath { get; }
		/// <summary>
		/// The model's user defined properties as Properties/Property XML; 1 for those of
		/// attributes, 0 for those of components and data providers.
		/// </summary>
		string GetCustomProperties(int ofAttributes);
	}

	public class BscProjComProperty
	{
		public string Name;
		public string Value;
		public uint Type;
	}

	public interface IGxComPropertySet
	{
		void GetCount(ref int count);
		void GetProperty(int index, ref BscProjComProperty property);
	}

	public interface IGxKnowledgeBaseAccesor
	{
		IGxComModel GetModelById(int id);
		/// <summary>
		/// The add-ins of the knowledge base, as Addins/Addin XML naming each definition file.
		/// </summary>
		void GetAddins(ref string addins);
		IGxComAttribute GetAttributeByName(string name);
		/// <summary>
		/// The attributes of an object (objectName) whose names match the filter ("*" for all).
		/// </summary>
		IGxComIterator GetIterAttsForObject(string filter, string objectName, int options);
		/// <summary>
		/// The attributes whose names start with the filter.
		/// </summary>
		IGxComIterator GetIterFilterAttributes(string filter);
	}

	/// <summary>
	/// A component whose structure the program gives as XML: a Level with its Attributes and
	/// Levels.
	/// </summary>
	public interface IXmlBCAccessor
	{
		string Name { get; }
		string GetStructure();
		/// <summary>
		/// The component's saved layouts as Layouts XML, empty when it has none.
		/// </summary>
		string GetLayouts();
		IGxKnowledgeBaseAccesor KnowledgeBase { get; }
	}

	public class KnowledgeBaseAttribute : IGxComAttribute
	{
		private string name;
		private GxType type;
		private int length;
		private string description;

		public KnowledgeBaseAttribute(string name, GxType type, int length, string description)
		{
			this.name = name;
			this.type = type;
			this.length = length;
			this.description = description;
			Formula = "";
		}

		public string Name { get { return name; } }
		public string Description { get { return description; } }
		public string LocalDescription { get { return ""; } }
		public GxType Type { get { return type; } }
		public int Length { get { return length; } }
		public int Decimals { get; set; }
		public bool IsEnum { get; set; }
		public string MimeType { get { return ""; } }
		public bool AutoNumber { get; set; }
		public bool Autogenerate { get; set; }
		public string Formula { get; set; }
		public string Supertype { get { return ""; } }
		public int SuperTypeID { get { return 0; } }
		public bool Key { get; set; }
	}

	public class KnowledgeBaseIterator : IGxComIterator
	{
		private IList items;
		private int index = -1;

		public KnowledgeBaseIterator(IList items)
		{
			this.items = items;
		}

		public int Next()
		{
			index++;
			return index < items.Count ? 1 : 0;
		}

		public object Current
		{
			get { return index >= 0 && index < items.Count ? items[index] : null; }
		}
	}

	/// <summary>
	/// A knowledge base held in memory: its attributes, the attributes of each object, the add-in
	/// definition files and the model's folder and user defined properties.
	/// </summary>
	public class KnowledgeBase : IGxKnowledgeBaseAccesor, IGxComModel
	{
		private Dictionary<string, KnowledgeBaseAttribute> attributes = new Dictionary<string, KnowledgeBaseAttribute>(StringComparer.InvariantCultureIgnoreCase);
		private Dictionary<string, List<KnowledgeBaseAttribute>> objects = new Dictionary<string, List<KnowledgeBaseAttribute>>(StringComparer.InvariantCultureIgnoreCase);
		private List<string> addinFiles = new List<string>();
		private string fullPath;

		public KnowledgeBase(string fullPath)
		{
			this.fullPath = fullPath;
			AttributeProperties = "<Properties/>";
			ObjectProperties = "<Properties/>";
		}

		public string AttributeProperties { get; set; }
		public string ObjectProperties { get; set; }

		public KnowledgeBaseAttribute AddAttribute(string objectName, string name, GxType type, int length, string description)
		{
			KnowledgeBaseAttribute attribute;
			if (!attributes.TryGetValue(name, out attribute))
			{
				attribute = new KnowledgeBaseAttribute(name, type, length, description);
				attributes[name] = attribute;
			}
			List<KnowledgeBaseAttribute> list;
			if (!objects.TryGetValue(objectName, out list))
				objects[objectName] = list = new List<KnowledgeBaseAttribute>();
			list.Add(attribute);
			return attribute;
		}

		public void AddAddin(string definitionFile)
		{
			addinFiles.Add(definitionFile);
		}

		public IGxComModel GetModelById(int id)
		{
			return this;
		}

		public void GetAddins(ref string addins)
		{
			StringBuilder xml = new StringBuilder("<Addins>");
			foreach (string file in addinFiles)
				xml.Append("<Addin>").Append(System.Security.SecurityElement.Escape(file)).Append("</Addin>");
			addins = xml.Append("</Addins>").ToString();
		}

		public IGxComAttribute GetAttributeByName(string name)
		{
			KnowledgeBaseAttribute attribute;
			return attributes.TryGetValue(name, out attribute) ? attribute : null;
		}

		/// <summary>
		/// Fails for an object the knowledge base does not hold.
		/// </summary>
		public IGxComIterator GetIterAttsForObject(string filter, string objectName, int options)
		{
			List<KnowledgeBaseAttribute> list;
			if (!objects.TryGetValue(objectName, out list))
				throw new ArgumentException("No object " + objectName);
			return new KnowledgeBaseIterator(Filter(list, filter));
		}

		public IGxComIterator GetIterFilterAttributes(string filter)
		{
			return new KnowledgeBaseIterator(Filter(attributes.Values, filter));
		}

		private static List<KnowledgeBaseAttribute> Filter(IEnumerable<KnowledgeBaseAttribute> list, string filter)
		{
			List<KnowledgeBaseAttribute> result = new List<KnowledgeBaseAttribute>();
			foreach (KnowledgeBaseAttribute attribute in list)
			{
				if (filter == "*" || attribute.Name.StartsWith(filter, StringComparison.InvariantCultureIgnoreCase))
					result.Add(attribute);
			}
			return result;
		}

		public string FullPath
		{
			get { return fullPath; }
		}

		public string GetCustomProperties(int ofAttributes)
		{
			return ofAttributes == 1 ? AttributeProperties : ObjectProperties;
		}
	}
}
