using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Carbon.ExchangeInterfaces
{
    /// <summary>
    /// Strings are mapped to bytes with code page 1252 in both directions. Each of the 256 byte
    /// values maps to one character, and the round trip through a string is assumed to keep every
    /// byte of ciphertext.
    /// </summary>
    class InterfaceCrypto
    {
        /// <summary>
        /// Verschlüsselt die Daten mit dem gegebenen Role-Key im 128 Bit AES-Verfahren
        /// 
        /// Der Role Key ist als Hex-Wert gegeben und 32 Zeichen lang.
        /// </summary>
        /// <param name="key">Role Key</param>
        /// <param name="iv">IV als Hex-Wert</param>
        /// <param name="data">Zu verschüsselnde Daten</param>
        public string EncryptToAES128(string key, string iv, string data)
        {                       
            // Padding is None, so the encoded input must already be a multiple of 16 bytes;
            // otherwise TransformFinalBlock throws. The key must decode to 16 bytes (32 hex chars)
            // and the IV to 16 bytes, or the Key/IV setters throw.
            var aesManaged = Rijndael.Create();

            aesManaged.BlockSize = 128;
            aesManaged.KeySize = 128;
            aesManaged.Mode = CipherMode.CBC;
            aesManaged.Padding = PaddingMode.None;

            aesManaged.Key = ConvertHexStringToByteArray(key);
            aesManaged.IV = ConvertHexStringToByteArray(iv);

            ICryptoTransform encryptor = aesManaged.CreateEncryptor(aesManaged.Key, aesManaged.IV);
            // The ciphertext is returned as a 1252 string, not hex or Base64. Callers that need a
            // transport-safe form must encode it, for example with EncodeToBase64.
            byte[] toEncryptArray = Encoding.GetEncoding(1252).GetBytes(data);
            byte[] resultArray = encryptor.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Encoding.GetEncoding(1252).GetString(resultArray);
        }

        /// <summary>
        /// Entschlüsselt die Daten mit dem gegebenen Role-Key im 128 Bit AES-Verfahren
        /// 
        /// Der Role Key ist als Hex-Wert gegeben und 32 Zeichen lang.
        /// </summary>
        /// <param name="key">Role Key</param>
        /// <param name="iv">IV als Hex-Wert</param>
        /// <param name="data">Zu entschlüsselnde Daten</param>
        public string DecryptFromAES128(string key, string iv, string data)
        {
            // Mirrors EncryptToAES128. The input is expected to be the 1252 string produced there;
            // with Padding None, any trailing fill bytes of the plaintext stay in the result.
            var aesManaged = Rijndael.Create();

            aesManaged.BlockSize = 128;
            aesManaged.KeySize = 128;
            aesManaged.Mode = CipherMode.CBC;
            aesManaged.Padding = PaddingMode.None;

            aesManaged.Key = ConvertHexStringToByteArray(key);
            aesManaged.IV = ConvertHexStringToByteArray(iv);
            ICryptoTransform decryptor = aesManaged.CreateDecryptor(aesManaged.Key, aesManaged.IV);
            byte[] toDecryptArray = Encoding.GetEncoding(1252).GetBytes(data);
            byte[] resultArray = decryptor.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            return Encoding.GetEncoding(1252).GetString(resultArray);
        }

        /// <summary>
        /// Rechnet einen Hex-String in ein bytearray um
        /// </summary>
        /// <param name="hexString">Hex string</param>
        /// <returns>Array of bytes</returns>
        private byte[] ConvertHexStringToByteArray(string hexString)
        {
            // An odd-length string gets a leading '0', so "abc" is read as "0abc" and gives bytes
            // 0x0A, 0xBC. A non-hex character makes byte.Parse throw FormatException, and a null
            // string throws on .Length.
            if (hexString.Length % 2 != 0)
            {
                hexString = hexString.PadLeft(hexString.Length + 1, '0');
            }

            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                var currentByte = hexString.Substring(i * 2, 2);
                returnBytes[i] = byte.Parse(currentByte, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return returnBytes;
        }

        /// <summary>
        /// Kodiert die eingegebenen Daten in Base64
        /// </summary>
        /// <param name="data">input string</param>
        /// <returns>Base64-Datenstring</returns>
        public string EncodeToBase64(string data)
        {
            return Convert.ToBase64String(Encoding.GetEncoding(1252).GetBytes(data));
        }

        /// <summary>
        /// Dekodiert die eingegebenen Base64-Daten
        /// </summary>
        /// <param name="data">Base64-Dateneingabe</param>
        /// <returns>Dekodierter String</returns>
        public string DecodeFromBase64(string data)
        {
            var bytes = Convert.FromBase64String(data);
            return Encoding.GetEncoding(1252).GetString(bytes);
        }
    }
}
