/*
 * Builds a plain-text report for an unhandled exception and emails it to the configured support
 * address. The report holds the caller's company, user and app details, Environment's domain, user
 * and machine names, the user's explanation, every message down the inner-exception chain and
 * stack traces. Memory figures are added only for out-of-memory messages. The mail call's result
 * is returned.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Mail;
using System.Text;
using CyraNia.Services;
using CyraNia.Services.Interface;
using CyraNia.Utils;

namespace CyraNia.Services
{
    public class EmailService : IEmailService
    {
        /// <summary>
        /// Instances come from AlternateRepository.GetInstanceFor, keyed by the interface and this
        /// concrete type.
        /// </summary>
        public static IEmailService New => AlternateRepository.GetInstanceFor<IEmailService, EmailService>();

        public bool SendExceptionSupportEmail(string company, string username, string userEmail, string appName, string appVersion, Exception exception, string messageText)
        {
            var sb = new StringBuilder();
            sb.Append("Unhandled application exception.\n\n");
            sb.Append("Company: " + company + "\n");
            sb.AppendLine("Application: " + appName);
            sb.AppendLine("App version: " + appVersion);
            sb.Append("Application user: " + username + "\n");
            sb.Append("Application user email: " + userEmail + "\n");
            sb.Append("Domain user: " + Environment.UserDomainName + "\n");
            sb.Append("Local user: " + Environment.UserName + "\n");
            sb.Append("Workstation: " + Environment.MachineName + "\n");
            sb.Append("\nUser explanation:\n");
            sb.Append(messageText);
            sb.Append("\n\nException messsage:\n");
            sb.Append(exception.Message);
            var inner = exception.InnerException;

            // Walks the whole inner chain: A wrapping B wrapping C yields two inner sections, B's
            // message then C's.
            while (inner != null) {
                sb.Append("\n\nInner exception message:\n");
                sb.Append(inner.Message);
                inner = inner.InnerException;
            }

            sb.Append("\n\nStack trace:\n");

            // Only the first inner exception's stack trace is written, ahead of the outer one;
            // deeper levels add messages only.
            if (exception.InnerException != null)
            {
                sb.Append(exception.InnerException.StackTrace);
            }

            sb.Append("\n" + exception.StackTrace);

            var memory = MemoryManager.New;

            // Case-sensitive substring test on the outer message only, so a matching inner
            // exception alone adds no memory section.
            if (exception.Message.Contains("Memory full") || exception.Message.Contains("System.OutOfMemoryException")) {
                sb.AppendLine("Memory status:\n");
                sb.AppendLine("Memory usage: " + memory.UsedMemory + " / " + memory.TotalMemory);
                sb.AppendLine("Application usage: " + memory.FADMemory);
            }

            var subject = appName + ": Exception";
            // The support address is both sender and sole recipient; the display name falls back
            // to appName when username is null or empty.
            var from = new MailAddress(ConfigManager.New.SupportEmail, !string.IsNullOrEmpty(username) ? username : appName);

            return EmailManager.New.SendMail(from, new Collection<string> { ConfigManager.New.SupportEmail }, subject, sb.ToString(), false, "CyraNia");
        }
    }
}
