using System;

namespace RALROZA.Common;

/// <summary>
/// Creates or updates a title.
/// </summary>
public interface IPutTitleRequest : IRequestPattern {
    String Name { get; set; }
    /// <summary>
    /// An all-zero guid means no parent, so Guid.Empty cannot be used as a real parent.
    /// </summary>
    Guid ParentRef { get; set; } // If set to all 0s, don't set the parentref. If set to something else, use it.

    TitleStatus Status { get; set; }
    /// <summary>
    /// Any date at or before 1970 counts as no date at all.
    /// </summary>
    DateTime PublicationDate { get; set; } // If these date is -> 1970 in any way shape or form, don't assume it has a date.
    DateTime ExpirationDate { get; set; } // " "
    long PublicationPackId { get; set; }
}
