/*
 * Encrypts and decrypts bytes or UTF-8 text with AES, whose key and IV are both derived from the
 * password and salt by PBKDF2, so reading data back needs the same password and salt. It also
 * converts between bytes, Base64 and UTF-8 text, and gives an MD5 hex digest.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GALTAVO.Framework.IO
{
	/// <summary>
	/// Password based encryption (AES with a key and vector derived from the password and salt
	/// by PBKDF2), hashing and the text/byte conversions that go with them.
	/// </summary>
	public static class Cryptography
	{
		/// <summary>
		/// PBKDF2 round count. Changing it changes the derived key and IV, so data encrypted before
		/// the change could no longer be decrypted.
		/// </summary>
		private const int _Iterations = 1000;

		public static byte[] Encrypt(string sValue, byte[] oPassword, byte[] oSalt)
		{
			return Encrypt(StringToBytes(sValue), oPassword, oSalt);
		}

		public static byte[] Encrypt(byte[] oValue, byte[] oPassword, byte[] oSalt)
		{
			using (SymmetricAlgorithm oAlgorithm = _GetAlgorithm(oPassword, oSalt))
			using (ICryptoTransform oTransform = oAlgorithm.CreateEncryptor())
			{
				return oTransform.TransformFinalBlock(oValue, 0, oValue.Length);
			}
		}

		public static byte[] Decrypt(byte[] oValue, byte[] oPassword, byte[] oSalt)
		{
			// Empty input comes back as the same array without touching AES. Encrypt never gives
			// empty output, because the default padding adds a whole 16-byte block even for no
			// data.
			if (oValue.Length == 0)
			{
				return oValue;
			}

			using (SymmetricAlgorithm oAlgorithm = _GetAlgorithm(oPassword, oSalt))
			using (ICryptoTransform oTransform = oAlgorithm.CreateDecryptor())
			{
				return oTransform.TransformFinalBlock(oValue, 0, oValue.Length);
			}
		}

		public static string DecryptToString(byte[] oValue, byte[] oPassword, byte[] oSalt)
		{
			return BytesToString(Decrypt(oValue, oPassword, oSalt));
		}

		public static string BytesToBase64String(byte[] oValue)
		{
			return Convert.ToBase64String(oValue);
		}

		public static byte[] Base64StringToBytes(string sValue)
		{
			return Convert.FromBase64String(sValue);
		}

		public static string BytesToString(byte[] oValue)
		{
			return Encoding.UTF8.GetString(oValue);
		}

		public static byte[] StringToBytes(string sValue)
		{
			return Encoding.UTF8.GetBytes(sValue);
		}

		/// <summary>
		/// The MD5 hash of the text's UTF-8 bytes as lower case hexadecimal.
		/// </summary>
		public static string MD5Hash(string sValue)
		{
			using (MD5 oMD5 = MD5.Create())
			{
				// BitConverter gives "AB-CD-..." for the 16 digest bytes; dropping the dashes and
				// lowering the case leaves 32 hex characters.
				return BitConverter.ToString(oMD5.ComputeHash(StringToBytes(sValue))).Replace("-", "").ToLowerInvariant();
			}
		}

		private static SymmetricAlgorithm _GetAlgorithm(byte[] oPassword, byte[] oSalt)
		{
			using (Rfc2898DeriveBytes oKey = new Rfc2898DeriveBytes(oPassword, oSalt, _Iterations))
			{
				Aes oAlgorithm = Aes.Create();
				// The key takes the first 32 derived bytes and the IV the next 16. Swapping these
				// two calls would derive different values and break decryption of existing data.
				oAlgorithm.Key = oKey.GetBytes(32);
				oAlgorithm.IV = oKey.GetBytes(16);
				return oAlgorithm;
			}
		}
	}
}
