using System;
using System.Web;
using System.Configuration.Provider;

using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Vallevan.EnterpriseLibrary.Security;

using Microsoft.Web.Services3;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="RemoteMembershipProviderSoap", Namespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider")]
	public class RemotePermissionProviderProxyWse : Microsoft.Web.Services3.WebServicesClientProtocol, IRemotePermissionProviderProxy
	{
		int m_authenticationProviderType;
		string m_windowsAuthenticationMethod;

		public RemotePermissionProviderProxyWse(int authenticationProviderType, string windowsAuthenticationMethod)
		{
			this.m_authenticationProviderType = authenticationProviderType;
			this.m_windowsAuthenticationMethod = windowsAuthenticationMethod;
		}

		/// <remarks/>
		public new string Url
		{
			get
			{
				return base.Url;
			}
			set
			{
				base.Url = value;
			}
		}

		private RemotePermissionProviderProxyWse ValidatedProxy
		{
			get
			{
				if (this.AuthenticationProviderType == 1)
				{
					// Create a username token.
					Microsoft.Web.Services3.Security.Tokens.UsernameToken token = new Microsoft.Web.Services3.Security.Tokens.UsernameToken((string)System.AppDomain.CurrentDomain.GetData("Vallevan.UserName"), (string)System.AppDomain.CurrentDomain.GetData("Vallevan.Password"), Microsoft.Web.Services3.Security.Tokens.PasswordOption.SendPlainText);
                    this.SetClientCredential<Microsoft.Web.Services3.Security.Tokens.UsernameToken>(token);
					this.SetPolicy("ClientPolicy");
				}
				else if (this.WindowsAuthenticationMethod == "WSE")
				{
					this.SetPolicy("ClientPolicy");
				}
				else
				{
					this.UseDefaultCredentials = true;
				}

				return this;
			}
		}

		public int AuthenticationProviderType
		{
			get
			{
				return this.m_authenticationProviderType;
			}
			set
			{
				this.m_authenticationProviderType = value;
			}
		}

		public string WindowsAuthenticationMethod
		{
			get
			{
				return this.m_windowsAuthenticationMethod;
			}
			set
			{
				this.m_windowsAuthenticationMethod = value;
			}
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/Authorize", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool Authorize(string context)
		{
			object[] results = this.ValidatedProxy.Invoke("Authorize", new object[] {
																context});
			return ((bool)(results[0]));
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/GetPermissions", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string[] GetPermissions()
		{
			object[] results = this.ValidatedProxy.Invoke("GetPermissions", new object[0]);
			return ((string[])(results[0]));
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/SavePermissions", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void SavePermissions(PermissionDefinition[] permissions)
		{
			this.ValidatedProxy.Invoke("SavePermissions", new object[] {
						permissions});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/GetPermissionDefinitions", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public PermissionDefinition[] GetPermissionDefinitions()
		{
			object[] results = this.ValidatedProxy.Invoke("GetPermissionDefinitions", new object[0]);
			return ((PermissionDefinition[])(results[0]));
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/AddPermissionDefinition", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void AddPermissionDefinition(PermissionDefinition definition)
		{
			this.ValidatedProxy.Invoke("AddPermissionDefinition", new object[] {
						definition});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/DeletePermissionDefinition", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void DeletePermissionDefinition(PermissionDefinition definition)
		{
			this.ValidatedProxy.Invoke("DeletePermissionDefinition", new object[] {
						definition});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/UpdatePermissionDefinition", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void UpdatePermissionDefinition(PermissionDefinition definition)
		{
			this.ValidatedProxy.Invoke("UpdatePermissionDefinition", new object[] {
						definition});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/GetPermissionTypes", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public PermissionType[] GetPermissionTypes()
		{
			object[] results = this.ValidatedProxy.Invoke("GetPermissionTypes", new object[0]);
			return ((PermissionType[])(results[0]));
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/AddPermissionType", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void AddPermissionType(PermissionType type)
		{
			this.ValidatedProxy.Invoke("AddPermissionType", new object[] {
						type});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/DeletePermissionType", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void DeletePermissionType(int permissionTypeId)
		{
			this.ValidatedProxy.Invoke("DeletePermissionType", new object[] {
						permissionTypeId});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/UpdatePermissionType", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void UpdatePermissionType(PermissionType type)
		{
			this.ValidatedProxy.Invoke("UpdatePermissionType", new object[] {
						type});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/UpdateRolePermissions", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
		{
			this.ValidatedProxy.Invoke("UpdateRolePermissions", new object[] {
						addedRolePermissions,
						deletedRolePermissions});
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/GetRolePermissions", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RolePermission[] GetRolePermissions(string roleName)
		{
			object[] results = this.ValidatedProxy.Invoke("GetRolePermissions", new object[] {
						roleName});
			return ((RolePermission[])(results[0]));
		}


		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider/GetPermissionTargetDefinitions", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
		{
			object[] results = this.ValidatedProxy.Invoke("GetPermissionTargetDefinitions", new object[0]);
			return ((PermissionTargetDefinition[])(results[0]));
		}

		bool IRemotePermissionProviderProxy.UseDefaultCredentials
		{
			get
			{
				return base.UseDefaultCredentials;
			}
			set
			{
				base.UseDefaultCredentials = value;
			}
		}
	}

}
