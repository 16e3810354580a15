using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Jalnora.Common.Properties;
using Vallevan.AddIns.Definition;
using Vallevan.AddIns.Definition.Builders;
using Vallevan.AddIns.Definition.Objects;

namespace Vallevan.ToolWindows
{
	/// <summary>
	/// The add-in properties of one object: the knowledge base's add-ins and the model's custom
	/// properties give the metadata the object has, and each of its properties becomes a property
	/// definition, grouped by add-in.
	/// </summary>
	public class PropertiesDefinition : PropDefinitionCollection
	{
		/// <summary>
		/// Every add-in definition read so far, by its file.
		/// </summary>
		private static Hashtable addins = new Hashtable();

		private ArrayList definitions = new ArrayList();
		private ObjectMetadata objectMetadata;

		public static Hashtable Addins
		{
			get { return addins; }
		}

		/// <param name="addinsInProject">Addins/Addin XML naming the add-in definition files.</param>
		public PropertiesDefinition(string name, string addinsInProject, AddInDefinition customProps, string type, string where)
		{
			LoadAddins(addinsInProject);
			if (customProps != null)
				definitions.Add(customProps);
			ObjectMetadataBuilder builder = new ObjectMetadataBuilder();
			new MetadataDirector().Construct(name, type.Split(':')[0], where, definitions, builder);
			objectMetadata = builder.ObjectMetadata;
		}

		public ObjectMetadata ObjectMetadata
		{
			get { return objectMetadata; }
		}

		private void LoadAddins(string addinsInProject)
		{
			if (addinsInProject == null || addinsInProject.Trim().Length == 0)
				return;
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(addinsInProject);
			foreach (XmlNode node in document.SelectNodes("/Addins/Addin"))
			{
				string file = node.InnerText.Trim();
				AddInDefinition definition = addins[file] as AddInDefinition;
				if (definition == null && File.Exists(file))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(AddInDefinition));
					using (XmlTextReader reader = new XmlTextReader(file))
					{
						reader.XmlResolver = null;
						definition = (AddInDefinition)serializer.Deserialize(reader);
					}
					definition.CurrentPath = file;
					addins[file] = definition;
				}
				if (definition != null)
					definitions.Add(definition);
			}
		}

		/// <summary>
		/// One definition per property of the metadata, from the add-in property of that name:
		/// its type, description and default value, in the add-in's category.
		/// </summary>
		public void MetadataToDefinition(ObjectMetadata metadata)
		{
			foreach (PropertyInstance instance in metadata.Properties)
			{
				string category;
				Property property = FindProperty(instance.Name, out category);
				if (property == null)
					continue;
				PropDefinition definition = new PropDefinition(property.Name, property.Type, category, property.Description, DefaultValue(property));
				definition.DisplayName = property.FriendlyName;
				Add(definition);
			}
		}

		private Property FindProperty(string name, out string category)
		{
			foreach (AddInDefinition definition in definitions)
			{
				if (definition.Metadata == null || definition.Metadata.Properties == null)
					continue;
				foreach (PropertiesGroup group in definition.Metadata.Properties)
				{
					if (group == null || group.Properties == null)
						continue;
					foreach (Property property in group.Properties)
					{
						if (property != null && property.Name == name)
						{
							category = definition.Configuration == null ? "" : definition.Configuration.Name;
							return property;
						}
					}
				}
			}
			category = "";
			return null;
		}

		/// <summary>
		/// The default value in the property's type, when its text converts to it.
		/// </summary>
		private static object DefaultValue(Property property)
		{
			Type type = TypeLoader.GetType(property.Type);
			if (type == null || type == typeof(string) || property.DefaultValue == null || property.DefaultValue.Length == 0)
				return property.DefaultValue;
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if (!converter.CanConvertFrom(typeof(string)))
				return property.DefaultValue;
			return converter.ConvertFrom(null, CultureInfo.InvariantCulture, property.DefaultValue);
		}
	}
}
