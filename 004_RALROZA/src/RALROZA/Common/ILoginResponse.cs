/*
 * Login reply with status, protocol id, session and user Guid references, and a long Notification
 * value.
 */
using System;

namespace RALROZA.Common {

    public interface ILoginResponse {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid UserRef { get; set; }
        long Notification { get; set; }

    }

}
