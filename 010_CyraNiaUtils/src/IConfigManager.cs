/*
 * Read-only contact addresses plus the SMTP settings that EmailManager reads when sending.
 */
namespace CyraNia.Utils
{

    public interface IConfigManager
    {
        string AdminEmail { get; }
        string SupportEmail { get; }
        string SmtpServer { get; }
        int SmtpPort { get; }
        bool SmtpSSL { get; }
        string SmtpLogin { get; }
        string SmtpPassword { get; }
    }
}
