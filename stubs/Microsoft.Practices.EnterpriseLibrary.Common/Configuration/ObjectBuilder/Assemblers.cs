// Stand-in for Enterprise Library's assembler plumbing (Microsoft.Practices.EnterpriseLibrary.Common):
// a provider's configuration data names, with [Assembler], the class that builds the provider from it.
using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder
{
	public interface IAssembler<TObject, TConfiguration>
	{
		TObject Assemble(IBuilderContext context, TConfiguration objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class AssemblerAttribute : Attribute
	{
		private Type m_AssemblerType;

		public AssemblerAttribute(Type assemblerType)
		{
			m_AssemblerType = assemblerType;
		}

		public Type AssemblerType
		{
			get { return m_AssemblerType; }
		}
	}

	/// <summary>
	/// Attribute lookups, kept once looked up.
	/// </summary>
	public class ConfigurationReflectionCache
	{
		private Dictionary<KeyValuePair<Type, Type>, Attribute> m_Attributes = new Dictionary<KeyValuePair<Type, Type>, Attribute>();

		public TAttribute GetCustomAttribute<TAttribute>(Type type) where TAttribute : Attribute
		{
			KeyValuePair<Type, Type> key = new KeyValuePair<Type, Type>(typeof(TAttribute), type);
			Attribute attribute;
			lock (m_Attributes)
			{
				if (!m_Attributes.TryGetValue(key, out attribute))
				{
					attribute = Attribute.GetCustomAttribute(type, typeof(TAttribute), false);
					m_Attributes.Add(key, attribute);
				}
			}
			return (TAttribute)attribute;
		}
	}

	/// <summary>
	/// Builds an object from its configuration data through the assembler the data's class names.
	/// </summary>
	public class AssemblerBasedObjectFactory<TObject, TConfiguration>
		where TObject : class
		where TConfiguration : class
	{
		public virtual TObject Create(IBuilderContext context, TConfiguration objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
		{
			Type dataType = objectConfiguration.GetType();
			AssemblerAttribute attribute = reflectionCache.GetCustomAttribute<AssemblerAttribute>(dataType);
			if (attribute == null)
			{
				throw new InvalidOperationException("Type " + dataType.FullName + " has no [Assembler] attribute.");
			}
			IAssembler<TObject, TConfiguration> assembler = Activator.CreateInstance(attribute.AssemblerType) as IAssembler<TObject, TConfiguration>;
			if (assembler == null)
			{
				throw new InvalidOperationException("Assembler " + attribute.AssemblerType.FullName + " does not build " + typeof(TObject).FullName + " from " + typeof(TConfiguration).FullName);
			}
			return assembler.Assemble(context, objectConfiguration, configurationSource, reflectionCache);
		}
	}

	/// <summary>
	/// Builds an object from its named entry: the subclass finds the entry in the source, the
	/// entry's assembler builds the object.
	/// </summary>
	public abstract class AssemblerBasedCustomFactory<TObject, TConfiguration> : AssemblerBasedObjectFactory<TObject, TConfiguration>
		where TObject : class
		where TConfiguration : class
	{
		protected abstract TConfiguration GetConfiguration(string name, IConfigurationSource configurationSource);

		public TObject Create(IBuilderContext context, string name, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
		{
			TConfiguration objectConfiguration = GetConfiguration(name, configurationSource);
			if (objectConfiguration == null)
			{
				throw new System.Configuration.ConfigurationErrorsException("No configuration entry named " + name + " for " + typeof(TObject).FullName);
			}
			return Create(context, objectConfiguration, configurationSource, reflectionCache);
		}

		public TObject Create(string name, IConfigurationSource configurationSource)
		{
			Builder builder = new Builder();
			IBuilderContext context = new BuilderContext(builder.Strategies.MakeStrategyChain(), new Locator());
			return Create(context, name, configurationSource, new ConfigurationReflectionCache());
		}
	}
}
