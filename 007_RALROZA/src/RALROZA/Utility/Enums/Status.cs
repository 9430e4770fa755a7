namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Outcome of a view route request, as reported back to the view.
    /// </summary>
    public enum Status
    {
        new_result,
        InProgress,
        Success,
        InvalidParameters,
        AwaitingUserMissingConsents,
        Cancelled,
        AuthenticationFailed,
        UnknownError,
        ReactError,
    }
}
