/*
 * Publisher lookup result: status, protocol id and session, plus the publisher's name, its Guid
 * reference and its library configuration.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetPublisherInfoResponse
    {
        StatusCode Status { get; set; }
        
        int ProtocolId {  get; set; }

        Guid SessionRef { get; set; }

        ILibraryConfig LibraryConfig { get; set; }

        string Name { get; set; }

        Guid PublisherRef { get; set; }
    }
}
