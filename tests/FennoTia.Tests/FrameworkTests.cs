/*
 * Checks shared helpers directly, without the site: the Security and Compression encryption and
 * packing round trips, and the hash. It also checks the stored-procedure call text built by
 * DataBase.GetQuery and the parsing of request text into numbers and flags.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FennoTia.Common;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using Xunit;

namespace FennoTia.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void EncryptedTextDecryptsToTheSameText()
        {
            // A non-ASCII character shows that decryption returns the UTF-8 bytes unchanged, and
            // an empty input gives null bytes.
            string sEncrypted = Security.Encrypt("pa$$wörd");
            Assert.NotEqual("pa$$wörd", sEncrypted);
            Assert.Equal("pa$$wörd", Security.Decrypt(sEncrypted));
            Assert.Equal(Encoding.UTF8.GetBytes("pa$$wörd"), Security.DecryptToBytes(sEncrypted));
            Assert.Null(Security.DecryptToBytes(""));
        }

        [Fact]
        public void CompressedDataUncompressesToTheSameData()
        {
            // Highly repetitive data, so packing must shrink it.
            byte[] oData = Encoding.UTF8.GetBytes(new string('x', 5000) + "<File/>");
            MemoryStream oPacked = new MemoryStream();
            Security.GZip(new MemoryStream(oData), oPacked);
            Assert.True(oPacked.Length < oData.Length);
            // The packed bytes do not begin with the standard gzip header, so they are not a bare
            // gzip stream.
            Assert.NotEqual(new byte[] { 0x1f, 0x8b }, oPacked.ToArray().Take(2));

            // Rewound because writing left the position at the end of the stream.
            oPacked.Position = 0;
            MemoryStream oUnpacked = new MemoryStream();
            Security.UnGZip(oPacked, oUnpacked);
            Assert.Equal(oData, oUnpacked.ToArray());
        }

        [Fact]
        public void DataPackedWithAnotherPasswordIsRefused()
        {
            byte[] oSalt = Encoding.ASCII.GetBytes("saltsalt");
            MemoryStream oPacked = new MemoryStream();
            Compression.GZip(new MemoryStream(Encoding.UTF8.GetBytes("project data")), oPacked, Encoding.ASCII.GetBytes("right"), oSalt);
            oPacked.Position = 0;
            // The same salt with a different password must fail with a CryptographicException or a
            // subclass of it.
            Assert.ThrowsAny<CryptographicException>(() => Compression.UnGZip(oPacked, new MemoryStream(), Encoding.ASCII.GetBytes("wrong"), oSalt));
        }

        [Fact]
        public void HashDependsOnUserAndKey()
        {
            string sHash = Security.MD5Hash(7, "201901011200");
            // The hash is 32 lowercase hex characters, the same for the same inputs and different
            // for another user id.
            Assert.Matches("^[0-9a-f]{32}$", sHash);
            Assert.Equal(sHash, Security.MD5Hash(7, "201901011200"));
            Assert.NotEqual(sHash, Security.MD5Hash(8, "201901011200"));
        }
    }

    public class DataBaseTests
    {
        [Fact]
        public void QueryNamesTheProcedureAndItsParametersInOrder()
        {
            Dictionary<string, object> oParameters = new Dictionary<string, object>();
            oParameters.Add("@project_id", 3);
            oParameters.Add("@user_id", -1);
            // Parameters are named in the dictionary's insertion order, and a text that already
            // starts with exec comes back as it is.
            Assert.Equal("exec get_project @project_id, @user_id", DataBase.GetQuery("get_project", oParameters));
            Assert.Equal("exec get_settings", DataBase.GetQuery("exec get_settings"));
        }
    }

    public class StringHelperTests
    {
        [Fact]
        public void NumbersAndFlagsFromRequestText()
        {
            // Here 12.9 becomes 12 by dropping the fraction, and text that is not a number or is
            // null gives the default; flag parsing ignores surrounding spaces, and an unknown word
            // is false.
            Assert.Equal(12, "12.9".ToInteger(-1));
            Assert.Equal(-1, "twelve".ToInteger(-1));
            Assert.Equal(-1, ((string)null).ToInteger(-1));
            Assert.True(" Yes ".ToBoolean());
            Assert.False("maybe".ToBoolean());
        }
    }
}
