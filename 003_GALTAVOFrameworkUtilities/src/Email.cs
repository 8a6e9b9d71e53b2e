/*
 * Sends one email over SMTP. The string overload splits delimiter-separated address lists into
 * lists and forwards them to the list overload, which calls _Send. _Send trims inputs and fills a
 * MailMessage with recipients, subject, alternate views and attachments. It then configures an
 * SmtpClient and sends, disposing the client whether or not sending fails.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.Utilities
{
	public abstract class Email
	{
		public static void Send(List<String> oToAddresses, List<String> oCcAddresses, List<String> oBccAddresses, String sFromAddress, String sSubject, AlternateView oHtmlView, AlternateView oPlainTextView = null, List<Attachment> oAttachments = null, String sSmtpServer = null, Int32 iSmtpPort = -1, String sSmtpUsername = null, String sSmtpPassword = null, Boolean bEnableSSL = false)
		{
			_Send(oToAddresses, oCcAddresses, oBccAddresses, sFromAddress, sSubject, oHtmlView, oPlainTextView, oAttachments, sSmtpServer, iSmtpPort, sSmtpUsername, sSmtpPassword, bEnableSSL);
		}

		/// <summary>
		/// Each address string may hold several addresses separated by ';', ',', '|' or ':'.
		/// </summary>
		public static void Send(String sToAddresses, String sCcAddresses, String sBccAddresses, String sFromAddress, String sSubject, AlternateView oHtmlView, AlternateView oPlainTextView = null, List<Attachment> oAttachments = null, String sSmtpServer = null, Int32 iSmtpPort = -1, String sSmtpUsername = null, String sSmtpPassword = null, Boolean bEnableSSL = false)
		{
			Send(_GetAddresses(sToAddresses), _GetAddresses(sCcAddresses), _GetAddresses(sBccAddresses), sFromAddress, sSubject, oHtmlView, oPlainTextView, oAttachments, sSmtpServer, iSmtpPort, sSmtpUsername, sSmtpPassword, bEnableSSL);
		}

		private static List<String> _GetAddresses(String sAddressList)
		{
			List<String> sAddresses = new List<String>();
			String[] sAddressArray = (sAddressList.IfNull("")).Split(new Char[] { ';', ',', '|', ':' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (String sAddress in sAddressArray)
			{
				sAddresses.Add(sAddress);
			}

			return sAddresses;
		}

		private static void _Send(List<String> oToAddresses, List<String> oCcAddresses, List<String> oBccAddresses, String sFromAddress, String sSubject, AlternateView oHtmlView, AlternateView oPlainTextView, List<Attachment> oAttachments, String sSmtpServer, Int32 iSmtpPort, String sSmtpUsername, String sSmtpPassword, Boolean bEnableSSL)
		{
			sFromAddress = (sFromAddress.IfNull("")).Trim();
			sSmtpServer = (sSmtpServer.IfNull("")).Trim();
			sSmtpUsername = (sSmtpUsername.IfNull("")).Trim();
			sSmtpPassword = (sSmtpPassword.IfNull(""));

			MailMessage oMail = new MailMessage();
			SmtpClient oClient = null;

			// A port outside 0–65535, including the default -1, uses the host-only constructor; a
			// port such as 587 uses the host-and-port one.
			if (iSmtpPort < 0 || iSmtpPort > 65535)
			{
				oClient = new SmtpClient(sSmtpServer);
			}
			else
			{
				oClient = new SmtpClient(sSmtpServer, iSmtpPort);
			}

			oClient.EnableSsl = bEnableSSL;
			String sAddress;

			if (oToAddresses != null)
			{
				foreach (String sItem in oToAddresses)
				{
					sAddress = (sItem.IfNull("")).Trim();

					if (!sAddress.IsEmpty())
					{
						oMail.To.Add(sAddress);
					}
				}
			}

			if (oCcAddresses != null)
			{
				foreach (String sItem in oCcAddresses)
				{
					sAddress = (sItem.IfNull("")).Trim();

					if (!sAddress.IsEmpty())
					{
						oMail.CC.Add(sAddress);
					}
				}
			}

			if (oBccAddresses != null)
			{
				foreach (String sItem in oBccAddresses)
				{
					sAddress = (sItem.IfNull("")).Trim();

					if (!sAddress.IsEmpty())
					{
						oMail.Bcc.Add(sAddress);
					}
				}
			}

			// MailAddress throws on an empty or malformed address, so a usable sender address is
			// required.
			oMail.From = new MailAddress(sFromAddress);
			oMail.Subject = (sSubject.IfNull("")).Trim();
			
			if (oHtmlView != null)
			{
				oMail.AlternateViews.Add(oHtmlView);
			}

			if (oPlainTextView != null)
			{
				oMail.AlternateViews.Add(oPlainTextView);
			}

			if (oAttachments != null)
			{
				foreach (Attachment oItem in oAttachments)
				{
					oMail.Attachments.Add(oItem);
				}
			}

			// Credentials are set only when a user name is given; the password may be empty.
			if (!sSmtpUsername.IsEmpty())
			{
				oClient.Credentials = new NetworkCredential(sSmtpUsername, sSmtpPassword);
			}

			try
			{
				oClient.Send(oMail);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// Disposing in finally releases the client even when Send throws.
				oClient.Dispose();
			}
		}
	}
}
