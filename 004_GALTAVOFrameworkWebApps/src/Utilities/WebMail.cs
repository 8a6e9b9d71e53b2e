/*
 * Static convenience overloads for sending mail, all ending in the full Send overloads inherited
 * from Email that take sender and SMTP settings. Whatever the caller omits is filled in from
 * application configuration under "Email:" keys. Each default is read from configuration on every
 * access rather than cached. There are two families that treat omitted recipients differently: the
 * List overloads pass null for a missing Cc or Bcc, while the string overloads substitute the
 * configured To, Cc and Bcc addresses.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Context;

namespace GALTAVO.Framework.WebApps.Utilities {
    public class WebMail : GALTAVO.Framework.Utilities.Email {
        /// <summary>
        /// The constructor is private, so the class is used only through its static methods.
        /// </summary>
        private WebMail() { }

        /// <summary>
        /// This is the only List overload that reaches the full Send; it supplies the configured
        /// sender and SMTP settings.
        /// </summary>
        public static void Send(List<string> oToAddresses, List<string> oCcAddresses, List<string> oBccAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments) { Send(oToAddresses, oCcAddresses, oBccAddresses, _DefaultFromAddress, sSubject, oHtmlView, oPlainTextView, oAttachments, _DefaultSmtpServer, _DefaultSmtpPort, _DefaultSmtpUsername, _DefaultSmtpPassword, _DefaultSslEnabled); }
        /// <summary>
        /// The explicit cast keeps overload resolution on the List family, so an omitted Bcc stays
        /// null instead of taking a configured address.
        /// </summary>
        public static void Send(List<string> oToAddresses, List<string> oCcAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments) { Send(oToAddresses, oCcAddresses, (List<string>)null, sSubject, oHtmlView, oPlainTextView, oAttachments); }
        public static void Send(List<string> oToAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments) { Send(oToAddresses, (List<string>)null, sSubject, oHtmlView, oPlainTextView, oAttachments); }
        
        /// <summary>
        /// Without attachments, null is passed for the attachment list.
        /// </summary>
        public static void Send(List<string>	oToAddresses, List<string> oCcAddresses, List<string> oBccAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView) { Send(oToAddresses, oCcAddresses, oBccAddresses, sSubject, oHtmlView, oPlainTextView, null); }
        public static void Send(List<string>	oToAddresses, List<string> oCcAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView) { Send(oToAddresses, oCcAddresses, null, sSubject, oHtmlView, oPlainTextView); }
        public static void Send(List<string>	oToAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView) { Send(oToAddresses, null, sSubject, oHtmlView, oPlainTextView); }

        /// <summary>
        /// This is the only string overload that reaches the full Send; the ones below fill To, Cc
        /// and Bcc one at a time from configuration.
        /// </summary>
        public static void Send(string sToAddresses, string sCcAddresses, string sBccAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments) { Send(sToAddresses, sCcAddresses, sBccAddresses, _DefaultFromAddress, sSubject, oHtmlView, oPlainTextView, oAttachments, _DefaultSmtpServer, _DefaultSmtpPort, _DefaultSmtpUsername, _DefaultSmtpPassword, _DefaultSslEnabled); }
        /// <summary>
        /// An omitted Bcc takes the configured "Email:BccAddress", unlike the List family.
        /// </summary>
        public static void Send(string sToAddresses, string sCcAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments) { Send(sToAddresses, sCcAddresses, _DefaultBccAddress, sSubject, oHtmlView, oPlainTextView, oAttachments); }
        public static void Send(string	sToAddresses, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments) { Send(sToAddresses, _DefaultCcAddress, sSubject, oHtmlView, oPlainTextView, oAttachments); }
        /// <summary>
        /// With no recipient given, the mail goes to the configured "Email:ToAddress".
        /// </summary>
        public static void Send(string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments) { Send(_DefaultToAddress, sSubject, oHtmlView, oPlainTextView, oAttachments); }

        /// <summary>
        /// The configured Cc is added and null is passed for attachments.
        /// </summary>
        public static void Send(string sToAddress, string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView) { Send(sToAddress, _DefaultCcAddress, sSubject, oHtmlView, oPlainTextView, null); }
        public static void Send(string sSubject, AlternateView oHtmlView, AlternateView oPlainTextView) { Send(_DefaultToAddress, sSubject, oHtmlView, oPlainTextView); }

        private static string _DefaultToAddress { get { return AppConfiguration.GetValue("Email:ToAddress").Trim(); } }
        private static string _DefaultCcAddress { get { return AppConfiguration.GetValue("Email:CcAddress").Trim(); } }
        private static string _DefaultBccAddress { get { return AppConfiguration.GetValue("Email:BccAddress").Trim(); } }
        private static string _DefaultFromAddress { get { return AppConfiguration.GetValue("Email:FromAddress").Trim(); } }
        private static string _DefaultSmtpServer { get { return AppConfiguration.GetValue("Email:Server").Trim(); } }
        private static string _DefaultSmtpUsername { get { return AppConfiguration.GetValue("Email:Username").Trim(); } }
        /// <summary>
        /// Unlike the other settings, the password is not trimmed, so leading or trailing spaces
        /// stay part of it.
        /// </summary>
        private static string _DefaultSmtpPassword { get { return AppConfiguration.GetValue("Email:Password"); } }
        /// <summary>
        /// A missing or unparsable setting turns SSL off.
        /// </summary>
        private static bool _DefaultSslEnabled { get { return AppConfiguration.GetValue("Email:SslEnabled").ToBoolean(false); } }
        /// <summary>
        /// A missing or unparsable port yields -1.
        /// </summary>
        private static int _DefaultSmtpPort { get { return AppConfiguration.GetValue("Email:Port").ToInteger(-1); } }
        }
}
