/*
 * Gathers purchase and account inputs, either from a posted form or from credentials held in
 * application state, depending on the action passed to the constructor, and exchanges them with a
 * remote purchase service. Each public action method passes a relative path to _GetRemoteResponse.
 * That method builds a one-row DataTable of credentials, project properties and inputs, posts it
 * as gzipped XML with schema, and reads a gzipped XML table back. The first response row fills the
 * Output fields and status. Depending on that status, credentials in application state are
 * cleared, kept without a password, or stored in full, and a cookie is updated. A Purchased status
 * also adds the current project's key to the application-wide list that CanPublish checks, and
 * Cache and Load share one instance per request through HttpContext.Items.
 */
namespace FennoTia.WebApps
{
    using System;
    using System.Data;
    using System.Net;
    using System.Web;
    using GALTAVO.Framework.Extensions;
    using GALTAVO.Framework.IO;
    using GALTAVO.Framework.WebApps.Extensions;
    using FennoTia.Common;

    public class Validator
    {
        // Private Constants
        private const int _PaymentTimeoutInSeconds = 60;
        /// <summary>
        /// Seconds that _GetRemoteResponse passes to _PostDataTable, where they are multiplied by
        /// 1000 and used for both the connect and the read/write timeout.
        /// </summary>
        private const int _RequestTimeoutInSeconds = 30;

        // Private Static Constants
        private static string _RemoteUrlBase { get { return GALTAVO.Framework.WebApps.Context.AppConfiguration.GetValue("Purchase:ServiceUrl").Trim(); } }
        /// <summary>
        /// Relative paths are appended to the configured base by plain concatenation with no
        /// separator added, so the configured value must end with its own separator.
        /// </summary>
        private const string _RequestUrlStatus = "Purchase/Get_Status.aspx";
        private const string _RequestUrlCoupon = "Purchase/Validate_Coupon.aspx";
        private const string _RequestUrlPurchase = "Purchase/Charge_Card.aspx";
        private const string _RequestUrlStore = "Purchase/Store_Card.aspx";
        private const string _RequestUrlReset = "Account/Request_Password_Reset.aspx";
        private const string _RequestUrlCreate = "Account/Create.aspx";

        // Private Fields
        private Operator _Operator = null;

        /// <summary>
        /// Sent in every post. SignIn and CreateAccount hash the password here in the constructor;
        /// other actions reuse whatever _SetCredentials last stored in application state.
        /// </summary>
        private string _Username = null;
        private string _Password = null;
        private bool _Persist = false;
        /// <summary>
        /// Null means no error. _PostDataTable resets it at the start of each remote call, and
        /// HasError and Error read it.
        /// </summary>
        private string _OutputError = null;
        /// <summary>
        /// Stays 0 until a response row is parsed; _PostDataTable resets it on each call.
        /// </summary>
        private ValidationStatuses _OutputStatus = 0;

        /// <summary>
        /// Decides in the constructor which form fields, or which stored credentials, fill the
        /// inputs.
        /// </summary>
        private ValidationActions _InputAction = 0;
        private bool _InputIsFree = false;
        private string _InputCouponCode = null;
        private decimal _InputGrandTotal = 0;
        private string _InputCardHolder = null;
        private string _InputCardNumber = null;
        private int _InputCardMonth = 0;
        private int _InputCardYear = 0;

        /// <summary>
        /// Output fields are filled from the first response row. For ViewCard, the card number,
        /// expiration and coupon code come from the form instead, and any later remote call
        /// overwrites them.
        /// </summary>
        private decimal _OutputBaseRate = 0;
        private int _OutputUserDiscount = 0;
        private string _OutputCouponCode = null;
        private int _OutputCouponDiscount = 0;
        private int _OutputFreeCount = 0;
        private decimal _OutputGrandTotal = 0;
        private string _OutputCardNumber = null;
        private string _OutputCardExpiration = null;

        // Public Properties
        // Determines whether a valid username string exists.
        public bool HasUsername
        {
            get { return !_Username.IsEmpty(); }
        }

        // Determines whether a valid password string exists.
        public bool HasPassword
        {
            get { return !_Password.IsEmpty(); }
        }

