using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Carbon.Encryption
{
	/// <summary>
	/// AES-256 (CBC) of a text with a key string. The key is derived from the key string with
	/// PBKDF2 and a random salt; the result is Base64 of salt + IV + cipher text, so the same
	/// text gives a different result every time and only the key string opens it.
	/// </summary>
	public class Crypting
	{
		private const int SaltSize = 16;
		private const int Iterations = 10000;

		public string TryEncrypt(string key, string plainText)
		{
			byte[] salt = new byte[SaltSize];
			using (var random = RandomNumberGenerator.Create())
			{
				random.GetBytes(salt);
			}
			using (Aes aes = CreateAes(key, salt))
			{
				aes.GenerateIV();
				using (var output = new MemoryStream())
				{
					output.Write(salt, 0, salt.Length);
					output.Write(aes.IV, 0, aes.IV.Length);
					using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] data = Encoding.UTF8.GetBytes(plainText);
						crypto.Write(data, 0, data.Length);
					}
					return Convert.ToBase64String(output.ToArray());
				}
			}
		}

		/// <summary> Throws (FormatException, CryptographicException) on a wrong key or damaged data. </summary>
		public string TryDecrypt(string key, string cipherText)
		{
			byte[] data = Convert.FromBase64String(cipherText.Trim());
			if (data.Length < SaltSize + 16)
			{
				throw new CryptographicException("Verschlüsselte Daten sind zu kurz.");
			}
			byte[] salt = new byte[SaltSize];
			Array.Copy(data, salt, SaltSize);
			using (Aes aes = CreateAes(key, salt))
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(data, SaltSize, iv, 0, iv.Length);
				aes.IV = iv;
				int offset = SaltSize + iv.Length;
				using (var input = new MemoryStream(data, offset, data.Length - offset))
				using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
				using (var reader = new StreamReader(crypto, Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
		}

		private static Aes CreateAes(string key, byte[] salt)
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			using (var derive = new Rfc2898DeriveBytes(key ?? string.Empty, salt, Iterations))
			{
				aes.Key = derive.GetBytes(32);
			}
			return aes;
		}
	}
}
