/*
 * Sends mail over SMTP using settings from ConfigManager.New. SendMail first filters the
 * recipients with IsValidEmailAddress. It then builds a MailMessage with optional tag and metadata
 * headers and attachments, and sends it through a client configured from those settings. It
 * returns true on success and false when no recipient is valid or any exception occurs, so callers
 * never see the error itself.
 */
using System;
using System.Net.Mail;
using System.Net;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;

namespace CyraNia.Utils
{
    public class EmailManager
    {
        public static EmailManager New
        {
            get
            {
                return AlternateRepository.GetInstanceFor<EmailManager>();
            }
        }
        public bool SendMail(MailAddress fromAddress, Collection<string> toAddresses, string subject, string body, bool isHtml, string tags)
        {
            // Passes no attachments and empty metadata, so no metadata header is added.
            return SendMail(fromAddress, toAddresses, subject, body, isHtml, null, tags, String.Empty);
        }
        public bool SendMail(MailAddress fromAddress, Collection<string> toAddresses, string subject, string body, bool isHtml, Collection<Attachment> attachments, string tags, string metaContent)
        {
            try
            {
                IConfigManager configManager = ConfigManager.New;

                #region Validate Emails

                MailAddressCollection mailAddresses = new MailAddressCollection();

                foreach (string toAddress in toAddresses)
                {
                    if (IsValidEmailAddress(toAddress))
                        mailAddresses.Add(toAddress.Trim());
                }

                // With no valid recipient, it returns false before any message or connection is
                // created.
                if (mailAddresses.Count == 0)
                    return false;

                #endregion

                MailMessage mailMessage = new MailMessage();

                mailMessage.From = new MailAddress(fromAddress.Address, fromAddress.DisplayName);
                mailMessage.IsBodyHtml = isHtml;
                mailMessage.Subject = subject;
                mailMessage.Body = body;

                // A null tags value makes Length throw, which the catch turns into false.
                // Non-empty tags are sent lowercased.
                if (tags.Length > 0)
                    mailMessage.Headers.Add("X-MC-Tags", tags.ToLower());

                if (metaContent.Length > 0)
                    mailMessage.Headers.Add("X-MC-Metadata", metaContent);

                foreach (MailAddress to in mailAddresses)
                    mailMessage.To.Add(to);

                if (attachments != null && attachments.Count > 0)
                {
                    foreach (Attachment attachment in attachments)
                        mailMessage.Attachments.Add(attachment);
                }

                SmtpClient smtpClient = new SmtpClient(
                    configManager.SmtpServer,
                    configManager.SmtpPort);
                // The timeout is in milliseconds, so Send waits up to 60 seconds.
                smtpClient.Timeout = 60000;
                smtpClient.EnableSsl = configManager.SmtpSSL;

                smtpClient.Credentials = new NetworkCredential(
                    configManager.SmtpLogin,
                    configManager.SmtpPassword);

                smtpClient.Send(mailMessage);
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Metoda za provjeru e-mail adrese.
        /// </summary>
        /// <param name="inputEmail">E-mail adresa</param>
        /// <returns></returns>
        public static bool IsValidEmailAddress(string inputEmail)
        {
            string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            Regex re = new Regex(strRegex);
            if (re.IsMatch(inputEmail))
                return true;
            else
                return false;
        }
    }

}