        // Determines whether a username/password pair exists.
        public bool HasCredentials
        {
            get { return (HasUsername && HasPassword); }
        }

        // Determines whether the current project may be published.
        public bool CanPublish
        {
            // True only when this project's key is an exact match for an entry in the
            // application-wide list, which _SetCredentials appends to after a Purchased response.
            get { return (_ProjectList.Contains(_ProjectKey)); }
        }

        // Determines whether an error has occurred.
        public bool HasError
        {
            get { return !_OutputError.IsNullOrEmpty(); }
        }

        // Obtains the current error message.
        public string Error
        {
            // Returns "" rather than null when no error is set, so callers can display it
            // directly.
            get { return _OutputError.IfNull(""); }
        }

        // Obtains the remote pricing rate.
        public decimal OutputBaseRate
        {
            get { return _OutputBaseRate; }
        }

        // Obtains the remote user discount.
        public int OutputUserDiscount
        {
            get { return _OutputUserDiscount; }
        }

        // Obtains a successfully applied coupon code.
        public string OutputCouponCode
        {
            get { return _OutputCouponCode; }
        }

        // Obtains the discount among coupon code.
        public int OutputCouponDiscount
        {
            get { return _OutputCouponDiscount; }
        }

        // Obtains the number of free inspections.
        public int OutputFreeCount
        {
            get { return _OutputFreeCount; }
        }

        // Obtains the grand total calculated at the server.
        public decimal OutputGrandTotal
        {
            get { return _OutputGrandTotal; }
        }

        // Obtains the last four card digits.
        public string OutputCardNumber
        {
            get { return _OutputCardNumber; }
        }

        // Obtains the card expiration.
        public string OutputCardExpiration
        {
            get { return _OutputCardExpiration; }
        }

        // Obtains the summary result of the validate call.
        public ValidationStatuses OutputStatus
        {
            get { return _OutputStatus; }
        }

        // Obtains the project key
        private string _ProjectKey
        {
            get
            {
                // Joins designation, client name and inspection date with char 1 as the separator.
                // Char 2 is passed as the fallback for client name and date, so a missing value
                // still leaves a placeholder between separators. For example, designation "A",
                // client "B" and a fallback date give "A", \x01, "B", \x01, \x02.
                return string.Concat(
                    _Operator.Project.GetProperty(Properties.ProductDesignation, "").Trim(),
                    (char)1,
                    _Operator.Project.GetProperty(Properties.ClientName, ((char)2).ToString()).Trim(),
                    (char)1,
                    _Operator.Project.GetProperty(Properties.InspectionDate, ((char)2).ToString()).Trim());
            }
        }

        // Obtains permanent validation store
        private System.Collections.Generic.List<string> _ProjectList
        {
            get
            {
                // The "as" cast yields null if the entry is missing or of another type.
                System.Collections.Generic.List<string> oProjectList = _Operator.Page.Application["Publish:Project:List"] as System.Collections.Generic.List<string>;

                if (!oProjectList.IsNull())
                {
                    return oProjectList;
                }

                // This fresh list is not stored here. Additions to it only persist when
                // _SetCredentials writes it back into application state.
                return new System.Collections.Generic.List<string>();
            }
        }

