/*
 * Reply to account creation with a status, protocol id, login record id and the user's Guid
 * reference.
 */
using System;

namespace RALROZA.Common {
    public interface ICreateAccountResponse {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        int LoginRecordId { get; set; }
        Guid UserRef { get; set; }

    }
}
