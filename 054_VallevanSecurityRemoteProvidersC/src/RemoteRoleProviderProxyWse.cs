/*
 * Wraps a remote role service in a SOAP client built on the WSE client protocol. The constructor
 * chooses how calls are authenticated: a username token with a named client policy, that policy
 * alone, or the default Windows credentials. Each interface method packs its arguments into an
 * object array and passes them to Invoke under the operation's name. It then casts the first
 * result element to the declared return type. Authentication is fixed once at construction, so the
 * Url property is the only setting that needs to be set before the first call.
 */
using Vallevan.Security.RemoteProvidersClient.WSE;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security.Tokens;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
    /// <summary>
    /// Each method's SoapDocumentMethod action and its request and response namespaces must match
    /// what the service expects, or the call does not reach the intended operation.
    /// </summary>
    [DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Web.Services", "2.0.50727.42"),
     WebServiceBinding(Name="RemoteMembershipProviderSoap", Namespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider")]
    public class RemoteRoleProviderProxyWse : WebServicesClientProtocol, IRemoteRoleProviderProxy
    {
        		// Fields
		private int m_authenticationProviderType;
		/// <summary>
		/// These two fields hold the values passed to the constructor; the constructor is the only
		/// code that reads them.
		/// </summary>
		private string m_windowsAuthenticationMethod;

        // Methods
        public RemoteRoleProviderProxyWse(int authenticationProviderType, string windowsAuthenticationMethod)
        {
            // Both values are stored first because the branch below reads them back through the
            // properties.
            this.AuthenticationProviderType = authenticationProviderType; 
            this.WindowsAuthenticationMethod = windowsAuthenticationMethod;

            // Type 1 authenticates with a WS-Security username token; any other type moves on to
            // the Windows method check.
            if (this.AuthenticationProviderType == 1)
            {
				// The user name and password are read from app-domain data, so the host must store
				// them before it creates the proxy. The cast throws InvalidCastException if a
				// stored value is not a string, and the password goes into the token as plain
				// text.
				UsernameToken userToken = new UsernameToken((string)AppDomain.CurrentDomain.GetData("Vallevan.UserName"), (string)AppDomain.CurrentDomain.GetData("Vallevan.Password"), PasswordOption.SendPlainText); 
                // The token is registered as the client credential for the policy that is applied
                // next.
                this.SetClientCredential<UsernameToken>(userToken);
                this.SetPolicy("ClientPolicy");
            }
            else if (this.WindowsAuthenticationMethod == "WSE")
            {
                // The match on "WSE" is exact and case-sensitive. The policy is applied without a
                // username token being set here.
                this.SetPolicy("ClientPolicy");
            }
            else
            {
                // Every other case lands here, for example type 0 with a null method, because null
                // is not equal to "WSE".
                this.UseDefaultCredentials = true;
            }
        }

        // Properties
        public new string Url
        {
            // The getter and setter forward to the inherited endpoint, which is where Invoke sends
            // every request; the new modifier lets this class expose its own member for it.
            get
            {
                return base.Url;
            }
            set
            {
                base.Url = value;
            }
        }
		
		public string WindowsAuthenticationMethod
		{
			// Changing this after construction does not reapply a policy or credentials.
			get
			{
				return this.m_windowsAuthenticationMethod;
			}
			set
			{
				this.m_windowsAuthenticationMethod = value;
			}
		}
		
		public int AuthenticationProviderType
		{
			// Only the constructor acts on this value, so setting it later has no effect on how
			// calls are authenticated.
			get
			{
				return this.m_authenticationProviderType;
			}
			set
			{
				this.m_authenticationProviderType = value;
			}
		}

		public new bool UseDefaultCredentials
        {
            // Forwards to the inherited flag, which the constructor sets to true in its fallback
            // branch.
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
            }
        }

		
		#region Implementation of IRemoteRoleProviderProxy

		/// <summary>
		/// Invoke returns the response's output values with the return value at index 0; the cast
		/// here yields null if the service returns no name.
		/// </summary>
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/GetApplicationName", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetApplicationName()
		{
			// An empty argument array is sent because the operation takes no parameters.
			object[] results = this.Invoke("GetApplicationName", new object[0]);
			return ((string)(results[0]));
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/SetApplicationName", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void SetApplicationName(string value)
		{
			// Invoke's result is ignored; a server fault is raised from Invoke as an exception
			// instead.
			this.Invoke("SetApplicationName", new object[] {
				value});
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/AddUsersToRoles", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void AddUsersToRoles(string[] usernames, string[] roleNames)
		{
			// Both arrays are sent whole and in the given order, and any pairing of users with
			// roles happens on the server.
			this.Invoke("AddUsersToRoles", new object[] {
				usernames,
				roleNames});
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/CreateRole", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void CreateRole(string roleName)
		{
			this.Invoke("CreateRole", new object[] {
				roleName});
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/DeleteRole", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool DeleteRole(string roleName, bool throwOnPopulatedRole)
		{
			// throwOnPopulatedRole is forwarded unchanged as the second positional argument.
			object[] results = this.Invoke("DeleteRole", new object[] {
				roleName,
				throwOnPopulatedRole});
			// This is an unboxing cast, so a null result throws instead of becoming false.
			return ((bool)(results[0]));
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/FindUsersInRole", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string[] FindUsersInRole(string roleName, string usernameToMatch)
		{
			// usernameToMatch is sent as given; no pattern handling happens on the client.
			object[] results = this.Invoke("FindUsersInRole", new object[] {
				roleName,
				usernameToMatch});
			// A null array from the service passes to the caller unchanged.
			return ((string[])(results[0]));
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/GetAllRoles", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string[] GetAllRoles()
		{
			// No arguments are sent; the whole role list comes back in a single response.
			object[] results = this.Invoke("GetAllRoles", new object[0]);
			return ((string[])(results[0]));
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/GetRolesForUser", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string[] GetRolesForUser(string username)
		{
			// The single user name is wrapped in an array to match the operation's one parameter.
			object[] results = this.Invoke("GetRolesForUser", new object[] {
				username});
			return ((string[])(results[0]));
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/GetUsersInRole", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string[] GetUsersInRole(string roleName)
		{
			object[] results = this.Invoke("GetUsersInRole", new object[] {
				roleName});
			// The deserialized array is returned directly, with no copying or filtering.
			return ((string[])(results[0]));
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/IsUserInRole", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool IsUserInRole(string username, string roleName)
		{
			// The argument order must follow the operation's parameters: user first, then role.
			object[] results = this.Invoke("IsUserInRole", new object[] {
				username,
				roleName});
			// Like DeleteRole, this throws if the response carries no value.
			return ((bool)(results[0]));
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/RemoveUsersFromRoles", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
		{
			// This mirrors AddUsersToRoles: both arrays go in one call and nothing is returned.
			this.Invoke("RemoveUsersFromRoles", new object[] {
				usernames,
				roleNames});
		}
		
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider/RoleExists", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool RoleExists(string roleName)
		{
			// The existence check is a full remote round trip each time, because nothing is cached
			// here.
			object[] results = this.Invoke("RoleExists", new object[] {
				roleName});
			return ((bool)(results[0]));
		}
		#endregion
	}


}