        /// <summary>
        /// Rebuilt on every get as a single-row table. Columns the current action did not fill keep
        /// the field defaults: null strings, 0 and false.
        /// </summary>
        private System.Data.DataTable _PostTable
        {
            get
            {
                System.Data.DataTable oTable = new System.Data.DataTable("PostData");

                oTable.Columns.Add("username", typeof(string));
                oTable.Columns.Add("password", typeof(string));
                oTable.Columns.Add("project_id", typeof(int));
                oTable.Columns.Add("create_date", typeof(System.DateTime));
                oTable.Columns.Add("client_name", typeof(string));
                oTable.Columns.Add("year", typeof(string));
                oTable.Columns.Add("make", typeof(string));
                oTable.Columns.Add("model", typeof(string));
                oTable.Columns.Add("style", typeof(string));
                oTable.Columns.Add("designation", typeof(string));
                oTable.Columns.Add("inspect_date", typeof(string));
                oTable.Columns.Add("is_free", typeof(bool));
                oTable.Columns.Add("coupon_code", typeof(string));
                oTable.Columns.Add("grand_total", typeof(decimal));
                oTable.Columns.Add("card_holder", typeof(string));
                oTable.Columns.Add("card_number", typeof(string));
                oTable.Columns.Add("card_month", typeof(int));
                oTable.Columns.Add("card_year", typeof(int));

                System.Data.DataRow oPostData = oTable.NewRow();

                oPostData["username"] = _Username;
                oPostData["password"] = _Password;
                oPostData["project_id"] = _Operator.Project.Id;
                oPostData["create_date"] = _Operator.Project.CreateDate;
                // The ", " fallback becomes "," after Trim, and that is what is posted if
                // GetProperty yields the fallback.
                oPostData["client_name"] = _Operator.Project.GetProperty(Properties.ClientName, ", ").Trim();
                oPostData["year"] = _Operator.Project.GetProperty(Properties.ProductYear, "").Trim();
                oPostData["make"] = _Operator.Project.GetProperty(Properties.ProductManufacturer, "").Trim();
                oPostData["model"] = _Operator.Project.GetProperty(Properties.ProductModel, "").Trim();
                oPostData["style"] = _Operator.Project.GetProperty(Properties.ProductStyle, "").Trim();
                oPostData["designation"] = _Operator.Project.GetProperty(Properties.ProductDesignation, "").Trim();
                oPostData["inspect_date"] = _Operator.Project.GetProperty(Properties.InspectionDate, ", ").Trim();
                oPostData["is_free"] = _InputIsFree;
                oPostData["coupon_code"] = _InputCouponCode;
                oPostData["grand_total"] = _InputGrandTotal;
                oPostData["card_holder"] = _InputCardHolder;
                oPostData["card_number"] = _InputCardNumber;
                oPostData["card_month"] = _InputCardMonth;
                oPostData["card_year"] = _InputCardYear;

                oTable.Rows.Add(oPostData);

                return oTable;
            }
        }

