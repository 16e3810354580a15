// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): the attributes that mark what the
// builder injects.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
	/// <summary>
	/// Marks a constructor parameter or a property whose value the builder supplies. Subclasses say
	/// where the value comes from.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public abstract class ParameterAttribute : Attribute
	{
		public abstract object GetValue(IBuilderContext context, Type memberType);
	}

	/// <summary>
	/// The member gets a new object of its type, built through the same chain.
	/// </summary>
	public sealed class CreateNewAttribute : ParameterAttribute
	{
		public override object GetValue(IBuilderContext context, Type memberType)
		{
			return context.HeadOfChain.BuildUp(context, memberType, null, null);
		}
	}

	/// <summary>
	/// The constructor the builder calls when a type has several.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false)]
	public sealed class InjectionConstructorAttribute : Attribute
	{
	}
}
