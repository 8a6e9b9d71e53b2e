/*
 * Saves a file uploaded through an ASP.NET page under a configured import folder. All the work
 * happens in the constructor: it reads the form field name and timeout from configuration and
 * takes the posted file. It then creates the target directory if needed and saves the file under a
 * generated name. Callers check Error, ErrorMessage and IsSaved afterwards, and may call
 * DeleteFile to remove the saved copy when configuration allows.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Data;

using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using Directory = System.IO.Directory;

namespace GALTAVO.Framework.WebApps.IO
{
    public sealed class Import
    {
        public bool IsXml { get { return _IsXml; } }
        public bool IsSaved { get { return _IsSaved; } }
        public bool Error { get { return _Error; } }
        public string ErrorMessage { get { return _ErrorMessage; } }

        public string ElementName { get { return _ElementName; } }

        public string ImportPath { get { return _ImportPath; } }
        public string FileName { get { return _FileName; } }
        public string FilePath { get { return _FilePath; } }

        public int Timeout { get { return _Timeout; } }

        private bool _IsXml = false;
        private bool _IsSaved = false;
        
        private bool _Error = false;
        private string _ErrorMessage = "";

        private string _ElementName = "";

        private string _ImportPath = "";
        private string _FileName = "";
        private string _FilePath = "";

        private int _Timeout = 0;

        public Import(Page oPage, string sPathFromRoot)
        {
            string sFileImportPath = sPathFromRoot;

            string sRootPath;
            string sImportPath;

            string sConfigElName;        
            string sConfigTimeout;

            sPathFromRoot = sPathFromRoot.TrimStart('/').TrimEnd('/');
            
            sRootPath = AppConfiguration.GetValue("Import:RootPath").TrimStart('/').TrimEnd('/');
            // Both parts are trimmed of slashes first, so root "/Import/" and path
            // "/Uploads/Batch/" give "~/Import/Uploads/Batch/".
            sImportPath = "~/" + sRootPath + "/" + sPathFromRoot + "/";

            sConfigElName = AppConfiguration.GetValue("Import:FormElementName");
            sConfigTimeout = AppConfiguration.GetValue("Import:Timeout");

            _ElementName = sConfigElName.Equals("") ? "ImportFile" : sConfigElName;
            // TryParse writes 0 into _Timeout on failure, so the ternary is what restores the
            // 600-second default.
            _Timeout = int.TryParse(sConfigTimeout, out _Timeout) ? _Timeout : 600;

            oPage.Server.ScriptTimeout = _Timeout;
                        
            HttpPostedFile oPostFile = oPage.Request.Files[_ElementName];

            // A missing field, an empty file name or zero bytes all count as a failed upload and
            // stop the constructor.
            if (oPostFile == null || oPostFile.FileName.Equals("") || oPostFile.ContentLength == 0)
            {
                SetError("The requested action failed.\n\nThe upload process failed or the import file contained no data.");
                return;
            }

            _IsXml = Ole.IsExcel2007(oPostFile.FileName);

            _ImportPath = oPage.Server.MapPath(sImportPath);
            // The stored name comes from Ole.GetExcelFileName, using the current time and IsXml,
            // not from the uploaded file's name; only IsXml depends on that name.
            _FileName = Ole.GetExcelFileName(DateTime.Now, "", IsXml);
            _FilePath = _ImportPath + _FileName;

            if (!Directory.Exists(_ImportPath))
            {
                try
                {
                    Directory.CreateDirectory(_ImportPath);
                }
                catch
                {
                    SetError("The requested action failed.\n\nThe 'Import' directory and requisite subfolder structure does not exist and an error occurred when attempting to create it.");
                    return;
                }
            }

            try
            {
                oPostFile.SaveAs(_FilePath);
            }
            catch
            {
                SetError("The requested action failed.\n\nThe import file failed to save on the application server.");
                return;
            }

            // Set only after SaveAs succeeds; every early return leaves it false.
            _IsSaved = true;
        }

        public void DeleteFile()
        {
            // Deletion needs both a saved file and Import:DeleteFiles set to true; errors while
            // deleting are ignored.
            if (!_IsSaved || !AppConfiguration.GetValue("Import:DeleteFiles").ToBoolean(false))
            {
                return;
            }

            try
            {
                File.Delete(_FilePath);
            }
            catch { }
        }

        /// <summary>
        /// Records the message and then asks DeleteFile to remove any saved copy.
        /// </summary>
        private void SetError(string sError)
        {
            _Error = true;
            _ErrorMessage = sError;

            DeleteFile();
        }
    }
}