        // Public Methods
        public Validator(Operator oOperator, ValidationActions oAction = ValidationActions.CheckStatus)
        {
            _Operator = oOperator;
            _InputAction = oAction;

            // Populate username, password, & inputs
            if (_InputAction == ValidationActions.ResetPassword)
            {
                // ResetPassword reads only the email address, so the post carries a null password.
                _Username = _Operator.Page.Request.GetFormValue("Purchase:SignIn:EmailAddress").Trim();
            }
            else if (_InputAction == ValidationActions.CreateAccount)
            {
                // The company name travels in the card_holder column because the posted table has
                // no separate company column.
                _InputCardHolder = _Operator.Page.Request.GetFormValue("Purchase:Account:CompanyName").Trim();
                _Username = _Operator.Page.Request.GetFormValue("Purchase:Account:EmailAddress").Trim();
                _Password = _Operator.Page.Request.GetFormValue("Purchase:Account:Password").Trim();

                // Only the hash is posted, and only the hash is later written into application
                // state by _SetCredentials.
                _Password = Cryptography.MD5Hash(_Password);
            }
            else if (_InputAction == ValidationActions.SignIn)
            {
                _Username = _Operator.Page.Request.GetFormValue("Purchase:SignIn:EmailAddress").Trim();
                _Password = _Operator.Page.Request.GetFormValue("Purchase:SignIn:Password").Trim();
                _Password = Cryptography.MD5Hash(_Password);
                // Persist is true only when the form value is exactly "1".
                _Persist = _Operator.Page.Request.GetFormValue("Purchase:SignIn:Persist").Equals("1");
            }
            else
            {
                // Check permanent store
                string[] sApplicationValues = oOperator.Page.Application["Publish:Credentials"] as string[];

                // The array is the one written by _SetCredentials: username, password, and "1" or
                // "0" for persist. With no array, all three fall back to empty strings and false.
                _Username = sApplicationValues.IsNull() ? "" : sApplicationValues[0].IfNull("").Trim();
                _Password = sApplicationValues.IsNull() ? "" : sApplicationValues[1].IfNull("").Trim();
                _Persist = (sApplicationValues.IsNull() ? false : sApplicationValues[2].IfNull("").Equals("1"));

                // Check persistance
                if ((_InputAction == ValidationActions.CheckStatus) && !_Persist)
                {
                    // Without persistence, a status check posts the username with an empty
                    // password, so the stored hash is not reused.
                    _Password = "";
                }

                // Populate inputs
                if (_InputAction == ValidationActions.ApplyCoupon)
                {
                    // Coupon codes are upper-cased here and in the StoreCard and ChargeCard
                    // branches, so the service receives them in one form.
                    _InputCouponCode = _Operator.Page.Request.GetFormValue("PurchaseCouponCodeEditable").Trim().ToUpper();
                }
                else if (_InputAction == ValidationActions.ViewCard)
                {
                    // ViewCard fills Output fields straight from the posted form rather than from
                    // a response, so they can be read before any remote call.
                    _OutputCardNumber = _Operator.Page.Request.GetFormValue("LastFour").Trim();
                    _OutputCardExpiration = _Operator.Page.Request.GetFormValue("Expiration").Trim();
                    _OutputCouponCode = _Operator.Page.Request.GetFormValue("CouponCode").Trim().ToUpper();
                }
                else if (_InputAction == ValidationActions.StoreCard)
                {
                    _InputCouponCode = _Operator.Page.Request.GetFormValue("PurchaseCouponCode").Trim().ToUpper();

                    _InputCardHolder = _Operator.Page.Request.GetFormValue("PurchaseCardHolder").Trim();

                    _InputCardNumber = _Operator.Page.Request.GetFormValue("PurchaseCardNumber").Trim();
                    // Month and year pass 0 as the fallback to ToInteger.
                    _InputCardMonth = _Operator.Page.Request.GetFormValue("PurchaseCardMonth").ToInteger(0);
                    _InputCardYear = _Operator.Page.Request.GetFormValue("PurchaseCardYear").ToInteger(0);
                }
                else if (_InputAction == ValidationActions.ChargeCard)
                {
                    // Populate inputs
                    _InputIsFree = _Operator.Page.Request.GetFormValue("IsFree").Equals("1");

                    _InputCouponCode = _Operator.Page.Request.GetFormValue("CouponCode").Trim().ToUpper();

                    try
                    {
                        // NumberStyles.Currency accepts the current culture's currency symbol,
                        // group separators and parentheses. For example, "$1,234.50" becomes
                        // 1234.50 under en-US, and any parse failure leaves the total at 0.
                        _InputGrandTotal = decimal.Parse(_Operator.Page.Request.GetFormValue("GrandTotal").Trim(), System.Globalization.NumberStyles.Currency);
                    }
                    catch { _InputGrandTotal = 0; }
                }
            }
        }

        // Static Public Methods
        // Staged caching for retrieving from cache
        public static Validator Load(HttpContext oContext)
        {
            // Returns null when nothing was cached for this request, because the "as" cast yields
            // null for a missing item.
            return oContext.Items["Purchase:Validator"] as Validator;
        }

        // Caches the current instance into the context's Items collection
        public void Cache(HttpContext oContext)
        {
            // HttpContext.Items lasts for one request, so Load in a later stage of the same
            // request gets this instance.
            oContext.Items["Purchase:Validator"] = this;
        }

        // Obtains the status of the current username/password pair
        public void GetStatus()
        {
            // GetStatus and SignIn post to the same path. They differ only in how the constructor
            // filled the credentials and persist flag.
            _GetRemoteResponse(_RequestUrlStatus);
        }

        public void SignIn()
        {
            _GetRemoteResponse(_RequestUrlStatus);
        }

        // Applies a discount with an associated coupon code
        public void ApplyCoupon()
        {
            _GetRemoteResponse(_RequestUrlCoupon);
        }

        // Makes a purchase using the stored card
        public void Purchase()
        {
            _GetRemoteResponse(_RequestUrlPurchase);
        }

        // Stores the card for future use
        public void StoreCard()
        {
            _GetRemoteResponse(_RequestUrlStore);
        }

