using System.Reflection;
using System.Runtime.Serialization;
using FennoTia.WebApps;
using Xunit;

// Publishing through the site (PdfFile, Converter.exe, the purchase service) is tested by whoever
// brings up the site; this tests Publisher's own rule that needs neither.

namespace FennoTia.Tests
{
    public class PublishTests
    {
        [Fact]
        public void OnlyDraftsCarryTheDraftWatermark()
        {
            Publisher oPublisher = (Publisher)FormatterServices.GetUninitializedObject(typeof(Publisher));
            MethodInfo oMethod = typeof(Publisher).GetMethod("_GetWatermarkHtml", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.Contains("Draft &nbsp;Report", (string)oMethod.Invoke(oPublisher, new object[] { false }));
            Assert.Equal("", (string)oMethod.Invoke(oPublisher, new object[] { true }));
        }
    }
}
