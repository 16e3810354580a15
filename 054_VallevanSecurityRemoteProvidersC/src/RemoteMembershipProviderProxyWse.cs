/*
 * Client-side SOAP proxy that turns each membership operation into a call on the remote membership
 * web service. It is built on the WSE client protocol, so WS-Security tokens and policies can be
 * applied to its messages. The constructor picks the authentication once: a username token with a
 * policy, a policy alone, or the current Windows credentials, and every later call uses that
 * setup. Each method packs its arguments into an object array in the order of the service's
 * parameters, calls Invoke with the operation name, and unpacks the returned array, where the
 * return value sits at index 0 and any out value follows it. Nothing here sets Url, so whoever
 * creates the proxy must set it before the first call.
 */
using System;
using System.ComponentModel;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security.Tokens;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	/// <summary>
	/// Proxy for the remote membership web service. Authentication is fixed once, in the
	/// constructor, as in the role proxy.
	/// </summary>
	[DesignerCategory("code"), WebServiceBinding(Name="RemoteMembershipProviderSoap", Namespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider")]
	public class RemoteMembershipProviderProxyWse : WebServicesClientProtocol, IRemoteMembershipProviderProxy
	{
		/// <summary>
		/// Read only by the constructor's branch choice, where the value 1 selects the
		/// username-token path.
		/// </summary>
		private int m_authenticationProviderType;
		/// <summary>
		/// Compared with "WSE" only when AuthenticationProviderType is not 1. The comparison is
		/// case-sensitive, and null falls through to the default-credentials branch.
		/// </summary>
		private string m_windowsAuthenticationMethod;

		/// <summary>
		/// Authentication is configured here and nowhere else. The two property setters change the
		/// stored values but do not touch the credentials or policy already applied.
		/// </summary>
		public RemoteMembershipProviderProxyWse(int authenticationProviderType, string windowsAuthenticationMethod)
		{
			// Both values are stored before the branch below because the branch reads them back
			// through the properties.
			this.AuthenticationProviderType = authenticationProviderType;
			this.WindowsAuthenticationMethod = windowsAuthenticationMethod;
			// A provider type of 1 wins over any Windows method. For example, type 1 with method
			// "WSE" still takes the username-token branch.
			if (this.AuthenticationProviderType == 1)
			{
				// The user name and password come from the current AppDomain's data slots, so they
				// must be stored there before the proxy is built. PasswordOption.SendPlainText
				// puts the password itself in the token rather than a digest of it.
				UsernameToken userToken = new UsernameToken((string)AppDomain.CurrentDomain.GetData("Vallevan.UserName"), (string)AppDomain.CurrentDomain.GetData("Vallevan.Password"), PasswordOption.SendPlainText);
				// The token becomes the client credential that the policy set on the next line
				// works with for each outgoing message.
				this.SetClientCredential<UsernameToken>(userToken);
				// ClientPolicy is looked up by name in the WSE policy configuration, and that
				// configuration decides how the token is applied.
				this.SetPolicy("ClientPolicy");
			}
			else if (this.WindowsAuthenticationMethod == "WSE")
			{
				// The same named policy is applied, but this class sets no client credential for
				// it.
				this.SetPolicy("ClientPolicy");
			}
			else
			{
				// Any other method value, null included, sends the current Windows identity's
				// credentials through HTTP authentication and applies no WSE policy.
				this.UseDefaultCredentials = true;
			}
		}

		/// <summary>
		/// Assigning this after construction only changes the stored value, because the constructor
		/// has already chosen the authentication branch.
		/// </summary>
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

		/// <summary>
		/// Like WindowsAuthenticationMethod, this is only consulted during construction.
		/// </summary>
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

		/// <summary>
		/// The attribute sets document/literal style with wrapped parameters. Arguments travel as
		/// child elements of a request element named after the operation, in the service namespace.
		/// The first string is the SOAPAction and must match the one the server expects.
		/// </summary>
		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetApplicationName", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetApplicationName()
		{
			// Invoke serializes the arguments, sends the request and returns the response values
			// in order. A SOAP fault surfaces as a SoapException, which is not caught here, and
			// the same holds for every method below.
			object[] results = this.Invoke("GetApplicationName", new object[0]);
			// The single return value is at index 0. A null string from the service comes back as
			// null.
			return ((string)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/SetApplicationName", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void SetApplicationName(string value)
		{
			// The operation has no return value, so Invoke's result is discarded. The name is
			// passed to the service and not stored in this proxy.
			this.Invoke("SetApplicationName", new object[] {
				value});
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/ChangePassword", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool ChangePassword(string username, string oldPassword, string newPassword)
		{
			// Arguments are positional, so their order must match the service operation's
			// parameter list.
			object[] results = this.Invoke("ChangePassword", new object[] {
				username,
				oldPassword,
				newPassword});
			// This is an unboxing cast, so a missing or non-bool value in slot 0 throws instead of
			// yielding false.
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/ChangePasswordQuestionAndAnswer", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
		{
			// The current password travels in the same request as the new question and answer.
			object[] results = this.Invoke("ChangePasswordQuestionAndAnswer", new object[] {
				username,
				password,
				newPasswordQuestion,
				newPasswordAnswer});
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/CreateUser", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public MembershipUserStruct CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
		{
			// providerUserKey is sent as an untyped object, so its runtime type must be one the
			// XML serializer can write into the request.
			object[] results = this.Invoke("CreateUser", new object[] {
				username,
				password,
				email,
				passwordQuestion,
				passwordAnswer,
				isApproved,
				providerUserKey});
			// Out values follow the return value in the response array: the create status is at
			// index 1 and the created user at index 0.
			status = ((MembershipCreateStatus)(results[1]));
			return ((MembershipUserStruct)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/DeleteUser", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool DeleteUser(string username, bool deleteAllRelatedData)
		{
			// deleteAllRelatedData is passed through unchanged, and the service decides what it
			// covers.
			object[] results = this.Invoke("DeleteUser", new object[] {
				username,
				deleteAllRelatedData});
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetEnablePasswordReset", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool GetEnablePasswordReset()
		{
			// Settings such as this one are fetched from the service on every call because the
			// proxy keeps no cache.
			object[] results = this.Invoke("GetEnablePasswordReset", new object[0]);
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetEnablePasswordRetrieval", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool GetEnablePasswordRetrieval()
		{
			// This is a separate round trip from GetEnablePasswordReset, even though both take no
			// arguments.
			object[] results = this.Invoke("GetEnablePasswordRetrieval", new object[0]);
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/FindUsersByEmail", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public MembershipUserStruct[] FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			// Paging values are sent as given, with no range check on pageIndex or pageSize here.
			object[] results = this.Invoke("FindUsersByEmail", new object[] {
				emailToMatch,
				pageIndex,
				pageSize});
			// totalRecords is read from index 1, while the page of users is at index 0.
			totalRecords = ((int)(results[1]));
			return ((MembershipUserStruct[])(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/FindUsersByName", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public MembershipUserStruct[] FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
		{
			// The shape is the same as FindUsersByEmail: match text, page index and page size,
			// with the total returned as the second response value.
			object[] results = this.Invoke("FindUsersByName", new object[] {
				usernameToMatch,
				pageIndex,
				pageSize});
			totalRecords = ((int)(results[1]));
			return ((MembershipUserStruct[])(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetAllUsers", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public MembershipUserStruct[] GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
		{
			// Only the two paging values are sent, with no match text.
			object[] results = this.Invoke("GetAllUsers", new object[] {
				pageIndex,
				pageSize});
			// The out total again comes from index 1.
			totalRecords = ((int)(results[1]));
			return ((MembershipUserStruct[])(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetNumberOfUsersOnline", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public int GetNumberOfUsersOnline()
		{
			// The int result is unboxed from index 0.
			object[] results = this.Invoke("GetNumberOfUsersOnline", new object[0]);
			return ((int)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetPassword", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetPassword(string username, string answer)
		{
			// The answer travels in the request body next to the user name. The string the service
			// returns is handed straight back.
			object[] results = this.Invoke("GetPassword", new object[] {
				username,
				answer});
			return ((string)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetUserByName", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public MembershipUserStruct GetUserByName(string username, bool userIsOnline)
		{
			// userIsOnline is forwarded with the lookup, and any effect it has happens on the
			// server.
			object[] results = this.Invoke("GetUserByName", new object[] {
				username,
				userIsOnline});
			return ((MembershipUserStruct)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetUserByKey", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public MembershipUserStruct GetUserByKey(object providerUserKey, bool userIsOnline)
		{
			// The key is sent as an object, like CreateUser's providerUserKey.
			object[] results = this.Invoke("GetUserByKey", new object[] {
				providerUserKey,
				userIsOnline});
			return ((MembershipUserStruct)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetUserNameByEmail", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetUserNameByEmail(string email)
		{
			// The e-mail is the only argument, and the service's string result is returned
			// unchanged.
			object[] results = this.Invoke("GetUserNameByEmail", new object[] {
				email});
			return ((string)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetMaxInvalidPasswordAttempts", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public int GetMaxInvalidPasswordAttempts()
		{
			// This and the following policy getters each make a round trip with an empty argument
			// array.
			object[] results = this.Invoke("GetMaxInvalidPasswordAttempts", new object[0]);
			return ((int)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetMinRequiredNonAlphanumericCharacters", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public int GetMinRequiredNonAlphanumericCharacters()
		{
			object[] results = this.Invoke("GetMinRequiredNonAlphanumericCharacters", new object[0]);
			return ((int)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetMinRequiredPasswordLength", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public int GetMinRequiredPasswordLength()
		{
			object[] results = this.Invoke("GetMinRequiredPasswordLength", new object[0]);
			return ((int)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetPasswordAttemptWindow", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public int GetPasswordAttemptWindow()
		{
			object[] results = this.Invoke("GetPasswordAttemptWindow", new object[0]);
			return ((int)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetPasswordFormat", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public MembershipPasswordFormat GetPasswordFormat()
		{
			// The enum is unboxed from slot 0, after the serializer has read it from the response
			// as a MembershipPasswordFormat.
			object[] results = this.Invoke("GetPasswordFormat", new object[0]);
			return ((MembershipPasswordFormat)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetPasswordStrengthRegularExpression", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetPasswordStrengthRegularExpression()
		{
			// The expression is returned as text, and this proxy does not compile or check it.
			object[] results = this.Invoke("GetPasswordStrengthRegularExpression", new object[0]);
			return ((string)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetRequiresQuestionAndAnswer", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool GetRequiresQuestionAndAnswer()
		{
			object[] results = this.Invoke("GetRequiresQuestionAndAnswer", new object[0]);
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/GetRequiresUniqueEmail", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool GetRequiresUniqueEmail()
		{
			object[] results = this.Invoke("GetRequiresUniqueEmail", new object[0]);
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/ResetPassword", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string ResetPassword(string username, string answer)
		{
			// The string from the service is passed straight back.
			object[] results = this.Invoke("ResetPassword", new object[] {
				username,
				answer});
			return ((string)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/UnlockUser", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool UnlockUser(string userName)
		{
			// The user name is the only argument, and the bool comes from slot 0.
			object[] results = this.Invoke("UnlockUser", new object[] {
				userName});
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/UpdateUser", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void UpdateUser(MembershipUserStruct user)
		{
			// The whole user struct is serialized into the request, and no response value is read.
			this.Invoke("UpdateUser", new object[] {
				user});
		}

		[SoapDocumentMethod("Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider/ValidateUser", RequestNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", ResponseNamespace="Vallevan.Security.RemoteProvidersServer/RemoteMembershipProvider", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public bool ValidateUser(string username, string password)
		{
			// These credentials to check travel in the message body, separately from the
			// authentication the constructor set up for the call itself.
			object[] results = this.Invoke("ValidateUser", new object[] {
				username,
				password});
			return ((bool)(results[0]));
		}
	}
}
