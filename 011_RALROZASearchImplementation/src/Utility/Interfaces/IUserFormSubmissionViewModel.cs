using RALROZA.Common;

namespace RALROZA.Utility.Interfaces
{
    /// <summary>
    /// A user form submission as the views show it.
    /// </summary>
    public interface IUserFormSubmissionViewModel : IUserFormSubmission
    {
    }
}
