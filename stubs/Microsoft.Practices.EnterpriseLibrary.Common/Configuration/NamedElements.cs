// Stand-in for Enterprise Library's named and typed provider data (Microsoft.Practices.EnterpriseLibrary.Common):
// the base classes provider data derives from and the collections entries are read into.
using System;
using System.Configuration;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
	/// <summary>
	/// An entry with a name (the "name" attribute).
	/// </summary>
	public class NamedConfigurationElement : ConfigurationElement
	{
		private const string nameProperty = "name";

		public NamedConfigurationElement()
		{
		}

		public NamedConfigurationElement(string name)
		{
			Name = name;
		}

		[ConfigurationProperty(nameProperty, IsKey = true, IsRequired = true)]
		public string Name
		{
			get { return (string)this[nameProperty]; }
			set { this[nameProperty] = value; }
		}

		internal void DeserializeFrom(XmlReader reader)
		{
			DeserializeElement(reader, false);
		}
	}

	/// <summary>
	/// An entry with a name and the type of the provider it configures (the "type" attribute,
	/// an assembly-qualified type name).
	/// </summary>
	public class NameTypeConfigurationElement : NamedConfigurationElement
	{
		private const string typeProperty = "type";

		public NameTypeConfigurationElement()
		{
		}

		public NameTypeConfigurationElement(string name, Type type)
			: base(name)
		{
			Type = type;
		}

		[ConfigurationProperty(typeProperty, IsRequired = true)]
		public string TypeName
		{
			get { return (string)this[typeProperty]; }
			set { this[typeProperty] = value; }
		}

		public Type Type
		{
			get { return Type.GetType(TypeName, true); }
			set { TypeName = value == null ? null : value.AssemblyQualifiedName; }
		}
	}

	/// <summary>
	/// Entries of one element class, found by name.
	/// </summary>
	public class NamedElementCollection<T> : ConfigurationElementCollection where T : NamedConfigurationElement, new()
	{
		public T Get(string name)
		{
			return (T)BaseGet(name);
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new T();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((NamedConfigurationElement)element).Name;
		}
	}

	/// <summary>
	/// Entries whose element class depends on each entry: the provider type named by its "type"
	/// attribute carries [ConfigurationElementType] naming the data class the entry is read into.
	/// </summary>
	public class NameTypeConfigurationElementCollection<T> : ConfigurationElementCollection where T : NameTypeConfigurationElement
	{
		private static ConfigurationReflectionCache reflectionCache = new ConfigurationReflectionCache();

		public T Get(string name)
		{
			return (T)BaseGet(name);
		}

		public void Add(T element)
		{
			BaseAdd(element, true);
		}

		protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
		{
			if (elementName != AddElementName)
			{
				return base.OnDeserializeUnrecognizedElement(elementName, reader);
			}
			string typeName = reader.GetAttribute("type");
			if (String.IsNullOrEmpty(typeName))
			{
				throw new ConfigurationErrorsException("The entry has no type attribute.", reader);
			}
			Type providerType = Type.GetType(typeName, false);
			if (providerType == null)
			{
				throw new ConfigurationErrorsException("Cannot load type " + typeName, reader);
			}
			ConfigurationElementTypeAttribute attribute = reflectionCache.GetCustomAttribute<ConfigurationElementTypeAttribute>(providerType);
			Type dataType = attribute == null ? typeof(T) : attribute.ConfigurationType;
			if (!typeof(T).IsAssignableFrom(dataType))
			{
				throw new ConfigurationErrorsException("Type " + dataType.FullName + " is not a " + typeof(T).FullName, reader);
			}
			T element = (T)Activator.CreateInstance(dataType);
			element.DeserializeFrom(reader);
			// Mono reads a section a second time once System.Web has started: the entry read again
			// replaces the first.
			BaseAdd(element, false);
			return true;
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return (ConfigurationElement)Activator.CreateInstance(typeof(T));
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((NamedConfigurationElement)element).Name;
		}
	}
}
