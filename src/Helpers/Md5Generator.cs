using System.Security.Cryptography;
using System.Text;

namespace Carbon.Helpers
{
	public class Md5Generator
	{
		/// <summary> The MD5 hash of the UTF-8 text as 32 lower-case hex digits. </summary>
		public string GetMd5Hash(string input)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
				var builder = new StringBuilder(hash.Length * 2);
				foreach (byte b in hash)
				{
					builder.Append(b.ToString("x2"));
				}
				return builder.ToString();
			}
		}
	}
}
