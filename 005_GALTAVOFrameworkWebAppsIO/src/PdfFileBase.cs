using System.IO;

namespace GALTAVO.Framework.WebApps.IO
{
    /// <summary>
    /// A PDF document that Export streams to the browser.
    /// </summary>
    public abstract class PdfFileBase
    {
        public abstract void Stream(Stream oOutputStream = null);
    }
}
