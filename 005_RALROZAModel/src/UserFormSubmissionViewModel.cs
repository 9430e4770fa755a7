using SQLite;

using RALROZA.Utility.Interfaces;

namespace RALROZA.Model;

/// <summary>
/// A stored form submission as the search results show it.
/// </summary>
[Table("UserFormSubmission")]
public class UserFormSubmissionViewModel : UserFormSubmission, IUserFormSubmissionViewModel
{
}
