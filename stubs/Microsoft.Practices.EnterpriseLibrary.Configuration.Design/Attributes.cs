// Plain stand-in for the configuration console's property attributes and editors
// (Microsoft.Practices.EnterpriseLibrary.Configuration.Design): they describe node properties to the
// console's property grid.
using System;
using System.Drawing.Design;

namespace Microsoft.Practices.EnterpriseLibrary.Configuration.Design
{
	/// <summary>
	/// The node class a reference property may point to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ReferenceTypeAttribute : Attribute
	{
		private Type m_ReferenceType;

		public ReferenceTypeAttribute(Type referenceType)
		{
			m_ReferenceType = referenceType;
		}

		public Type ReferenceType
		{
			get { return m_ReferenceType; }
		}
	}

	/// <summary>
	/// The type a type property's value must derive from or implement.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class BaseTypeAttribute : Attribute
	{
		private Type m_BaseType;

		public BaseTypeAttribute(Type baseType)
		{
			m_BaseType = baseType;
		}

		public Type BaseType
		{
			get { return m_BaseType; }
		}
	}

	public class ReferenceEditor : UITypeEditor
	{
	}

	public class TypeSelectorEditor : UITypeEditor
	{
	}
}

namespace Microsoft.Practices.EnterpriseLibrary.Configuration.Design.Validation
{
	/// <summary>
	/// The property must have a value before the configuration is saved.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class RequiredAttribute : Attribute
	{
	}
}
