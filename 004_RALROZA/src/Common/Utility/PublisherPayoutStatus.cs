/*
 * Pending is 0 and so the default; Paid is 1.
 */
namespace Common.Utility
{
    public enum PublisherPayoutStatus
    {
        Pending,

        Paid,
    }
}
