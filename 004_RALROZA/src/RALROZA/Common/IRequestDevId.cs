/*
 * Device id request carrying only a protocol id, with no session reference.
 */
namespace RALROZA.Common;

public interface IRequestDevId : ITerminalRequest {
    int ProtocolId { get; set; }
}
