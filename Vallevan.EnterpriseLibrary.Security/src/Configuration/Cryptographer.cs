using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography;

namespace Vallevan.EnterpriseLibrary.Security.Configuration.Cryptography
{
	/// <summary>
	/// Hash comparison with a named hash provider of a given configuration source.
	/// </summary>
	public class Cryptographer
	{
		public static bool CompareHash(string hashInstance, byte[] plaintext, byte[] hashedText, object configurationContext)
		{
			return new HashProviderFactory((IConfigurationSource)configurationContext).Create(hashInstance).CompareHash(plaintext, hashedText);
		}
	}
}
