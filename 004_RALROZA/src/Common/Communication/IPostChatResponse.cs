/*
 * Chat result: a status plus a nullable byte array Response, which may be null.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPostChatResponse
    {
        StatusCode Status { get; set; }

        byte[]? Response { get; }
    }
}
