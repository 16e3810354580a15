using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.Configuration
{
	/// <summary>
	/// A permission provider entry of the "vallevanSecurityConfiguration" section.
	/// </summary>
	public class PermissionProviderData : NameTypeConfigurationElement
	{
		public PermissionProviderData()
		{
		}

		public PermissionProviderData(string name, Type type)
			: base(name, type)
		{
		}

		/// <summary>
		/// The value of an attribute of the entry, by its name in the file.
		/// </summary>
		public object GetPropertyValue(string propertyName)
		{
			return base[propertyName];
		}
	}
}