        // Sends a password reset email to the specified user
        public void ResetPassword()
        {
            _GetRemoteResponse(_RequestUrlReset);
        }

        // Sends an account verification email to the specified user
        public void CreateAccount()
        {
            _GetRemoteResponse(_RequestUrlCreate);
        }

        // Private Methods
        private void _SetCredentials(string sUsername = null, string sPassword = null, bool bAddProject = false)
        {
            // Omitted arguments default to null. _SetCredentials(null, null) clears both values,
            // and _SetCredentials(_Username) keeps the user but stores a null password.
            _Username = sUsername;
            _Password = sPassword;

            // Application state is shared across requests. Locking keeps the credential array and
            // the project list from being written by two requests at once, and UnLock must follow
            // every Lock.
            _Operator.Page.Application.Lock();
            {
                // The persist flag is taken from the current field, so the next constructor call
                // for a non-form action reads it back at index 2.
                _Operator.Page.Application["Publish:Credentials"] = new string[3] { _Username, _Password, _Persist ? "1" : "0" };

                if (bAddProject)
                {
                    // This may be the stored list, changed in place, or a new empty one. The
                    // assignment below covers the second case.
                    System.Collections.Generic.List<string> oProjectList = _ProjectList;

                    // Add does not check for duplicates, so repeated Purchased responses append
                    // the same key again; Contains in CanPublish is unaffected.
                    oProjectList.Add(_ProjectKey);

                    _Operator.Page.Application["Publish:Project:List"] = oProjectList;
                }
            }
            _Operator.Page.Application.UnLock();
        }

        private DataTable _PostDataTable(string sPostUrl, DataTable oPostTable, int iTimeout)
        {
            // Reset so that HasError and OutputStatus describe only this call.
            _OutputError = null;
            _OutputStatus = 0;

            HttpWebRequest oPostRequest = null;
            HttpWebResponse oResponse = null;
            System.IO.Stream oInputStream = null;
            System.IO.MemoryStream oOutputStream = null;
            DataTable oTable = null;

            try
            {
                // Setup the web request with proper headers
                oPostRequest = (HttpWebRequest)WebRequest.Create(sPostUrl);
                oPostRequest.AllowWriteStreamBuffering = true;
                // The declared content type matches the gzipped body written below.
                oPostRequest.ContentType = "application/x-gzip";
                oPostRequest.KeepAlive = true;
                oPostRequest.Method = "POST";
                // Seconds become milliseconds, so 30 gives 30000.
                oPostRequest.ReadWriteTimeout = iTimeout * 1000;
                oPostRequest.Timeout = iTimeout * 1000;

                // Obtain request stream from session
                oInputStream = oPostRequest.GetRequestStream();

                oOutputStream = new System.IO.MemoryStream();

                // The schema is written inline so the receiver can rebuild the column types of the
                // posted row.
                oPostTable.WriteXml(oOutputStream, System.Data.XmlWriteMode.WriteSchema);

                // The memory stream must be rewound before compressing, or GZip would read from
                // its end.
                oOutputStream.Position = 0;

                FennoTia.Common.Security.GZip(oOutputStream, oInputStream);

                oOutputStream.Close();
                // The request body is complete only once the request stream is closed, which has
                // to happen before GetResponse.
                oInputStream.Close();
            }
            catch
            {
                // The caller detects this failure through HasError, not through the null return
                // alone.
                _OutputError = "Encrypted data failed to post to the remote server.";

                // If the failure came before a stream was created, Close on null throws, and the
                // empty catch swallows it.
                try { oOutputStream.Close(); }
                catch { }

                try { oInputStream.Close(); }
                catch { }

                return null;
            }

            try
            {
                oTable = new DataTable();
                // GetResponse throws WebException for non-success HTTP statuses and timeouts, and
                // these land in the catch below.
                oResponse = (HttpWebResponse)oPostRequest.GetResponse();
                oOutputStream = new System.IO.MemoryStream();

                Security.UnGZip(oResponse.GetResponseStream(), oOutputStream);

                oOutputStream.Position = 0;

                // DataTable.ReadXml needs a schema in the document. A response without one throws
                // and is reported as an invalid response.
                oTable.ReadXml(oOutputStream);

                oOutputStream.Close();
                oResponse.Close();
            }
            catch
            {
                _OutputError = "Failed to retrieve a valid response from the remote server.";

                try { oOutputStream.Close(); }
                catch { }

                try { oResponse.Close(); }
                catch { }

                return null;
            }

            return oTable;
        }

