using System.Configuration;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;

using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	/// <summary>
	/// The permission provider entry of the web service client, with the settings the add-in writes:
	/// the service address and how the caller is authenticated.
	/// </summary>
	[Assembler(typeof(RemotePermissionProviderAssembler))]
	public class RemotePermissionProviderData : PermissionProviderData
	{
		private const string baseUrlProperty = "baseUrl";
		private const string authenticationProviderTypeProperty = "AuthenticationProviderType";
		private const string windowsAuthenticationMethodProperty = "WindowsAuthenticationMethod";

		[ConfigurationProperty(baseUrlProperty, IsRequired = true)]
		public string BaseUrl
		{
			get { return (string)this[baseUrlProperty]; }
		}

		[ConfigurationProperty(authenticationProviderTypeProperty, IsRequired = true)]
		public int AuthenticationProviderType
		{
			get { return (int)this[authenticationProviderTypeProperty]; }
		}

		[ConfigurationProperty(windowsAuthenticationMethodProperty)]
		public string WindowsAuthenticationMethod
		{
			get { return (string)this[windowsAuthenticationMethodProperty]; }
		}
	}
}
