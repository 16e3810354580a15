/*
 * Writes a configuration with one salted SHA-256 hash provider, points the library at it, and
 * checks that a created hash matches only the password it came from.
 */
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security.Configuration.Cryptography;
using Xunit;

namespace EnterpriseLibrary.Tests
{
	public class CryptographyTests
	{
		private static ConfigFile HashConfig()
		{
			return new ConfigFile(
				"<section name=\"securityCryptographyConfiguration\" type=\"Microsoft.Practices.EnterpriseLibrary.Security.Cryptography.Configuration.CryptographySettings, Microsoft.Practices.EnterpriseLibrary.Security.Cryptography\"/>",
				"<securityCryptographyConfiguration><hashProviders>" +
				"<add name=\"HashProvider\" type=\"Microsoft.Practices.EnterpriseLibrary.Security.Cryptography.HashAlgorithmProvider, Microsoft.Practices.EnterpriseLibrary.Security.Cryptography\" " +
				"algorithmType=\"System.Security.Cryptography.SHA256Managed, mscorlib\" saltEnabled=\"true\"/>" +
				"</hashProviders></securityCryptographyConfiguration>");
		}

		[Fact]
		public void PasswordHashComparesEqualOnlyForThatPassword()
		{
			using (ConfigFile config = HashConfig())
			{
				// The adapters store EnterpriseLibrary.Instance.CreateHash of the password; the
				// membership provider compares against it through Cryptographer.CompareHash.
				Vallevan.EnterpriseLibrary.EnterpriseLibrary library = new Vallevan.EnterpriseLibrary.EnterpriseLibrary();
				library.ConfigurationContext = new FileConfigurationSource(config.Path);
				// The password is hashed as UTF-16 bytes, and comparing must use the same encoding
				// or even the right password fails.
				byte[] stored = library.CreateHash(Encoding.Unicode.GetBytes("s3cret"));

				// The configured algorithm and salt: 16 bytes of salt, then a SHA-256 hash.
				Assert.Equal(16 + 32, stored.Length);
				Assert.True(Cryptographer.CompareHash("HashProvider", Encoding.Unicode.GetBytes("s3cret"), stored, library.ConfigurationContext));
				// One letter in another case gives other bytes and must not match.
				Assert.False(Cryptographer.CompareHash("HashProvider", Encoding.Unicode.GetBytes("s3creT"), stored, library.ConfigurationContext));
				// Each hash gets a fresh random salt, so two hashes of one password differ. That
				// is why the check goes through CompareHash and not byte equality.
				Assert.NotEqual(stored, library.CreateHash(Encoding.Unicode.GetBytes("s3cret")));
			}
		}
	}
}
