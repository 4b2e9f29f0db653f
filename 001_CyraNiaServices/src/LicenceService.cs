/*
 * Implements ILicenceService; callers obtain an instance through New, which resolves it via
 * AlternateRepository.GetInstanceFor.
 */
using CyraNia.Services.Interface;
using CyraNia.Utils;

namespace CyraNia.Services
{
    public class LicenceService : ILicenceService
    {
        public static ILicenceService New => AlternateRepository.GetInstanceFor<ILicenceService, LicenceService>();

        public bool ValidateLicence(string productName, string productGuid)
        {
            return true;
        }
    }
}
