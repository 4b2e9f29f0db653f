/*
 * Supplies fixed mail settings, each getter returning a literal: contact addresses plus the SMTP
 * host, port, SSL flag and login that EmailManager uses. To change them, edit this class or
 * register another IConfigManager before New is first read.
 */
namespace CyraNia.Utils
{
    public class ConfigManager : IConfigManager
    {
        /// <summary>
        /// The first read creates and caches a ConfigManager. Later reads return that object, or
        /// whatever alternate was set for IConfigManager.
        /// </summary>
        public static IConfigManager New
        {
            get
            {
                return AlternateRepository.GetInstanceFor<IConfigManager, ConfigManager>();
            }
        }

        public string AdminEmail
        {
            get
            {
                return "admin@company.example";
            }
        }

        public string SupportEmail
        {
            get
            {
                return "support@company.example";
            }
        }

		#region SMTP

		public string SmtpServer
        {
            get
            {
                return "smtp.mandrillapp.com";
            }
        }

        public int SmtpPort
        {
            get
            {
                return 587;
            }
        }

        /// <summary>
        /// Because this is false, EmailManager sets EnableSsl to false on port 587.
        /// </summary>
        public bool SmtpSSL
        {
            get
            {
                return false;
            }
        }

        public string SmtpLogin
        {
            get
            {
                return "admin@company.example";
			}
		}

        public string SmtpPassword
        {
            get
            {
                return "SMTP_PASSWORD_PLACEHOLDER";
            }
        }

        #endregion
    }

}
