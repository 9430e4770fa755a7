/*
 * Navigation history entry with a read-only id, a numeric NavigationType and a HeadId.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface INavigationItemData : IUserContentData, IHistoryData {
    int Id { get; }
    int NavigationType { get; set; }
    int HeadId { get; set; }

}
