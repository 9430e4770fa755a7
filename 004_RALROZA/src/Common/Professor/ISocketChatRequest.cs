/*
 * Chat request shape: the model, messages and title are read-only, while the id, MaxTokens, the
 * float Temperature, the prompt and SocketId are settable.
 */
using RALROZA.Common.Professor;

namespace Common.Professor
{
    public interface ISocketChatRequest
    {
        Guid Id { get; set; }

        ICogniAIModel Model { get; }

        IEnumerable<IChatMessage> Messages { get; }

        int MaxTokens { get; set; }

        float Temperature { get; set; }

        string Prompt { get; set; }

        ICogniAITitle Title { get; }

        string SocketId { get; set; }
    }
}
