// Stand-in for Enterprise Library's Cryptography block (Microsoft.Practices.EnterpriseLibrary.Security.Cryptography):
// a hash provider over a framework hash algorithm, optionally salted.
using System;
using System.Security.Cryptography;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Security.Cryptography
{
	public interface IHashProvider
	{
		byte[] CreateHash(byte[] plaintext);
		bool CompareHash(byte[] plaintext, byte[] hashedtext);
	}

	/// <summary>
	/// With salt enabled a hash is a random salt followed by the hash of salt and plaintext, so two
	/// hashes of one plaintext differ and a comparison takes the salt from the stored hash.
	/// </summary>
	[ConfigurationElementType(typeof(HashAlgorithmProviderData))]
	public class HashAlgorithmProvider : IHashProvider
	{
		private const int SaltLength = 16;
		private Type m_AlgorithmType;
		private bool m_SaltEnabled;

		public HashAlgorithmProvider(Type algorithmType, bool saltEnabled)
		{
			if (algorithmType == null || !typeof(HashAlgorithm).IsAssignableFrom(algorithmType))
			{
				throw new ArgumentException("The algorithm type must be a HashAlgorithm.", "algorithmType");
			}
			m_AlgorithmType = algorithmType;
			m_SaltEnabled = saltEnabled;
		}

		public byte[] CreateHash(byte[] plaintext)
		{
			byte[] salt = new byte[m_SaltEnabled ? SaltLength : 0];
			if (m_SaltEnabled)
			{
				using (RandomNumberGenerator random = RandomNumberGenerator.Create())
				{
					random.GetBytes(salt);
				}
			}
			return Hash(salt, plaintext);
		}

		public bool CompareHash(byte[] plaintext, byte[] hashedtext)
		{
			if (plaintext == null || hashedtext == null)
			{
				return false;
			}
			int saltLength = m_SaltEnabled ? SaltLength : 0;
			if (hashedtext.Length < saltLength)
			{
				return false;
			}
			byte[] salt = new byte[saltLength];
			Buffer.BlockCopy(hashedtext, 0, salt, 0, saltLength);
			byte[] computed = Hash(salt, plaintext);
			if (computed.Length != hashedtext.Length)
			{
				return false;
			}
			int difference = 0;
			for (int i = 0; i < computed.Length; i++)
			{
				difference |= computed[i] ^ hashedtext[i];
			}
			return difference == 0;
		}

		private byte[] Hash(byte[] salt, byte[] plaintext)
		{
			byte[] input = new byte[salt.Length + plaintext.Length];
			Buffer.BlockCopy(salt, 0, input, 0, salt.Length);
			Buffer.BlockCopy(plaintext, 0, input, salt.Length, plaintext.Length);
			byte[] hash;
			using (HashAlgorithm algorithm = (HashAlgorithm)Activator.CreateInstance(m_AlgorithmType))
			{
				hash = algorithm.ComputeHash(input);
			}
			byte[] result = new byte[salt.Length + hash.Length];
			Buffer.BlockCopy(salt, 0, result, 0, salt.Length);
			Buffer.BlockCopy(hash, 0, result, salt.Length, hash.Length);
			return result;
		}
	}
}
