/*
 * Carries an InstructionSet as raw bytes together with a starting and a resulting version
 * reference.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPutUpdate : ITerminalRequest {
    int ProtocolId { get; set; }
    Guid SessionRef { get; set; }
    Guid StartingVersionRef { get; set; }
    Guid ResultingVersionRef { get; set; }
    Byte[] InstructionSet { get; set; }
}
