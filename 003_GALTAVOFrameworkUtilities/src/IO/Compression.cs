using System.IO;

namespace GALTAVO.Framework.IO
{
	/// <summary>
	/// GZip compression combined with the password based encryption of Cryptography.
	/// </summary>
	public static class Compression
	{
		/// <summary>
		/// Compresses the input, then encrypts it to the output.
		/// </summary>
		public static void GZip(Stream oInput, Stream oOutput, byte[] oPassword, byte[] oSalt)
		{
			MemoryStream oCompressed = new MemoryStream();
			using (System.IO.Compression.GZipStream oZip = new System.IO.Compression.GZipStream(oCompressed, System.IO.Compression.CompressionMode.Compress, true))
			{
				oInput.CopyTo(oZip);
			}
			byte[] oData = Cryptography.Encrypt(oCompressed.ToArray(), oPassword, oSalt);
			oOutput.Write(oData, 0, oData.Length);
		}

		/// <summary>
		/// Decrypts the input, then decompresses it to the output.
		/// </summary>
		public static void UnGZip(Stream oInput, Stream oOutput, byte[] oPassword, byte[] oSalt)
		{
			MemoryStream oEncrypted = new MemoryStream();
			oInput.CopyTo(oEncrypted);
			byte[] oData = Cryptography.Decrypt(oEncrypted.ToArray(), oPassword, oSalt);
			using (System.IO.Compression.GZipStream oZip = new System.IO.Compression.GZipStream(new MemoryStream(oData), System.IO.Compression.CompressionMode.Decompress))
			{
				oZip.CopyTo(oOutput);
			}
		}
	}
}
