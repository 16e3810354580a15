// Replacement for Web Services Enhancements 3.0 (Microsoft.Web.Services3): the context of the request
// a service under a policy is answering, with the token its caller was authenticated by.
using System;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
	public class SoapContext
	{
		private SecurityToken m_IdentityToken;

		public SecurityToken IdentityToken
		{
			get { return m_IdentityToken; }
			set { m_IdentityToken = value; }
		}
	}

	public sealed class RequestSoapContext
	{
		internal const string ItemKey = "Microsoft.Web.Services3.RequestSoapContext";

		public static SoapContext Current
		{
			get { return HttpContext.Current == null ? null : (SoapContext)HttpContext.Current.Items[ItemKey]; }
		}
	}
}

namespace Microsoft.Web.Services3.Messaging
{
	/// <summary>
	/// Server side of the policies: before a method of a service class under [Policy] runs, the
	/// caller's user-name token is authenticated through the membership provider, or the call fails
	/// with a SOAP fault.
	/// </summary>
	public class PolicyEnforcementExtension : SoapExtension
	{
		public override object GetInitializer(Type serviceType)
		{
			return null;
		}

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return null;
		}

		public override void Initialize(object initializer)
		{
		}

		public override void ProcessMessage(SoapMessage message)
		{
			SoapServerMessage serverMessage = message as SoapServerMessage;
			if (message.Stage != SoapMessageStage.AfterDeserialize || serverMessage == null
				|| !serverMessage.Server.GetType().IsDefined(typeof(PolicyAttribute), true))
			{
				return;
			}
			UsernameToken token = ReadToken(HttpContext.Current.Request.Headers["Authorization"]);
			if (token == null || !Membership.ValidateUser(token.Username, token.Password))
			{
				throw new SoapException("The security token could not be authenticated or authorized.", SoapException.ClientFaultCode);
			}
			token.Principal = new GenericPrincipal(new GenericIdentity(token.Username, "UsernameToken"),
				Roles.Enabled ? Roles.GetRolesForUser(token.Username) : new string[0]);
			SoapContext context = new SoapContext();
			context.IdentityToken = token;
			HttpContext.Current.Items[RequestSoapContext.ItemKey] = context;
		}

		private static UsernameToken ReadToken(string authorization)
		{
			if (authorization == null || !authorization.StartsWith("Basic "))
			{
				return null;
			}
			string credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6)));
			int colon = credentials.IndexOf(':');
			if (colon < 0)
			{
				return null;
			}
			return new UsernameToken(credentials.Substring(0, colon), credentials.Substring(colon + 1), PasswordOption.SendPlainText);
		}
	}
}
