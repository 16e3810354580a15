// Replacement for Web Services Enhancements 3.0 (Microsoft.Web.Services3): the client protocol of
// 054's proxies. A proxy under a policy sends its user-name token with each request, in plain text
// over the transport (the Basic scheme of the Authorization header).
using System;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		private SecurityToken m_ClientCredential;
		private Policy m_Policy;

		public void SetClientCredential<TSecurityToken>(TSecurityToken token) where TSecurityToken : SecurityToken
		{
			m_ClientCredential = token;
		}

		public void SetPolicy(string policyName)
		{
			m_Policy = new Policy(policyName);
		}

		protected override WebRequest GetWebRequest(Uri uri)
		{
			WebRequest request = base.GetWebRequest(uri);
			UsernameToken token = m_ClientCredential as UsernameToken;
			if (m_Policy != null && token != null)
			{
				request.Headers[HttpRequestHeader.Authorization] = "Basic " +
					Convert.ToBase64String(Encoding.UTF8.GetBytes(token.Username + ":" + token.Password));
			}
			return request;
		}
	}
}
