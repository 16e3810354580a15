// Stand-in for Enterprise Library (Microsoft.Practices.EnterpriseLibrary.Common): the attribute that
// names, on a provider class, the configuration data class its entries are read into.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ConfigurationElementTypeAttribute : Attribute
	{
		private Type m_ConfigurationType;

		public ConfigurationElementTypeAttribute(Type configurationType)
		{
			m_ConfigurationType = configurationType;
		}

		public Type ConfigurationType
		{
			get { return m_ConfigurationType; }
		}
	}
}
