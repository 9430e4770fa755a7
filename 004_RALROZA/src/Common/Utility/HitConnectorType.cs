/*
 * Submission aliases UserFormSubmission, so both equal 2; Not is 3.
 */
namespace Common.Utility
{
    public enum HitConnectorType
    {
        Content,

        Annotation,

        UserFormSubmission,

        Not,

        Submission = UserFormSubmission,
    }
}
