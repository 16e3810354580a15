// Replacement for Web Services Enhancements 3.0 (Microsoft.Web.Services3): the security tokens that
// 054 sends and 055 reads.
using System.Security.Principal;

namespace Microsoft.Web.Services3.Security.Tokens
{
	public enum PasswordOption
	{
		SendPlainText
	}

	/// <summary>
	/// A token whose Principal is set by the service once the token is authenticated.
	/// </summary>
	public abstract class SecurityToken
	{
		private IPrincipal m_Principal;

		public IPrincipal Principal
		{
			get { return m_Principal; }
			set { m_Principal = value; }
		}
	}

	public class UsernameToken : SecurityToken
	{
		private string m_Username;
		private string m_Password;

		public UsernameToken(string username, string password, PasswordOption passwordOption)
		{
			m_Username = username;
			m_Password = password;
		}

		public string Username
		{
			get { return m_Username; }
		}

		public string Password
		{
			get { return m_Password; }
		}
	}
}
