/*
 * Extends ICommonUser, IIntValuePair and IUserData. It adds a settable Id and Value, an anonymity
 * flag, and SSO and display-name fields. LastOpenedVersionIDs, a HashSet<int>, sits beside the
 * string LastOpenedVersions.
 */
using RALROZA.Common;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IUser : ICommonUser, IIntValuePair, IUserData
    {
        int Id { get; set; }
        string Value { get; set; }
        bool IsAnonymous { get; set; }
        HashSet<int> LastOpenedVersionIDs { get; set; }
        string LastOpenedVersions { get; set; }
        bool LogsInWithSso { get; set; }
        string DisplayName { get; set; }
    }
}
