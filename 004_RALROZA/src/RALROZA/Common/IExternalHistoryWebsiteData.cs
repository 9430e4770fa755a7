/*
 * History entry for an external path, combining the IUserContentData and IHistoryData contracts.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IExternalHistoryWebsiteData : IUserContentData, IHistoryData {
    int Id { get; set; }
    string Path { get; set; }

}
