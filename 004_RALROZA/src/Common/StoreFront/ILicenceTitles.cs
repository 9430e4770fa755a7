/*
 * Licence summary: title strings, a nullable hidden flag, a free flag, the licence id and an
 * expiry date.
 */
namespace Common.StoreFront
{
    public interface ILicenceTitles
    {
        IEnumerable<string> Titles { get; set; }

        bool? IsHidden { get; set; }

        bool IsFree { get; set; }

        long LicenceId { get; set; }

        DateTime ExpiryDate { get; set; }
    }
}