        /// <summary>
        /// Ties the steps together: post the table, parse the first row into Output fields, then
        /// update credentials and the cookie according to the status.
        /// </summary>
        public void _GetRemoteResponse(string sUrl)
        {
            string sPostUrl = _RemoteUrlBase + sUrl;

            DataTable oTable = _PostDataTable(sPostUrl, _PostTable, _RequestTimeoutInSeconds);

            // After a failed post the Output fields keep their earlier values and the status stays
            // 0.
            if (HasError) { return; }

            try
            {
                // An empty response table throws here, and the catch turns that into the Error
                // status.
                DataRow oRow = oTable.Rows[0];

                // Populate output
                int iStatus = oRow["status"].AsInteger(0);

                // Enum.ToObject also accepts integers that are not defined members. Such a value
                // matches none of the branches below except the final else, so credentials are
                // stored.
                _OutputStatus = (ValidationStatuses)Enum.ToObject(typeof(ValidationStatuses), iStatus);
                // Direct casts throw if the column is missing or DBNull. Fields assigned before
                // the throw keep their new values, while the status becomes Error.
                _OutputBaseRate = (decimal)oRow["base_rate"];
                _OutputUserDiscount = oRow["user_discount"].AsInteger(0);
                _OutputCouponCode = oRow["coupon_code"].AsString("");
                _OutputCouponDiscount = oRow["coupon_discount"].AsInteger(0);
                _OutputFreeCount = oRow["free_count"].AsInteger(0);
                _OutputGrandTotal = (decimal)oRow["grand_total"];
                _OutputCardNumber = oRow["card_number"].AsString("");
                _OutputCardExpiration = oRow["card_expiration"].AsString("");
            }
            catch
            {
                _OutputStatus = ValidationStatuses.Error;
            }

            // Follow through using status
            if (_OutputStatus == ValidationStatuses.Error)
            {
                // The row and column are both checked because the Error status can come from an
                // empty table or from a missing column.
                if (oTable.Rows.Count > 0 && oTable.Columns.Contains("error_message"))
                {
                    _OutputError = oTable.Rows[0]["error_message"].AsString("An unspecified error occurred.");
                }
                else
                {
                    _OutputError = "An unspecified error occurred.";
                }
            }
            else if (_OutputStatus == ValidationStatuses.InvalidUsername)
            {
                // For an unknown username, the stored credentials are cleared and no cookie is
                // written.
                _SetCredentials(null, null);
            }
            else
            {
                // Every non-error status other than InvalidUsername refreshes the cookie,
                // including InvalidPassword.
                _SetCookie();

                if (_OutputStatus == ValidationStatuses.InvalidPassword)
                {
                    // Keeps the username for the next attempt but stores a null password.
                    _SetCredentials(_Username);
                }
                else
                {
                    // Only a Purchased status records the project key that CanPublish looks for.
                    bool bAddProject = (_OutputStatus == ValidationStatuses.Purchased);

                    _SetCredentials(_Username, _Password, bAddProject);
                }
            }
        }

        // Place an update to the browser cookie
        private void _SetCookie()
        {
            HttpCookie oCookie = _Operator.Page.Request.GetCookie(null);
            // The fixed far-future expiry turns this into a persistent cookie rather than a
            // session cookie.
            oCookie.Expires = new DateTime(2100, 1, 1);
            // Stores the email and persist flag. The same "1"/"0" encoding is used in application
            // state.
            oCookie["FennoTia:Purchase:Email"] = _Username;
            oCookie["FennoTia:Purchase:Persist"] = _Persist ? "1" : "0";
            _Operator.Page.Response.Cookies.Set(oCookie);
        }
    }
}
