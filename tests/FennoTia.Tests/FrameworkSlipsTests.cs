using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.WebApps.WebControls;
using Xunit;

namespace FennoTia.Tests
{
    [Serializable]
    public class Part
    {
        public string Name;
        public int Count;
    }

    public class DataAccessSlipsTests
    {
        [Fact]
        public void BinarySidReadsAsItsStringForm()
        {
            byte[] oAdministrators = { 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0, 32, 2, 0, 0 };
            byte[] oWideAuthority = { 1, 0, 1, 2, 3, 4, 5, 6 };
            Assert.Equal("S-1-5-32-544", ActiveDirectory.GetSid(oAdministrators));
            Assert.Equal("S-1-0x010203040506", ActiveDirectory.GetSid(oWideAuthority));
        }

        [Fact]
        public void ObjectUnloadedToBytesLoadsBack()
        {
            byte[] oBytes = XmlObject.UnloadToBytes(new Part { Name = "bolt <M6>", Count = 12 });
            Part oPart = (Part)XmlObject.LoadFromBytes(new Part(), oBytes);
            Assert.Equal("bolt <M6>", oPart.Name);
            Assert.Equal(12, oPart.Count);
        }
    }

    public class ExtensionsSlipsTests
    {
        [Fact]
        public void PathSeparatorIsTakenLiterally()
        {
            Assert.Equal("a.b", "a..b".ToPath(false, false, '.'));
        }

        [Fact]
        public void ParameterIsRemovedFromQueryWithoutQuestionMark()
        {
            Assert.Equal("?a=1", "a=1&b=2".RemoveParameter("b"));
        }
    }

    public class UtilitiesSlipsTests
    {
        [Fact]
        public void SecondPasswordFromOneGenerator()
        {
            PasswordGenerator oGenerator = new PasswordGenerator(10);
            Assert.Equal(10, oGenerator.Create().Length);
            Task<string> oSecond = Task.Run(() => oGenerator.Create());
            Assert.True(oSecond.Wait(5000), "the second Create() did not return");
            Assert.Equal(10, oSecond.Result.Length);
        }
    }
}
