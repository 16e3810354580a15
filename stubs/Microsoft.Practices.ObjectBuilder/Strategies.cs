// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): the two strategies every builder
// has, creation and property injection.
using System;
using System.Reflection;

namespace Microsoft.Practices.ObjectBuilder
{
	/// <summary>
	/// Creates the object when none is given: through the constructor marked [InjectionConstructor],
	/// else the only public constructor, else the parameterless one. Parameters marked with a
	/// ParameterAttribute get its value; the others are looked up in the locator by their type.
	/// </summary>
	public class CreationStrategy : BuilderStrategy
	{
		public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
		{
			if (existing == null)
			{
				ConstructorInfo constructor = SelectConstructor(typeToBuild);
				ParameterInfo[] parameters = constructor.GetParameters();
				object[] values = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					ParameterAttribute attribute = (ParameterAttribute)Attribute.GetCustomAttribute(parameters[i], typeof(ParameterAttribute));
					values[i] = attribute != null
						? attribute.GetValue(context, parameters[i].ParameterType)
						: context.Locator.Get(parameters[i].ParameterType);
				}
				existing = constructor.Invoke(values);
			}
			return base.BuildUp(context, typeToBuild, existing, idToBuild);
		}

		private static ConstructorInfo SelectConstructor(Type type)
		{
			ConstructorInfo[] constructors = type.GetConstructors();
			foreach (ConstructorInfo constructor in constructors)
			{
				if (constructor.IsDefined(typeof(InjectionConstructorAttribute), false))
				{
					return constructor;
				}
			}
			if (constructors.Length == 1)
			{
				return constructors[0];
			}
			ConstructorInfo parameterless = type.GetConstructor(Type.EmptyTypes);
			if (parameterless == null)
			{
				throw new InvalidOperationException("Cannot select a constructor for " + type.FullName);
			}
			return parameterless;
		}
	}

	/// <summary>
	/// Sets every writable public property marked with a ParameterAttribute.
	/// </summary>
	public class PropertySetterStrategy : BuilderStrategy
	{
		public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
		{
			if (existing != null)
			{
				foreach (PropertyInfo property in existing.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					ParameterAttribute attribute = (ParameterAttribute)Attribute.GetCustomAttribute(property, typeof(ParameterAttribute));
					if (attribute != null && property.CanWrite)
					{
						property.SetValue(existing, attribute.GetValue(context, property.PropertyType), null);
					}
				}
			}
			return base.BuildUp(context, typeToBuild, existing, idToBuild);
		}
	}
}
