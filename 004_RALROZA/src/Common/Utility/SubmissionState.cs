/*
 * States valued 0 to 4, with New as the default.
 */
namespace Common.Utility
{
    public enum SubmissionState
    {
        New,

        UnderReview,

        Published,

        Rejected,

        Completed,
    }
}
