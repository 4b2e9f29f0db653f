/*
 * Sends e-mail over SMTP, either synchronously with a true/false result or asynchronously with one
 * message per recipient and completion reported through SendAsyncCompleted. Both send paths build
 * a MailMessage with optional attachments and a Reply-To header. They switch on credentials and
 * SSL only when the instance was built with a non-empty user name and password. Failures are not
 * thrown to the caller: the synchronous path returns false and the asynchronous path raises the
 * event with the exception.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;

namespace BelveTro.Common
{
    public class Mail
    {
        public delegate void SendAsyncCompletedHandler(object sender, AsyncCompletedEventArgs e);
        public event SendAsyncCompletedHandler SendAsyncCompleted;

        private string _server = "";
        private string _username = "";
        private string _password = "";
        private AsyncCompletedEventArgs _asyncMailSent = null;

        public Mail(string SmtpServer)
        {
            _server = SmtpServer;
        }

        public Mail(string SmtpServer, string username, string password)
        {
            _server = SmtpServer;
            // The user name goes through MailAddress, so it must be in address form or the
            // constructor throws FormatException; only the bare address is kept, dropping any
            // display name.
            _username = new MailAddress(username).Address;
            _password = password;
        }

        public AsyncCompletedEventArgs SentMailStatus
        {
            get
            {
                lock (new System.Object())
                {
                    return _asyncMailSent;
                }
            }
        }

        private void MailSent(object sender, AsyncCompletedEventArgs e)
        {
            _asyncMailSent = e;
        }




        /// <summary>
        /// Returns false on any failure while building or sending the message, including an
        /// attachment file that cannot be read; a message box is shown only for the one error text
        /// checked below.
        /// </summary>
        public bool SendMail(string To, string Subject, string Message, string[] Attachments, bool HTML, string From, string FromDisplay, string ReplyTo)
        {
            MailMessage msg = null;
            SmtpClient smtp = null;
            try
            {
                var Attach = default(Attachment);
                msg = new MailMessage(From, To);
                msg.Subject = Subject;
                msg.Body = Message;
                if (Attachments != null)
                {
                    foreach (string file in Attachments)
                    {
                        Attach = new Attachment(file);
                        msg.Attachments.Add(Attach);
                    }
                }
                msg.IsBodyHtml = HTML;
                // ReplyTo is compared with "", so callers pass "" to leave the header out.
                if (ReplyTo != "")
                {
                    msg.Headers.Add("Reply-To", ReplyTo);
                }
                smtp = new SmtpClient(_server);

                if (_username != "" && _password != "")
                {
                    smtp.Credentials = new NetworkCredential(_username, _password);
                    smtp.EnableSsl = true;
                }


                smtp.Send(msg);
            }
            catch (Exception ex)
            {
                if (ex.Message == "Could not access 'CDO.Message' object.")
                {
                    System.Windows.Forms.MessageBox.Show("Neispravan mail server ili nemate prava pristupa tj. slanja mailova preko istog.", "Greška", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                return false;
            }
            finally
            {
                // Both objects are disposed whether sending succeeded or not; because they start
                // as null, a failure before they were built skips them here.
                if (msg != null) msg.Dispose();
                if (smtp != null) smtp.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Returns before the mails are delivered. Each ';'-separated recipient gets its own
        /// message and SmtpClient, because one SmtpClient cannot start a second SendAsync while the
        /// first is still pending.
        /// </summary>
        public void SendMailAsync(string To, string Subject, string Message, string[] Attachments, bool HTML, string From, string FromDisplay, string ReplyTo)
        {
            try
            {
                // An empty entry, as from a trailing ';', makes the MailMessage constructor throw,
                // which ends the loop; recipients already queued are still sent.
                var TOList = To.Split(';');
                var Attach = default(Attachment);
                var msg  = default(MailMessage);
                var objMailAddress = new MailAddress(From);
                foreach (string recipient in TOList)
                {
                    msg = new MailMessage(From, recipient.Trim());
                    msg.Subject = Subject;
                    msg.Body = Message;
                    if (Attachments != null)
                    {
                        foreach (string file in Attachments)
                        {
                            Attach = new Attachment(file);
                            msg.Attachments.Add(Attach);
                        }
                    }
                    msg.IsBodyHtml = HTML;
                    if (ReplyTo != "")
                    {
                        msg.Headers.Add("Reply-To", ReplyTo);
                    }
                    var smtp = new SmtpClient(_server);

                    if (_username != "" && _password != "")
                    {
                        smtp.Credentials = new NetworkCredential(_username, _password);
                        smtp.EnableSsl = true;
                    }

                    // The event's handler list is read at this point, so handlers subscribed later
                    // are not called for this send.
                    smtp.SendCompleted += this.SendAsyncCompleted.Invoke;
                    // A per-iteration copy is captured so that each completion disposes its own
                    // message, not whatever msg refers to by then.
                    var sentMsg = msg;
                    smtp.SendCompleted += (s, e) => { sentMsg.Dispose(); smtp.Dispose(); };

                    smtp.SendAsync(msg, null);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "Could not access 'CDO.Message' object.")
                {
                    MessageBox.Show("Neispravan mail server ili nemate prava pristupa tj. slanja mailova preko istog.", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // Errors raised before SendAsync are reported as a completion that carries the
                // exception, with cancelled set to false.
                SendAsyncCompleted.Invoke(this, new AsyncCompletedEventArgs(ex, false, null)); 
            }
        }

    }
}
