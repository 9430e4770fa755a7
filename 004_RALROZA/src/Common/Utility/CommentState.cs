/*
 * NeedsReview is 0 and so the default, followed by Published as 1 and Rejected as 2.
 */
namespace Common.Utility
{
    public enum CommentState
    {
        NeedsReview,

        Published,

        Rejected,
    }
}
