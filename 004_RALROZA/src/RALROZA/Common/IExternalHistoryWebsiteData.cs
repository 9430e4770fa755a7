using System.Security.Cryptography.X509Certificates;
using Common.Model;

namespace RALROZA.Common;

/// <summary>
/// User content item holding a path string under an integer id.
/// </summary>
public interface IExternalHistoryWebsiteData : IUserContentData {
    int Id { get; set; }
    string Path { get; set; }

}
