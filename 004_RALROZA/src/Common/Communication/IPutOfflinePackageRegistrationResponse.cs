/*
 * Pairs a License Guid with a Passphrase string.
 */
namespace Common.Communication
{
    public interface IPutOfflinePackageRegistrationResponse
    {
        Guid License { get; set; }

        string Passphrase { get; set; }
    }
}
