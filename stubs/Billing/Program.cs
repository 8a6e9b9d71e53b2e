// Billing: a stand-in for the purchase/account service that Validator (009) posts to, listening on
// http://127.0.0.1:<port>/ (port from the command line; the site's setting Purchase:ServiceUrl
// names it). Requests and replies are DataTables gzipped and encrypted by FennoTia.Common.Security.
// Every account and card is unpaid: no account holds credits, no card is stored or charged, no
// coupon applies, and no reply is ever Purchased.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using FennoTia.Common;

namespace Billing
{
    internal static class Program
    {
        // The price of one final report; with no credits or discounts it is also the grand total.
        private const decimal _BaseRate = 25.00m;

        private static readonly Dictionary<string, ValidationStatuses> _Statuses = new Dictionary<string, ValidationStatuses>(StringComparer.OrdinalIgnoreCase)
        {
            { "/Purchase/Get_Status.aspx", ValidationStatuses.NotPurchased },
            { "/Purchase/Validate_Coupon.aspx", ValidationStatuses.NotPurchased },
            { "/Purchase/Store_Card.aspx", ValidationStatuses.RequiresCreditCard },
            { "/Purchase/Charge_Card.aspx", ValidationStatuses.RequiresCreditCard },
            { "/Account/Create.aspx", ValidationStatuses.AccountCreated },
            { "/Account/Request_Password_Reset.aspx", ValidationStatuses.EmailDispatched }
        };

        private static void Main(string[] args)
        {
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            oListener.Start();

            while (true)
            {
                HttpListenerContext oContext = oListener.GetContext();
                string sPath = oContext.Request.Url.AbsolutePath;

                if (!_Statuses.ContainsKey(sPath))
                {
                    oContext.Response.StatusCode = 404;
                    oContext.Response.Close();
                    continue;
                }

                DataTable oReply = new DataTable("Status");
                oReply.Columns.Add("status", typeof(int));
                oReply.Columns.Add("base_rate", typeof(decimal));
                oReply.Columns.Add("user_discount", typeof(int));
                oReply.Columns.Add("coupon_code", typeof(string));
                oReply.Columns.Add("coupon_discount", typeof(int));
                oReply.Columns.Add("free_count", typeof(int));
                oReply.Columns.Add("grand_total", typeof(decimal));
                oReply.Columns.Add("card_number", typeof(string));
                oReply.Columns.Add("card_expiration", typeof(string));
                oReply.Columns.Add("error_message", typeof(string));

                try
                {
                    DataTable oPost = new DataTable();
                    MemoryStream oXml = new MemoryStream();
                    Security.UnGZip(oContext.Request.InputStream, oXml);
                    oXml.Position = 0;
                    oPost.ReadXml(oXml);

                    oReply.Rows.Add((int)_Statuses[sPath], _BaseRate, 0, "", 0, 0, _BaseRate, "", "", null);
                    Console.WriteLine(sPath + " " + oPost.Rows[0]["username"] + ": " + _Statuses[sPath]);
                }
                catch (Exception oException)
                {
                    oReply.Rows.Clear();
                    oReply.Rows.Add((int)ValidationStatuses.Error, 0m, 0, "", 0, 0, 0m, "", "", "The request could not be read: " + oException.Message);
                    Console.WriteLine(sPath + ": " + oException.Message);
                }

                MemoryStream oOut = new MemoryStream();
                oReply.WriteXml(oOut, XmlWriteMode.WriteSchema);
                oOut.Position = 0;
                oContext.Response.ContentType = "application/x-gzip";
                Security.GZip(oOut, oContext.Response.OutputStream);
                oContext.Response.Close();
            }
        }
    }
}
