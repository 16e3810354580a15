/*
 * Default resolver that reads the property of the same name from the object that the parent
 * resolver returns for a bag.
 */
namespace Jalnora.Common.Properties
{
	public class ParentDefaultResolver : IDefaultResolver
	{
		private IParentResolver m_parentResolver;
		private string m_propertyName;
		private string[] m_Depends = new string[] {};
		
		public ParentDefaultResolver(IParentResolver parentResolver, string propName)
		{
			m_parentResolver = parentResolver;
			m_propertyName = propName;
		}

		#region IDefaultResolver Members

		/// <summary>
		/// The parent's value is written to value, but the method returns false, so
		/// CompositeResolver.GetDefaultValue goes on to later resolvers.
		/// </summary>
		public bool GetDefaultValue(IPropertyBag properties, out object value)
		{

			object parent = m_parentResolver.GetParent(properties);

			value = PropertyAccessor.GetValue(parent, m_propertyName);
			
			return false;
		}

		public string[] GetDependencies()
		{
			return m_Depends;
		}

		#endregion
	}

}
