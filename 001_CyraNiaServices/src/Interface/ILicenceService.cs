/*
 * Declares licence validation by product name and product GUID.
 */
namespace CyraNia.Services.Interface
{
    public interface ILicenceService
    {
        bool ValidateLicence(string productName, string productGuid);
    }
}
