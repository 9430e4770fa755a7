/*
 * Reply to an access check that carries only a status code under tag 1 and is also marked with
 * ComTransform.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;

namespace Communication.DTO
{
    [ProtoContract]
    [ComTransform]
    public class RequAccessCheckR : IRequestAccessCheckResponse
    {
        public RequAccessCheckR() { }

        public RequAccessCheckR(StatusCode status)
        {
            Status = status;
        }

        [ProtoMember(1)] public StatusCode Status { get; set; }

    }
}
