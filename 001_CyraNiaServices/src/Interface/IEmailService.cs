using System;

namespace CyraNia.Services.Interface
{
    /// <summary>
    /// Contract for reporting an unhandled exception to the configured support address.
    /// </summary>
    public interface IEmailService
    {
        /// <summary>
        /// send support email when exception is thrown
        /// </summary>
        bool SendExceptionSupportEmail(string company, string username, string userEmail, string appName, string appVersion, Exception exception, string messageText);
    }
}
