using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using System.IO;

namespace FennoTia.Common
{
    public sealed class Security
    {

        #region Instance & Construct Methods

        private static byte[] _Password = new byte[] { 0x50, 0x4c, 0x41, 0x43, 0x45, 0x48, 0x4c, 0x44 };
        private static byte[] _Salt = new byte[] { 0x50, 0x4c, 0x41, 0x43, 0x45, 0x48, 0x4c, 0x44 };

        #endregion

        #region Properties

        #endregion

        #region Public Methods

        /// <summary>
        /// Encrypts the specified text value into a base64 string.
        /// </summary>
        public static string Encrypt(string sValue)
        {
            return Cryptography.BytesToBase64String(Cryptography.Encrypt(sValue, _Password, _Salt));
        }

        /// <summary>
        /// Decrypts the specified base64 string into a text value.
        /// </summary>
        public static string Decrypt(string sEncryptedBase64Value)
        {
            return Cryptography.DecryptToString(Cryptography.Base64StringToBytes(sEncryptedBase64Value), _Password, _Salt);
        }

        /// <summary>
        /// Decrypt the specified base64 string into a byte array.
        /// </summary>
        public static byte[] DecryptToBytes(string sEncryptedBase64Value)
        {
            if (sEncryptedBase64Value.IsNullOrEmpty())
            {
                return null;
            }
            else
            {
                return Cryptography.Decrypt(Cryptography.Base64StringToBytes(sEncryptedBase64Value), _Password, _Salt);
            }
        }

        /// <summary>
        /// Compress and encrypt the specified data.
        /// </summary>
        public static void GZip(System.IO.Stream oInputStream, System.IO.Stream oOutputStream)
        {
            Compression.GZip(oInputStream, oOutputStream, _Password, _Salt);
        }
        
        /// <summary>
        /// Decrypt and decompress the specified data.
        /// </summary>
        public static void UnGZip(System.IO.Stream oInputStream, System.IO.Stream oOutputStream)
        {
            Compression.UnGZip(oInputStream, oOutputStream, _Password, _Salt);
        }

        /// <summary>
        /// Creates an MD5 hash string for the user id and specified datetime key.
        /// This value can then be used in a prior hashcode comparison authentication scheme.
        /// </summary>
        public static string MD5Hash(int iUserId, string sDateTimeKey)
        {
            return Cryptography.MD5Hash(iUserId + sDateTimeKey + Cryptography.BytesToString(_Salt));
        }

        #endregion

        #region Private Methods

        #endregion

    }
}
